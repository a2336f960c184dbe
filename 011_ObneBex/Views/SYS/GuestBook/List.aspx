<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>留言</title></head>
<body>
<h1>留言</h1>
<form method="get" action="List.aspx"><select name="stateID"><option value="">默认</option><option value="all">全部</option><%= Model.GuestBookBLL.GetStateOption((string)ViewData["stateID"]) %></select> <input name="keyWord" /> <input type="submit" value="查询" /></form>
<table>
<tr><th>ID</th><th>姓名</th><th>电话</th><th>邮箱</th><th>内容</th><th>回复</th><th>时间</th><th>状态</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["GBID"] %></td><td><%= Html.Encode(r["Name"]) %></td><td><%= Html.Encode(r["Moble"]) %></td><td><%= Html.Encode(r["Mail"]) %></td><td><%= Html.Encode(r["Content"]) %></td><td><%= Html.Encode(r["ReContent"]) %></td><td><%= r["BookDate"] %></td><td><%= Model.GuestBookBLL.GetStateName(r["StateID"].ToString()) %></td>
<td><a href="Show.aspx?a=show&amp;gbID=<%= r["GBID"] %>">回复</a> <a href="Show.aspx?a=sms&amp;gbID=<%= r["GBID"] %>&amp;mb=<%= Html.Encode(r["Moble"]) %>">短信</a> <a href="Show.aspx?a=del&amp;gbID=<%= r["GBID"] %>">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
<script>var guestbook = { List: function (p, s, k, t) { location = '?p=' + p + '&stateID=' + s + '&keyWord=' + encodeURIComponent(k) + '&tagID=' + t; } };</script>
</body>
</html>
