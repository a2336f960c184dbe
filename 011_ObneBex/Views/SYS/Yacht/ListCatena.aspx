<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>游船系列</title></head>
<body>
<h1>游船系列</h1>
<p><a href="Catena.aspx?a=show&amp;catenaID=0">添加系列</a></p>
<table>
<tr><th>ID</th><th>系列</th><th>目录</th><th>标题</th><th>排序</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["CatenaID"] %></td><td><%= Html.Encode(r["CatenaName"]) %></td><td><%= Html.Encode(r["DirName"]) %></td><td><%= Html.Encode(r["title"]) %></td><td><%= r["OrderID"] %></td>
<td><a href="Catena.aspx?a=show&amp;catenaID=<%= r["CatenaID"] %>">编辑</a> <a href="List.aspx?catenaID=<%= r["CatenaID"] %>">游船</a> <a href="Catena.aspx?a=del&amp;catenaID=<%= r["CatenaID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
