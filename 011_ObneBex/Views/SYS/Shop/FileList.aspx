<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>模板文件</title></head>
<body>
<h1>模板文件</h1>
<ul>
<% foreach (var f in System.IO.Directory.GetFiles(Server.MapPath("~/Views/Front/"), "*", System.IO.SearchOption.AllDirectories)) { %>
<li><a href="FileShow.aspx?filePath=<%= Url.Encode(f) %>"><%= Html.Encode(f) %></a></li>
<% } %>
</ul>
</body>
</html>
