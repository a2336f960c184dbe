<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>套票</title></head>
<body>
<h1>套票</h1>
<p><a href="PackageShow.aspx?a=show&amp;PackageID=0">添加套票</a> <a href="List.aspx">航班</a></p>
<table>
<tr><th>ID</th><th>套票</th><th>价格</th><th>税</th><th>类型</th><th>出发</th><th>到达</th><th>排序</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["PackageID"] %></td><td><%= Html.Encode(r["PackageName"]) %></td><td><%= r["defaultprice"] %></td><td><%= r["Tax"] %></td><td><%= r["PackageTypeID"] %></td><td><%= r["DepartureTagID"] %></td><td><%= r["ArrivalTagID"] %></td><td><%= r["OrderID"] %></td>
<td><a href="PackageShow.aspx?a=show&amp;PackageID=<%= r["PackageID"] %>">编辑</a> <a href="PackageShow.aspx?a=flightlist&amp;PackageID=<%= r["PackageID"] %>">航班</a> <a href="PackageShow.aspx?a=del&amp;PackageID=<%= r["PackageID"] %>">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
<script>var Flight = { List: function (p) { location = '?p=' + p; } };</script>
</body>
</html>
