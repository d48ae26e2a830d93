<%@ Page Language="C#" AutoEventWireup="false" Inherits="PelraRo.WCF.Web.Application.SysManage.UserSetup" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.01 Transitional//EN">
<html>
<head>
	<title>用户管理</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link rel="stylesheet" type="text/css" href="SysManage.css">
	<script type="text/javascript">
		// 修改页保存后经 window.opener 调用：按当前条件重新查询
		function refresh()
		{
			document.getElementById('btnQuery').click();
		}
		function openWindow(url)
		{
			window.open(url, '_blank', 'width=560,height=320,resizable=yes,scrollbars=yes');
			return false;
		}
	</script>
</head>
<body>
	<form id="frmUserSetup" method="post" runat="server">
		<table class="Query">
			<tr>
				<td>用户名称：</td>
				<td><input id="txtUserName" type="text" runat="server"></td>
				<td>部门名称：</td>
				<td><input id="txtDeptName" type="text" runat="server"></td>
				<td>
					<input id="btnQuery" type="submit" value="查询" runat="server">
					<input id="btnAdd" type="button" value="新增" onclick="openWindow('User_Add.aspx');">
				</td>
			</tr>
		</table>
		<asp:Label id="lblInfo" runat="server" CssClass="Info"></asp:Label>
		<asp:DataGrid id="dgMain" runat="server" AutoGenerateColumns="False" CssClass="Grid" Visible="False">
			<HeaderStyle CssClass="GridHeader"></HeaderStyle>
			<AlternatingItemStyle CssClass="GridAlternating"></AlternatingItemStyle>
			<Columns>
				<asp:TemplateColumn HeaderText="选择">
					<ItemTemplate><input type="checkbox" name="chkSelect" value="<%# HttpUtility.HtmlAttributeEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "UserID"))) %>"></ItemTemplate>
				</asp:TemplateColumn>
				<asp:TemplateColumn HeaderText="用户名称">
					<ItemTemplate><%# HttpUtility.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "UserName"))) %></ItemTemplate>
				</asp:TemplateColumn>
				<asp:TemplateColumn HeaderText="登录名称">
					<ItemTemplate><%# HttpUtility.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "LoginName"))) %></ItemTemplate>
				</asp:TemplateColumn>
				<asp:TemplateColumn HeaderText="所属部门">
					<ItemTemplate><%# HttpUtility.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "DeptName"))) %></ItemTemplate>
				</asp:TemplateColumn>
				<asp:TemplateColumn HeaderText="所属组织">
					<ItemTemplate><%# HttpUtility.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "OrganName"))) %></ItemTemplate>
				</asp:TemplateColumn>
				<asp:TemplateColumn HeaderText="操作">
					<ItemTemplate><a href="User_Modify.aspx?ID=<%# HttpUtility.UrlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "UserID"))) %>" onclick="return openWindow(this.href);">修改</a></ItemTemplate>
				</asp:TemplateColumn>
			</Columns>
		</asp:DataGrid>
		<asp:Panel id="pnlBar" runat="server" Visible="False">
			<PelraRo:GridNavigator id="gridNav" runat="server"></PelraRo:GridNavigator>
			<input id="btnDelete" type="submit" value="删除选中" onclick="return confirm('确定删除选中的记录吗？');" runat="server">
		</asp:Panel>
	</form>
</body>
</html>
