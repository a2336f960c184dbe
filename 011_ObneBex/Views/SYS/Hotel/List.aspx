<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>酒店</title></head>
<body>
<h1>酒店</h1>
<p><a href="Show.aspx?a=show&amp;HotelID=0">添加酒店</a></p>
<table>
<tr><th>ID</th><th>酒店</th><th>星级</th><th>价格</th><th>状态</th><th>排序</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["HotelID"] %></td><td><%= Html.Encode(r["HotelName"]) %></td><td><%= r["StarName"] %></td><td><%= r["Price"] %></td><td><%= r["stateID"] %></td>
<td><form method="post" action="Show.aspx?a=updateorderid"><input type="hidden" name="HotelID" value="<%= r["HotelID"] %>" /><input name="OrderID" value="<%= r["OrderID"] %>" size="4" /><input type="submit" value="排序" /></form></td>
<td><a href="Show.aspx?a=show&amp;HotelID=<%= r["HotelID"] %>">编辑</a> <a href="Room.aspx?a=listroom&amp;hotelID=<%= r["HotelID"] %>">房型</a> <a href="Pic.aspx?a=listpic&amp;hotelID=<%= r["HotelID"] %>">图片</a> <a href="Show.aspx?a=del&amp;HotelID=<%= r["HotelID"] %>">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
<script>var hotel = { List: function (p, a, s, k) { location = '?p=' + p + '&areaID=' + a + '&StarID=' + s + '&keyWord=' + encodeURIComponent(k); } };</script>
</body>
</html>
