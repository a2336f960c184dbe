<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>电子地图</title></head>
<body>
<h1>电子地图</h1>
<p><a href="Show.aspx?a=show">添加地图</a></p>
<table>
<tr><th>TagID</th><th>名称</th><th>经度</th><th>纬度</th><th>缩放</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["TagID"] %></td><td><%= Html.Encode(r["tagName"]) %></td><td><%= r["Longitude"] %></td><td><%= r["WeiDegree"] %></td><td><%= r["Zoom"] %></td>
<td><a href="Show.aspx?a=show&amp;tagID=<%= r["TagID"] %>">编辑</a> <a href="Show.aspx?a=del&amp;tagID=<%= r["TagID"] %>">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
<script>var map = { List: function (p, k, t) { location = '?p=' + p + '&keyWord=' + encodeURIComponent(k) + '&tagID=' + t; } };</script>
</body>
</html>
