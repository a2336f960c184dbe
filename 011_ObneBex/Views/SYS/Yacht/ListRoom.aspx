<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>游船房型</title></head>
<body>
<h1>游船房型 游船<%= ViewData["yachtID"] %></h1>
<p><a href="Room.aspx?a=show&amp;yRID=0&amp;yachtID=<%= ViewData["yachtID"] %>">添加房型</a></p>
<table>
<tr><th>ID</th><th>房型</th><th>数量</th><th>面积</th><th>床</th><th>基本</th><th>排序</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["YRID"] %></td><td><%= Html.Encode(r["YRName"]) %></td><td><%= r["Quantity"] %></td><td><%= Html.Encode(r["CabinSize"]) %></td><td><%= Html.Encode(r["RBed"]) %></td><td><%= r["IsBase"] %></td><td><%= r["OrderID"] %></td>
<td><a href="Room.aspx?a=show&amp;yRID=<%= r["YRID"] %>">编辑</a> <a href="Room.aspx?a=del&amp;yRID=<%= r["YRID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
