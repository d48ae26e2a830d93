<%@ Page Language="C#" AutoEventWireup="false" Inherits="PelraRo.WCF.Web.WebForm1" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.01 Transitional//EN">
<html>
<head>
	<title>WebForm1</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
</head>
<body>
	<form id="frmWebForm1" method="post" runat="server">
		<%-- 菜单条只由标记设置：按钮与分隔 --%>
		<PelraRo:MenuBar id="MenuBar1" runat="server" Height="28px">
			<Items>
				<PelraRo:MenuButton Text="登录" Tooltip="打开登录页" MenuUrl="Application/SysManage/Login.aspx" Target="_self" />
				<PelraRo:MenuSeparator />
				<PelraRo:MenuButton Text="工作台" Tooltip="打开工作台" MenuUrl="Menu/MenuWorkPlace.aspx" Target="_self" />
				<PelraRo:MenuSeparator />
				<PelraRo:MenuButton Text="组织管理" Tooltip="打开组织管理" MenuUrl="Application/SysManage/Organ_Setup.aspx" Target="_blank" />
			</Items>
		</PelraRo:MenuBar>
	</form>
</body>
</html>
