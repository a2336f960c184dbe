<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>邮轮</title>
<script>var cruise = { List: function (p, b) { location.href = 'List.aspx?p=' + p + '&brandID=' + b; } };</script></head>
<body>
<p><a href="Show.aspx?a=show&amp;cruiseID=0">新增</a> <a href="Brand.aspx?a=list">品牌</a></p>
<table border="1">
<tr><th>ID</th><th>邮轮</th><th>品牌</th><th>排序</th><th></th></tr>
<% if (Model.Data1 != null) foreach (System.Data.DataRow dr in Model.Data1.Rows) { string id = dr["CruiseID"].ToString(); %>
<tr><td><%: id %></td><td><%: dr["CruiseName"] %></td><td><%: dr["BrandName"] %></td><td><%: dr["OrderID"] %></td>
<td><a href="Show.aspx?a=show&amp;cruiseID=<%: id %>">编辑</a> <a href="Room.aspx?a=list&amp;cruiseID=<%: id %>">房型</a> <a href="Line.aspx?a=list&amp;cruiseID=<%: id %>">航线</a> <a href="Extended.aspx?a=list&amp;cruiseID=<%: id %>">扩展</a> <a href="Pic.aspx?a=list&amp;cruiseID=<%: id %>">图片</a> <a href="Show.aspx?a=del&amp;cruiseID=<%: id %>">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
</body>
</html>
