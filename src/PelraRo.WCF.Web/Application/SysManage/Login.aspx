<%@ Page Language="C#" AutoEventWireup="false" Inherits="PelraRo.WCF.Web.Application.SysManage.Login" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.01 Transitional//EN">
<html>
<head>
	<title>系统登录</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<style type="text/css">
		body { font-size: 12px; font-family: 宋体, 'Microsoft Sans Serif', sans-serif; }
		table.login { margin: 80px auto; border: 1px solid #999999; background-color: #f1f1f1; }
		table.login td { padding: 4px 8px; font-size: 12px; }
	</style>
</head>
<body>
	<form id="frmLogin" method="post" runat="server">
		<table class="login" cellspacing="0">
			<tr><td colspan="2"><b>系统登录</b></td></tr>
			<tr>
				<td>用户名：</td>
				<td><input id="txtUserName" type="text" maxlength="50" runat="server"></td>
			</tr>
			<tr>
				<td>密&nbsp;&nbsp;码：</td>
				<td><input id="txtPassword" type="password" maxlength="50" runat="server"></td>
			</tr>
			<tr>
				<td></td>
				<td>
					<asp:ImageButton id="imgLogin" runat="server" ImageUrl="../../Images/blank.gif" AlternateText="登录" ToolTip="登录"></asp:ImageButton>
					<label for="imgLogin">登录</label>
				</td>
			</tr>
			<tr><td colspan="2"><span id="lblError" style="color: red" runat="server"></span></td></tr>
		</table>
	</form>
</body>
</html>
