<%@ Page Language="C#" AutoEventWireup="false" Inherits="PelraRo.WCF.Web.Application.SysManage.OrganModify" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.01 Transitional//EN">
<html>
<head>
	<title>修改组织</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link rel="stylesheet" type="text/css" href="SysManage.css">
</head>
<body>
	<form id="frmOrganModify" method="post" runat="server">
		<table class="Query">
			<tr><td colspan="2"><b>修改组织</b></td></tr>
			<tr>
				<td>组织名称：</td>
				<td><input id="txtOrganName" type="text" maxlength="100" runat="server"></td>
			</tr>
			<tr>
				<td>组织描述：</td>
				<td><input id="txtOrganDesc" type="text" maxlength="250" runat="server"></td>
			</tr>
			<tr>
				<td></td>
				<td>
					<input id="btnSave" type="submit" value="保存" runat="server">
					<input id="btnClose" type="button" value="关闭" onclick="window.close();">
				</td>
			</tr>
		</table>
	</form>
</body>
</html>
