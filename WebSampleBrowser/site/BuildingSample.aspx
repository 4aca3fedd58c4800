<%@ Page language="c#" AutoEventWireup="false" Inherits="Sample.BuildingSample" %>
<html>
<head>
<title>Building sample</title>
<script language="javascript">
<!--
// Counts the seconds while the sample list polls the build; the list replaces this page when done.
function StartTimer()
{
	var seconds = 0;
	window.setInterval(function() { seconds++; document.getElementById('Elapsed').innerText = seconds + " s"; }, 1000);
}
// -->
</script>
</head>
<body style="font-family: Verdana; font-size: 10pt">
<form id="Form1" method="post" runat="server">
	<div id="BuildingStatus"></div>
	<div id="Elapsed"></div>
</form>
</body>
</html>
