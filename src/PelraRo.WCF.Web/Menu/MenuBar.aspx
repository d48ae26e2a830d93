<%@ Page Language="C#" AutoEventWireup="false" Inherits="PelraRo.WCF.Web.Menu.MenuBar" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.01 Transitional//EN">
<html>
<head>
	<title>菜单条</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<style type="text/css">
		body { margin: 0; font-size: 12px; font-family: 宋体, 'Microsoft Sans Serif', sans-serif; }
		td.info { font-size: 12px; padding: 2px 6px; }
	</style>
</head>
<body>
	<form id="frmMenuBar" method="post" runat="server">
		<table width="100%" cellspacing="0" cellpadding="0">
			<tr>
				<td class="info"><asp:Label id="lblLoginInfo" runat="server"></asp:Label></td>
				<td class="info" align="right"><a id="aLogoff" runat="server">退出</a></td>
			</tr>
			<tr>
				<td colspan="2" height="28"><PelraRo:MenuBar id="mbMain" runat="server"></PelraRo:MenuBar></td>
			</tr>
		</table>
	</form>
</body>
</html>
