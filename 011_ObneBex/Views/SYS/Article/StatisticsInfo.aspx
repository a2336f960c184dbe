<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑统计</title>
<script>var article = { StatisticsInfo: function (p, e, z, r, k) { location.href = 'Comment.aspx?a=statisticsinfo&p=' + p + '&editor=' + encodeURIComponent(e) + '&IsPraise=' + z + '&remark=' + encodeURIComponent(r) + '&keyWord=' + encodeURIComponent(k); } };</script></head>
<body>
<h1><%: ViewData["h1"] %></h1>
<table border="1">
<tr><th>ID</th><th>标题</th><th>栏目</th><th>赞/踩/评论</th></tr>
<% if (Model.Data1 != null) foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<tr><td><%: dr["ArticleID"] %></td><td><%: dr["ATitle"] %></td><td><%: dr["CName"] %></td><td><%: dr["zan"] %>/<%: dr["cai"] %>/<%: dr["pinglun"] %></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
</body>
</html>
