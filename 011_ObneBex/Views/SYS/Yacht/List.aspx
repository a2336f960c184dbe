<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>游船</title></head>
<body>
<h1>游船</h1>
<p><a href="Show.aspx?a=show&amp;yachtID=0">添加游船</a> <a href="Catena.aspx">系列</a></p>
<table>
<tr><th>ID</th><th>游船</th><th>系列</th><th>星级</th><th>推荐</th><th>排序</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { var id = r["YachtID"]; %>
<tr><td><%= id %></td><td><%= Html.Encode(r["YachtName"]) %></td><td><%= Html.Encode(r["CatenaName"]) %></td><td><%= r["StarName"] %></td><td><%= r["Recommend"] %></td><td><%= r["OrderID"] %></td>
<td><a href="Show.aspx?a=show&amp;yachtID=<%= id %>">编辑</a> <a href="Show.aspx?a=listfacility&amp;yachtID=<%= id %>">设施</a>
 港口<a href="Show.aspx?a=listport&amp;isDown=0&amp;yachtID=<%= id %>">上</a>/<a href="Show.aspx?a=listport&amp;isDown=1&amp;yachtID=<%= id %>">下</a>
 行程<a href="Show.aspx?a=listtravel&amp;isDown=0&amp;yachtID=<%= id %>">上</a>/<a href="Show.aspx?a=listtravel&amp;isDown=1&amp;yachtID=<%= id %>">下</a>
 <a href="Show.aspx?a=listprice&amp;yachtID=<%= id %>">价格</a> <a href="Room.aspx?a=list&amp;yachtID=<%= id %>">房型</a> <a href="Nationality.aspx?a=list&amp;yachtID=<%= id %>">国籍</a> <a href="Pic.aspx?a=list&amp;yachtID=<%= id %>">图片</a>
 <a href="Show.aspx?a=del&amp;yachtID=<%= id %>">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
<script>var yacht = { List: function (p, c) { location = '?p=' + p + '&catenaID=' + c; } };</script>
</body>
</html>
