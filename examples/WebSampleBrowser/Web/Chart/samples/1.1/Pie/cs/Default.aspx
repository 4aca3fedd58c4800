<%@ Page Language="C#" %>
<html><body>ChartPie sample</body></html>
