<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>搜索记录</title>
<script>var analysis = { Search: function (p, k) { location.href = 'SearchAnalysis.aspx?a=search&p=' + p + '&SearchKey=' + k; } };</script></head>
<body>
<table border="1">
<tr><th>关键词</th><th>总次数</th><th>转向地址</th><th>来源</th><th>时间</th><th>IP</th><th>站点</th></tr>
<% if (Model.Data1 != null) foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<tr><td><%: dr["SearchKey"] %></td><td><%: dr["Num"] %></td><td><%: dr["GoToUrl"] %></td><td><%: dr["Referer"] %></td><td><%: dr["SearchDate"] %></td><td><%: dr["IP"] %></td><td><%: dr["ShopID"] %></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
</body>
</html>
