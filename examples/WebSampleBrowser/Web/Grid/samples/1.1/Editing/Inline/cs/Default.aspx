<%@ Page Language="C#" %>
<html><body>GridInline sample</body></html>
