<%@ Page Language="C#" AutoEventWireup="false" %>
<%-- 站点根地址转到登录页 --%>
<% Response.Redirect("Application/SysManage/Login.aspx"); %>
