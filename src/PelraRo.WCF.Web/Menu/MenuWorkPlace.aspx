<%@ Page Language="C#" AutoEventWireup="false" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.01 Frameset//EN">
<html>
<head>
	<title>工作台</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
</head>
<!-- 顶部菜单条（MenuBar.aspx）；其按钮在 MenuTree 框架中打开菜单树，菜单树的节点在 Main 框架中打开页面 -->
<frameset rows="64,*" border="1" frameborder="1">
	<frame name="MenuBar" src="MenuBar.aspx" scrolling="no" noresize>
	<frameset cols="200,*" border="1" frameborder="1">
		<frame name="MenuTree" src="about:blank">
		<frame name="Main" src="about:blank">
	</frameset>
</frameset>
</html>
