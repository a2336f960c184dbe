<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>广告位</title></head>
<body>
<p><a href="Place.aspx?a=showplace&amp;PlaceID=0&amp;GroupID=<%: ViewData["GroupID"] %>">新增广告位</a></p>
<table border="1">
<tr><th>编号</th><th>名称</th><th>组</th><th>按Tag</th><th>类型</th><th></th></tr>
<% foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<tr><td><%: dr["PlaceID"] %></td><td><%: dr["PlaceName"] %></td><td><%: dr["GroupID"] %></td><td><%: dr["IsTagID"] %></td><td><%: dr["TypeID"] %></td>
<td><a href="EditAd.aspx?placeID=<%: dr["PlaceID"] %>&amp;tagID=0">广告</a> <a href="Place.aspx?a=showplace&amp;PlaceID=<%: dr["PlaceID"] %>">编辑</a> <a href="Place.aspx?a=delgroup&amp;PlaceID=<%: dr["PlaceID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
