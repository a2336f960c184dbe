<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>扩展</title></head>
<body>
<p><a href="Extended.aspx?a=show&amp;extendedID=0&amp;cruiseID=<%: ViewData["cruiseID"] %>">新增</a></p>
<table border="1">
<tr><th>ID</th><th>名称</th><th></th></tr>
<% foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<tr><td><%: dr["ExtendedID"] %></td><td><%: dr["ExtendedName"] %></td>
<td><a href="Extended.aspx?a=show&amp;extendedID=<%: dr["ExtendedID"] %>">编辑</a> <a href="Extended.aspx?a=del&amp;extendedID=<%: dr["ExtendedID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
