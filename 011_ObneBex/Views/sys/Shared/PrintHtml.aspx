<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%: ViewData["title"] %></title></head>
<body>
<h1><%: ViewData["title"] %></h1>
<div contenteditable="true"><%= ViewData["print_content"] %></div>
<p><button onclick="window.print()">打印</button></p>
</body>
</html>
