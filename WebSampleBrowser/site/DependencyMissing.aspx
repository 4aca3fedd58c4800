<%@ Page language="c#" AutoEventWireup="false" Inherits="Sample.DependencyMissing" %>
<html>
<head><title>Dependency missing</title></head>
<body style="font-family: Verdana; font-size: 10pt">
	<asp:Label id="lblMissingDll" runat="server"></asp:Label>
</body>
</html>
