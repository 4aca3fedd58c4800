<%@ Page Language="C#" %>
<html><body>GridBroken sample</body></html>
