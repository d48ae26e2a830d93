<%@ Page Language="C#" AutoEventWireup="false" Inherits="PelraRo.WCF.Web.Menu.MenuTree" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.01 Transitional//EN">
<html>
<head>
	<title>菜单树</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link rel="stylesheet" type="text/css" href="TreeView.css">
	<!-- 页面写出的脚本（new TreeView('tree') ...）用到的客户端树 -->
	<script type="text/javascript" src="TreeView.js"></script>
</head>
<body>
	<form id="frmMenuTree" method="post" runat="server">
	</form>
</body>
</html>
