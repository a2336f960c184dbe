<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑统计</title></head>
<body>
<table border="1">
<tr><th>编辑</th><th>文章</th><th>评论</th><th>赞</th><th>踩</th><th>有内容</th></tr>
<% foreach (System.Data.DataRow dr in Model.Data1.Rows) { string e = Url.Encode(dr["Editor"].ToString()); %>
<tr><td><%: dr["Editor"] %></td><td><%: dr["ArticleNum"] %></td><td><a href="Comment.aspx?a=statisticsinfo&amp;editor=<%: e %>"><%: dr["CommentNum"] %></a></td>
<td><a href="Comment.aspx?a=statisticsinfo&amp;editor=<%: e %>&amp;IsPraise=1"><%: dr["Zan"] %></a></td><td><a href="Comment.aspx?a=statisticsinfo&amp;editor=<%: e %>&amp;IsPraise=-1"><%: dr["Cai"] %></a></td>
<td><a href="Comment.aspx?a=statisticsinfo&amp;editor=<%: e %>&amp;remark=1"><%: dr["PingLun"] %></a></td></tr>
<% } %>
</table>
</body>
</html>
