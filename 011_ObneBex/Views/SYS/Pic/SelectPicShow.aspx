<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var lineID = Html.Encode(ViewData["lineID"]); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>图片库</title></head>
<body>
<h1>图片库</h1>
<table>
<tr><th>ID</th><th>名称</th><th>图片</th><th>宽*高</th><th>上传</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["PicID"] %></td><td><%= Html.Encode(r["PName"]) %></td><td><%= Html.Encode(r["Url"]) %></td><td><%= r["PicWidth"] %>*<%= r["PicHeight"] %></td><td><%= Html.Encode(r["UploadUserName"]) %></td>
<td><% if (lineID != "") { %><a href="SelectPic.aspx?a=savepic&amp;lineID=<%= lineID %>&amp;picID=<%= r["PicID"] %>">选择</a> <% } %><a href="Show.aspx?a=editpic&amp;picID=<%= r["PicID"] %>">编辑</a> <a href="SelectPic.aspx?a=del&amp;picID=<%= r["PicID"] %>&amp;picUrl=<%= Url.Encode(r["Url"].ToString()) %>">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
<script>var pic = { SelectPicSearch: function (p, k, s) { location = '?a=selectpicshow&lineID=<%= lineID %>&p=' + p + '&keyWord=' + encodeURIComponent(k) + '&picSize=' + s; } };</script>
</body>
</html>
