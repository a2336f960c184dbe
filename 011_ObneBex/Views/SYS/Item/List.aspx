<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, System.Data.DataTable, object>>" %>
<% string tb = (string)ViewData["tbname"], pk = (string)ViewData["pk"]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%: tb %></title>
<script>var selectitem = { List: function (tb, p, o) { location.href = 'List.aspx?tb=' + tb + '&p=' + p + '&orderby=' + encodeURIComponent(o); } };</script></head>
<body>
<p><a href="Show.aspx?tb=<%: tb %>&amp;id=0">新增</a></p>
<table border="1">
<tr><% foreach (System.Data.DataRow c in Model.Data2.Rows) { %><th><%: c["colIntro"] %></th><% } %><th></th></tr>
<% if (Model.Data1 != null) foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<tr><% foreach (System.Data.DataRow c in Model.Data2.Rows) { %><td><%: dr[c["colname"].ToString()] %></td><% } %>
<td><a href="Show.aspx?tb=<%: tb %>&amp;id=<%: dr[pk] %>">编辑</a> <a href="Show.aspx?tb=<%: tb %>&amp;id=<%: dr[pk] %>&amp;a=del">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
</body>
</html>
