<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>搜索统计</title>
<script>var analysis = { SearchNum: function (p, kw, s, e, t) { location.href = 'SearchAnalysis.aspx?a=searchnum&p=' + p + '&kw=' + kw + '&StartDate=' + s + '&EndDate=' + e + '&IsTag=' + t; } };</script></head>
<body>
<h1><%: ViewData["h1"] %></h1>
<form action="SearchAnalysis.aspx"><input type="hidden" name="a" value="searchnum" />
关键词 <input name="kw" value="<%: ViewData["keyWord"] %>" /> 日期 <input name="StartDate" value="<%: ViewData["StartDate"] %>" /> 至 <input name="EndDate" value="<%: ViewData["EndDate"] %>" />
不含Tag <input type="checkbox" name="IsTag" value="1"<%= string.IsNullOrEmpty((string)ViewData["IsTag"]) ? "" : " checked=\"checked\"" %> /> <input type="submit" value="查询" /></form>
<table border="1">
<tr><th>关键词</th><th>次数</th><th>转向地址</th><th></th></tr>
<% if (Model.Data1 != null) foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<tr><td><a href="SearchAnalysis.aspx?a=search&amp;SearchKey=<%: Url.Encode(dr["SearchKey"].ToString()) %>"><%: dr["SearchKey"] %></a></td><td><%: dr["Num"] %></td>
<td><form method="post" action="SearchAnalysis.aspx?a=gotourl"><input type="hidden" name="SearchKeyID" value="<%: dr["SearchKeyID"] %>" /><input name="GoToUrl" value="<%: dr["GoToUrl"] %>" /><input type="submit" value="保存" /></form></td>
<td><a href="SearchAnalysis.aspx?a=delsearchnum&amp;SearchKeyID=<%: dr["SearchKeyID"] %>">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
</body>
</html>
