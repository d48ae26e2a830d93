<%@ Page Language="C#" AutoEventWireup="false" Inherits="PelraRo.WCF.Web.Application.SysManage.SelectDept" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.01 Transitional//EN">
<html>
<head>
	<title>选择部门</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link rel="stylesheet" type="text/css" href="SysManage.css">
	<script type="text/javascript" src="Select.js"></script>
</head>
<body>
	<form id="frmSelectDept" method="post" runat="server">
		<table class="Query">
			<tr>
				<td>部门名称：</td>
				<td><input id="txtDeptName" type="text" runat="server"></td>
				<td>部门描述：</td>
				<td><input id="txtDeptDesc" type="text" runat="server"></td>
				<td><input id="btnQuery" type="submit" value="查询" runat="server"></td>
			</tr>
		</table>
		<asp:Label id="lblInfo" runat="server" CssClass="Info"></asp:Label>
		<%-- 列的顺序不可改：ItemDataBound 读第 0、1 格（编号、名称），把选择按钮写在第 5 格 --%>
		<asp:DataGrid id="dgMain" runat="server" AutoGenerateColumns="False" CssClass="Grid" Visible="False">
			<HeaderStyle CssClass="GridHeader"></HeaderStyle>
			<AlternatingItemStyle CssClass="GridAlternating"></AlternatingItemStyle>
			<Columns>
				<asp:BoundColumn DataField="DeptID" HeaderText="部门编号" Visible="False"></asp:BoundColumn>
				<asp:BoundColumn DataField="DeptName" HeaderText="部门名称"></asp:BoundColumn>
				<asp:TemplateColumn HeaderText="上级部门">
					<ItemTemplate><%# HttpUtility.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "ParentName"))) %></ItemTemplate>
				</asp:TemplateColumn>
				<asp:TemplateColumn HeaderText="所属组织">
					<ItemTemplate><%# HttpUtility.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "OrganName"))) %></ItemTemplate>
				</asp:TemplateColumn>
				<asp:TemplateColumn HeaderText="部门描述">
					<ItemTemplate><%# HttpUtility.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "DeptDesc"))) %></ItemTemplate>
				</asp:TemplateColumn>
				<asp:TemplateColumn HeaderText="操作"></asp:TemplateColumn>
			</Columns>
		</asp:DataGrid>
		<asp:Panel id="pnlBar" runat="server" Visible="False">
			<PelraRo:GridNavigator id="gridNav" runat="server"></PelraRo:GridNavigator>
		</asp:Panel>
	</form>
</body>
</html>
