<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>评论</title>
<script>var article = { ListComment: function (id, p, z, k) { location.href = 'Comment.aspx?ArticleID=' + id + '&p=' + p + '&IsPraise=' + z + '&keyWord=' + encodeURIComponent(k); } };</script></head>
<body>
<form action="Comment.aspx">文章ID <input name="ArticleID" value="<%: Request.QueryString["ArticleID"] %>" /> 赞踩 <input name="IsPraise" size="2" value="<%: Request.QueryString["IsPraise"] %>" /> 内容 <input name="keyWord" value="<%: Request.QueryString["keyWord"] %>" /> <input type="submit" value="查询" /></form>
<table border="1">
<tr><th>ID</th><th>文章</th><th>赞踩</th><th>评论</th><th>IP</th><th>时间</th><th></th></tr>
<% if (Model.Data1 != null) foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<tr><td><%: dr["CommentID"] %></td><td><%: dr["ArticleID"] %></td><td><%: dr["IsPraise"] %></td><td><%: dr["remark"] %></td><td><%: dr["IP"] %></td><td><%: dr["CommentDate"] %></td>
<td><a href="Comment.aspx?a=del&amp;CommentID=<%: dr["CommentID"] %>">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
</body>
</html>
