<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>房型</title></head>
<body>
<h1>房型 酒店<%= ViewData["hotelID"] %></h1>
<p><a href="Room.aspx?a=showroom&amp;RoomID=0&amp;hotelID=<%= ViewData["hotelID"] %>">添加房型</a></p>
<table>
<tr><th>ID</th><th>房型</th><th>床型</th><th>价格</th><th>门市价</th><th>排序</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["RoomID"] %></td><td><%= Html.Encode(r["RoomName"]) %></td><td><%= Html.Encode(r["BedType"]) %></td><td><%= r["Price"] %></td><td><%= r["ListingPrice"] %></td><td><%= r["OrderID"] %></td>
<td><a href="Room.aspx?a=showroom&amp;RoomID=<%= r["RoomID"] %>">编辑</a> <a href="Room.aspx?a=delroom&amp;RoomID=<%= r["RoomID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
