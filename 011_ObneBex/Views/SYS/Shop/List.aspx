<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,System.Data.DataTable,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>分站</title></head>
<body>
<h1>分站</h1>
<p><a href="Index.aspx?a=show&amp;shopID=0">添加分站</a> <a href="ViewList.aspx">模板</a> <a href="ContactList.aspx">联系方式</a> <a href="FileList.aspx">文件</a> <a href="Backup.aspx">备份</a></p>
<table>
<tr><th>ID</th><th>名称</th><th>域名</th><th>手机域名</th><th>模板</th><th>品牌</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["ShopID"] %></td><td><%= Html.Encode(r["ShopName"]) %></td><td><%= Html.Encode(r["ShopDomain"]) %></td><td><%= Html.Encode(r["MobileDomain"]) %></td><td><%= r["ViewID"] %></td><td><%= Html.Encode(r["BrandName"]) %></td>
<td><a href="Index.aspx?a=show&amp;shopID=<%= r["ShopID"] %>">编辑</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
<script>var shop = { List: function (p) { location = '?p=' + p; } };</script>
</body>
</html>
