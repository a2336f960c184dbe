<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>联系方式</title></head>
<body>
<h1>联系方式</h1>
<p><a href="ContactShow.aspx?a=show&amp;ContactID=0">添加联系方式</a></p>
<table>
<tr><th>ID</th><th>类型</th><th>名称</th><th>电话</th><th>QQ</th><th>排序</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["ContactID"] %></td><td><%= Html.Encode(r["CTypeName"]) %></td><td><%= Html.Encode(r["Name"]) %></td><td><%= Html.Encode(r["Phone"]) %></td><td><%= Html.Encode(r["QQ"]) %></td><td><%= r["OrderID"] %></td>
<td><a href="ContactShow.aspx?a=show&amp;ContactID=<%= r["ContactID"] %>">编辑</a> <a href="ContactShow.aspx?a=del&amp;ContactID=<%= r["ContactID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
