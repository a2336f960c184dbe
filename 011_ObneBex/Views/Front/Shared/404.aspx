<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>404</title></head>
<body>
<h1>404 页面不存在</h1>
<p><%= ViewData["message"] %></p>
<p><a href="/">首页</a></p>
</body>
</html>
