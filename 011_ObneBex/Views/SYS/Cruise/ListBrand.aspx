<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>邮轮品牌</title></head>
<body>
<p><a href="Brand.aspx?a=show&amp;brandID=0">新增</a></p>
<table border="1">
<tr><th>ID</th><th>品牌</th><th>排序</th><th></th></tr>
<% foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<tr><td><%: dr["BrandID"] %></td><td><%: dr["BrandName"] %></td><td><%: dr["OrderID"] %></td>
<td><a href="List.aspx?brandID=<%: dr["BrandID"] %>">邮轮</a> <a href="Brand.aspx?a=show&amp;brandID=<%: dr["BrandID"] %>">编辑</a> <a href="Brand.aspx?a=del&amp;brandID=<%: dr["BrandID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
