<%@ Page Language="C#" AutoEventWireup="false" Inherits="PelraRo.WCF.Web.Application.SysManage.DeptAdd" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.01 Transitional//EN">
<html>
<head>
	<title>新增部门</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link rel="stylesheet" type="text/css" href="SysManage.css">
	<script type="text/javascript">
		// 打开选择页；其 ClickOK 把编号和名称填回 idField 和 nameField 两个输入框
		function pick(page, idField, nameField)
		{
			window.open(page + '?idField=' + idField + '&nameField=' + nameField, 'pick',
				'width=640,height=420,resizable=yes,scrollbars=yes');
		}
		function clearField(idField, nameField)
		{
			document.getElementById(idField).value = '';
			document.getElementById(nameField).value = '';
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
	<form id="frmDeptAdd" method="post" runat="server">
		<input id="hidParentID" type="hidden" runat="server">
		<input id="hidOrganID" type="hidden" runat="server">
		<table class="Query">
			<tr><td colspan="2"><b>新增部门</b></td></tr>
			<tr>
				<td>部门名称：</td>
				<td><input id="txtDeptName" type="text" maxlength="100" runat="server"></td>
			</tr>
			<tr>
				<td>部门描述：</td>
				<td><input id="txtDeptDesc" type="text" maxlength="250" runat="server"></td>
			</tr>
			<tr>
				<td>所属组织：</td>
				<td>
					<input id="txtOrganName" type="text" readonly="readonly" runat="server">
					<input id="btnPickOrgan" type="button" value="选择" onclick="pick('SelectOrgan.aspx', 'hidOrganID', 'txtOrganName');">
				</td>
			</tr>
			<tr>
				<td>上级部门：</td>
				<td>
					<input id="txtParentName" type="text" readonly="readonly" runat="server">
					<input id="btnPickParent" type="button" value="选择" onclick="pick('SelectDept.aspx', 'hidParentID', 'txtParentName');">
					<input id="btnClearParent" type="button" value="清除" onclick="clearField('hidParentID', 'txtParentName');">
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
