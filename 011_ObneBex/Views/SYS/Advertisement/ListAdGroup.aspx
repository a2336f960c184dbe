<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>广告组</title></head>
<body>
<p><a href="Group.aspx?a=showgroup&amp;GroupID=0">新增广告组</a></p>
<table border="1">
<tr><th>编号</th><th>名称</th><th>模板</th><th></th></tr>
<% foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<tr><td><%: dr["GroupID"] %></td><td><%: dr["GroupName"] %></td><td><%: dr["ViewID"] %></td>
<td><a href="Place.aspx?a=listplace&amp;GroupID=<%: dr["GroupID"] %>">广告位</a> <a href="Group.aspx?a=showgroup&amp;GroupID=<%: dr["GroupID"] %>">编辑</a> <a href="Group.aspx?a=delgroup&amp;GroupID=<%: dr["GroupID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
