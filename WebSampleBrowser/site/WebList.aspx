<%@ Page language="c#" AutoEventWireup="false" Inherits="Sample.sample" %>
<%@ Register TagPrefix="syncfusion" Namespace="Syncfusion.Web.UI.WebControls.Tools" Assembly="Syncfusion.Tools.Web" %>
<html>
<head><title>Samples</title></head>
<body style="font-family: Verdana; font-size: 10pt">
<form id="Form1" method="post" runat="server">
	<asp:Label id="Label1" runat="server" Font-Bold="True">Sample browser</asp:Label><br>
	<asp:Label id="Label2" runat="server">Pick a sample from the list on the left to see it here.</asp:Label>
	<syncfusion:Rotator id="Rotator1" runat="server"></syncfusion:Rotator>
</form>
</body>
</html>
