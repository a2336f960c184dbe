<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>图片组</title></head>
<body>
<h1>图片组</h1>
<p><a href="Show.aspx?a=show&amp;gpID=0">添加图片组</a> <a href="Upload.aspx?a=show">上传图片</a> <a href="AddPic.aspx?a=show">添加图片</a> <a href="SelectPic.aspx?a=selectpic">图片库</a></p>
<table>
<tr><th>ID</th><th>名称</th><th>TagID</th><th>状态</th><th>编辑</th><th>更新时间</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["GPID"] %></td><td><%= Html.Encode(r["GPName"]) %></td><td><%= r["TagID"] %></td><td><%= Model.PicBLL.GetStateName(r["StateID"].ToString()) %></td><td><%= Html.Encode(r["Editor"]) %></td><td><%= r["UpdateTime"] %></td>
<td><a href="Show.aspx?a=show&amp;gpID=<%= r["GPID"] %>">编辑</a> <a href="Show.aspx?a=del&amp;gpID=<%= r["GPID"] %>">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
<script>var pic = { List: function (p, s, k, t) { location = '?p=' + p + '&stateID=' + s + '&keyWord=' + encodeURIComponent(k) + '&tagID=' + t; } };</script>
</body>
</html>
