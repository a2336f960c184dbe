<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>游船图片</title></head>
<body>
<h1>游船图片 游船<%= ViewData["yachtID"] %></h1>
<p><a href="Pic.aspx?a=show&amp;picID=0&amp;yachtID=<%= ViewData["yachtID"] %>">添加图片</a></p>
<table>
<tr><th>ID</th><th>名称</th><th>图片</th><th>排序</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["PicID"] %></td><td><%= Html.Encode(r["PicName"]) %></td><td><%= Html.Encode(r["Url"]) %></td><td><%= r["OrderID"] %></td>
<td><a href="Pic.aspx?a=show&amp;picID=<%= r["PicID"] %>">编辑</a> <a href="Pic.aspx?a=del&amp;picID=<%= r["PicID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
