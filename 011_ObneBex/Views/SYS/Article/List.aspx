<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>文章</title>
<script>var article = { List: function (p, c, s, k, t, a) { location.href = 'List.aspx?p=' + p + '&classID=' + c + '&stateID=' + s + '&keyWord=' + encodeURIComponent(k) + '&tagID=' + t + '&allShop=' + a; } };</script></head>
<body>
<form action="List.aspx">栏目 <select name="classID"><option value="">全部</option><%= Model.ArticleBLL.Class.GetClassOption((string)ViewData["classID"]) %></select>
状态 <input name="stateID" size="2" value="<%: ViewData["stateID"] %>" /> <input name="keyWord" placeholder="<%: ViewData["keyWord"] %>" value="<%: Request.QueryString["keyWord"] %>" />
Tag <input name="tagID" size="4" value="<%: Request.QueryString["tagID"] %>" /> 所有网店 <input type="checkbox" name="allShop" value="1"<%= (string)ViewData["allShop"] == "1" ? " checked=\"checked\"" : "" %> /> <input type="submit" value="查询" /></form>
<p><a href="Show.aspx?a=show&amp;ArticleID=0&amp;ClassID=<%: ViewData["classID"] %>">添加文章</a> <a href="Comment.aspx">评论</a> <a href="Comment.aspx?a=statistics">编辑统计</a> <a href="Show.aspx?a=articlescoreall">全部评分</a></p>
<table border="1">
<tr><th>ID</th><th>标题</th><th>栏目</th><th>状态</th><th>编辑</th><th>时间</th><th>评分</th><th>赞/踩/评论</th><th></th></tr>
<% if (Model.Data1 != null) foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<tr><td><%: dr["ArticleID"] %></td><td><%: dr["ATitle"] %></td><td><%: dr["CName"] %></td><td><%: dr["StateID"] %></td><td><%: dr["Editor"] %></td><td><%: dr["AddTime"] %></td><td><%: dr["ArticleScore"] %></td>
<td><a href="Comment.aspx?ArticleID=<%: dr["ArticleID"] %>"><%: dr["zan"] %>/<%: dr["cai"] %>/<%: dr["pinglun"] %></a></td>
<td><a href="Show.aspx?a=show&amp;ArticleID=<%: dr["ArticleID"] %>">编辑</a> <a href="Show.aspx?a=articlescore&amp;ArticleID=<%: dr["ArticleID"] %>">评分</a> <a href="Show.aspx?a=del&amp;ArticleID=<%: dr["ArticleID"] %>">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
</body>
</html>
