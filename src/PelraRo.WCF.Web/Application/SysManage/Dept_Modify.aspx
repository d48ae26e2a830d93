<%@ Page Language="C#" AutoEventWireup="false" Inherits="PelraRo.WCF.Web.Application.SysManage.DeptModify" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.01 Transitional//EN">
<html>
<head>
	<title>修改部门</title>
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
	</script>
</head>
<body>
	<form id="frmDeptModify" method="post" runat="server">
		<input id="hidParentID" type="hidden" runat="server">
		<input id="hidOrganID" type="hidden" runat="server">
		<table class="Query">
			<tr><td colspan="2"><b>修改部门</b></td></tr>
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
					<input id="btnSave" type="submit" value="保存" runat="server">
					<input id="btnClose" type="button" value="关闭" onclick="window.close();">
				</td>
			</tr>
		</table>
	</form>
</body>
</html>
