<%@ Page Language="C#" %>
<html><body>GridBasic sample</body></html>
