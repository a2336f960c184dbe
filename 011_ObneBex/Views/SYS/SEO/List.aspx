<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>SEO</title></head>
<body>
<h1>SEO</h1>
<p><a href="Show.aspx?a=show&amp;SEOID=0">添加SEO</a></p>
<table>
<tr><th>ID</th><th>类型</th><th>TagID</th><th>H1</th><th>Title</th><th>KeyWord</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["SEOID"] %></td><td><%= Html.Encode(r["TypeName"]) %></td><td><%= r["TagID"] %></td><td><%= Html.Encode(r["H1"]) %></td><td><%= Html.Encode(r["Title"]) %></td><td><%= Html.Encode(r["KeyWord"]) %></td>
<td><a href="Show.aspx?a=show&amp;SEOID=<%= r["SEOID"] %>">编辑</a> <a href="Show.aspx?a=del&amp;SEOID=<%= r["SEOID"] %>">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
<script>var seo = { List: function (p, t, k) { location = '?p=' + p + '&tagID=' + t + '&keyWord=' + k; } };</script>
</body>
</html>
