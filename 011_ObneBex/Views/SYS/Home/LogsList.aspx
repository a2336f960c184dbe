<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, System.Data.DataTable, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>操作日志</title>
<script>var index = { LogsList: function (p, contentid, classid, s) { location.href = 'LogsList.aspx?p=' + p + '&contentid=' + contentid + '&classid=' + encodeURIComponent(classid) + '&s=' + s; } };</script></head>
<body>
<form action="LogsList.aspx">classid <input name="classid" value="<%: Request.QueryString["classid"] %>" /> <input type="submit" value="查询" /></form>
<table border="1">
<tr><% foreach (System.Data.DataRow c in Model.Data2.Rows) { %><th><%: c["colIntro"] %></th><% } %></tr>
<% if (Model.Data1 != null) foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<tr><% foreach (System.Data.DataRow c in Model.Data2.Rows) { %><td><%: dr[c["colname"].ToString()] %></td><% } %></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
</body>
</html>
