<%@ Page Language="C#" AutoEventWireup="false" Inherits="PelraRo.WCF.Web.Application.SysManage.UserAdd" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.01 Transitional//EN">
<html>
<head>
	<title>新增用户</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link rel="stylesheet" type="text/css" href="SysManage.css">
	<script type="text/javascript">
		// 打开部门选择页；其 ClickOK 把部门编号和名称填回 hidDeptID 和 txtDeptName
		function pickDept()
		{
			window.open('SelectDept.aspx?idField=hidDeptID&nameField=txtDeptName', 'pick',
				'width=640,height=420,resizable=yes,scrollbars=yes');
		}
		function closeWindow()
		{
			if (window.opener && !window.opener.closed && window.opener.refresh)
				window.opener.refresh();
			window.close();
		}
	</script>
</head>
<body>
	<form id="frmUserAdd" method="post" runat="server">
		<input id="hidDeptID" type="hidden" runat="server">
		<table class="Query">
			<tr><td colspan="2"><b>新增用户</b></td></tr>
			<tr>
				<td>用户名称：</td>
				<td><input id="txtUserName" type="text" maxlength="100" runat="server"></td>
			</tr>
			<tr>
				<td>登录名称：</td>
				<td><input id="txtLoginName" type="text" maxlength="100" runat="server"></td>
			</tr>
			<tr>
				<td>登录密码：</td>
				<td><input id="txtLoginPwd" type="text" maxlength="100" runat="server"></td>
			</tr>
			<tr>
				<td>所属部门：</td>
				<td>
					<input id="txtDeptName" type="text" readonly="readonly" runat="server">
					<input id="btnPickDept" type="button" value="选择" onclick="pickDept();">
				</td>
			</tr>
			<tr>
				<td></td>
				<td>
					<input id="btnAdd" type="submit" value="新增" runat="server">
					<input id="btnClose" type="button" value="关闭" onclick="closeWindow();">
				</td>
			</tr>
		</table>
	</form>
</body>
</html>
