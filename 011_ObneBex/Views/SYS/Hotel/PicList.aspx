<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>酒店图片</title></head>
<body>
<h1>酒店图片 酒店<%= ViewData["hotelID"] %></h1>
<p><a href="Pic.aspx?a=showpic&amp;PicID=0&amp;hotelID=<%= ViewData["hotelID"] %>">添加图片</a></p>
<table>
<tr><th>ID</th><th>名称</th><th>图片</th><th>房型</th><th>排序</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["PicID"] %></td><td><%= Html.Encode(r["PicName"]) %></td><td><%= Html.Encode(r["Url"]) %></td><td><%= r["RoomID"] %></td><td><%= r["OrderID"] %></td>
<td><a href="Pic.aspx?a=showpic&amp;PicID=<%= r["PicID"] %>">编辑</a> <a href="Pic.aspx?a=delpic&amp;PicID=<%= r["PicID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
