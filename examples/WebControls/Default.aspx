<%@ Page Language="C#" AutoEventWireup="false" Inherits="PelraRo.Examples.WebControls.Default" %>
<%@ Register TagPrefix="PelraRo" Namespace="PelraRo.WebControls" Assembly="PelraRo.WebControls" %>
<%@ Register TagPrefix="Bar" Namespace="PelraRo.MenuBar" Assembly="PelraRo.MenuBar" %>
<html>
<head>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<title>PelraRo Web Controls</title>
</head>
<body style="font-size: 12px">
	<form id="Form1" method="post" runat="server">
		<div style="height: 28px">
			<Bar:MenuBar id="menuBar" runat="server" />
		</div>
		<table cellpadding="4">
			<tr>
				<td>开始日期（可输入）</td>
				<td><PelraRo:WebCalendar id="calStart" runat="server" /></td>
			</tr>
			<tr>
				<td>结束日期（只能选择）</td>
				<td><PelraRo:WebCalendar id="calEnd" runat="server" IsWrite="false" /></td>
			</tr>
		</table>
		<asp:Button id="btnSubmit" runat="server" Text="提交" />
		<asp:Label id="lblResult" runat="server" />
	</form>
</body>
</html>
