<%@ Page Language="C#" AutoEventWireup="false" Inherits="PelraRo.WCF.Web.Application.SysManage.SelectOrgan" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.01 Transitional//EN">
<html>
<head>
	<title>选择组织</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link rel="stylesheet" type="text/css" href="SysManage.css">
	<script type="text/javascript" src="Select.js"></script>
</head>
<body>
	<form id="frmSelectOrgan" method="post" runat="server">
		<table class="Query">
			<tr>
				<td>组织名称：</td>
				<td><input id="txtOrganName" type="text" runat="server"></td>
				<td>组织描述：</td>
				<td><input id="txtOrganDesc" type="text" runat="server"></td>
				<td><input id="btnQuery" type="submit" value="查询" runat="server"></td>
			</tr>
		</table>
		<asp:Label id="lblInfo" runat="server" CssClass="Info"></asp:Label>
		<%-- 列的顺序不可改：ItemDataBound 读第 0、1 格（编号、名称），把选择按钮写在第 3 格 --%>
		<asp:DataGrid id="dgMain" runat="server" AutoGenerateColumns="False" CssClass="Grid" Visible="False">
			<HeaderStyle CssClass="GridHeader"></HeaderStyle>
			<AlternatingItemStyle CssClass="GridAlternating"></AlternatingItemStyle>
			<Columns>
				<asp:BoundColumn DataField="OrganID" HeaderText="组织编号" Visible="False"></asp:BoundColumn>
				<asp:BoundColumn DataField="OrganName" HeaderText="组织名称"></asp:BoundColumn>
				<asp:TemplateColumn HeaderText="组织描述">
					<ItemTemplate><%# HttpUtility.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "OrganDesc"))) %></ItemTemplate>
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
