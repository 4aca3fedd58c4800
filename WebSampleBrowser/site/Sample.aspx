<%@ Page language="c#" AutoEventWireup="false" Inherits="Samples.Sample" %>
<html>
<head><title>Samples</title></head>
<frameset cols="345,*">
	<frame name="samplelist" src="WebForm1.aspx">
	<frame name="sampleframe" src="WebList.aspx">
</frameset>
</html>
