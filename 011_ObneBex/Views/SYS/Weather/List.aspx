<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>天气预报</title></head>
<body>
<h1>天气预报</h1>
<p><a href="Show.aspx?a=show&amp;weatherID=0">添加天气</a></p>
<table>
<tr><th>ID</th><th>名称</th><th>IP138</th><th>气象台</th><th>更新时间</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["WeatherID"] %></td><td><%= Html.Encode(r["WeatherName"]) %></td><td><%= Html.Encode(r["IP138Url"]) %></td><td><%= Html.Encode(r["CentralID"]) %></td><td><%= r["UpDateTime"] %></td>
<td><a href="Show.aspx?a=show&amp;weatherID=<%= r["WeatherID"] %>">编辑</a> <a href="Show.aspx?a=del&amp;weatherID=<%= r["WeatherID"] %>">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
<script>var weather = { List: function (p, k, t) { location = '?p=' + p + '&keyWord=' + encodeURIComponent(k) + '&tagID=' + t; } };</script>
</body>
</html>
