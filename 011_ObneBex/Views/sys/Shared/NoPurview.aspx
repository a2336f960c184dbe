<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>没有权限</title></head>
<body>
<p>没有权限或未登录。<a href="/sys/Home/Login.aspx" target="_top">登录</a></p>
</body>
</html>
