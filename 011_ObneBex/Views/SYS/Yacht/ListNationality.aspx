<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>游船国籍</title></head>
<body>
<h1>游船国籍 游船<%= ViewData["yachtID"] %></h1>
<p><a href="Nationality.aspx?a=show&amp;yNID=0&amp;yachtID=<%= ViewData["yachtID"] %>">添加国籍</a></p>
<table>
<tr><th>ID</th><th>国籍</th><th>说明</th><th>基本</th><th>排序</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["YNID"] %></td><td><%= Html.Encode(r["YPNName"]) %></td><td><%= Html.Encode(r["ReadMe"]) %></td><td><%= r["IsBase"] %></td><td><%= r["OrderID"] %></td>
<td><a href="Nationality.aspx?a=show&amp;yNID=<%= r["YNID"] %>">编辑</a> <a href="Nationality.aspx?a=del&amp;yNID=<%= r["YNID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
