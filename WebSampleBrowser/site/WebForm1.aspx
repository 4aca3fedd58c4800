<%@ Page language="c#" AutoEventWireup="false" Inherits="Samples.WebForm1" %>
<html>
<head><title>Samples</title></head>
<body style="font-family: Verdana; font-size: 8pt">
<form id="Form1" method="post" runat="server">
	<input type="hidden" id="hdnBrowseto">
	<asp:Label id="Label1" runat="server" Font-Bold="True">Samples</asp:Label><br>
	<table id="Links" runat="server">
		<tr>
			<td><a id="ProductSite" target="sampleframe">Product site</a></td>
			<td><a id="Brochure" target="sampleframe">Brochure</a></td>
			<td><a id="Forums" target="sampleframe">Forums</a></td>
			<td><a id="Kb" target="sampleframe">Knowledge base</a></td>
		</tr>
	</table>
	<asp:Label id="Label2" runat="server">Show:</asp:Label>
	<asp:DropDownList id="CategoryList" runat="server" AutoPostBack="True">
		<asp:ListItem>Select ALL</asp:ListItem>
		<asp:ListItem>Featured Samples</asp:ListItem>
		<asp:ListItem>AJAX</asp:ListItem>
		<asp:ListItem>DataBound</asp:ListItem>
		<asp:ListItem>ProgrammaticCreation</asp:ListItem>
		<asp:ListItem>ClientFeature</asp:ListItem>
	</asp:DropDownList><br>
	<asp:Label id="lbPickSample" runat="server">Pick a sample:</asp:Label>
	<asp:Label id="lblFramework" runat="server"></asp:Label>
	<asp:Panel id="Panel1" runat="server"></asp:Panel>
</form>
</body>
</html>
