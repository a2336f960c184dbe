<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>访问统计</title></head>
<body>
<form action="List.aspx"><input name="startDate" value="<%: ViewData["startDate"] %>" /> 至 <input name="endDate" value="<%: ViewData["endDate"] %>" /> <input type="submit" value="查询" /></form>
<p><a href="SearchAnalysis.aspx?a=searchnum">搜索统计</a></p>
<table border="1">
<tr><th>类型</th><th>栏目</th><th>次数</th></tr>
<% foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<tr><td><%: dr["TypeCode"] %></td><td><%: dr["CategoryCode"] %></td><td><%: dr["cnum"] %></td></tr>
<% } %>
</table>
</body>
</html>
