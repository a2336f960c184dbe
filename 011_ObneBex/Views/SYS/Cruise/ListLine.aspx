<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>航线</title></head>
<body>
<p><a href="Line.aspx?a=show&amp;LineID=0&amp;cruiseID=<%: ViewData["cruiseID"] %>">新增</a></p>
<table border="1">
<tr><th>ID</th><th>航线</th><th></th></tr>
<% foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<tr><td><%: dr["LineID"] %></td><td><%: dr["LineName"] %></td>
<td><a href="Route.aspx?a=list&amp;lineID=<%: dr["LineID"] %>">行程</a> <a href="Price.aspx?a=listprice&amp;lineID=<%: dr["LineID"] %>&amp;cruiseID=<%: ViewData["cruiseID"] %>">价格</a> <a href="Line.aspx?a=show&amp;LineID=<%: dr["LineID"] %>">编辑</a> <a href="Line.aspx?a=del&amp;LineID=<%: dr["LineID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
