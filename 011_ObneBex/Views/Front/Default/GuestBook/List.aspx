<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>留言_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>留言</h1>
<p><a href="/Inc/index.aspx">我要留言</a></p>
<ul>
<% foreach (DataRow dr in Model.Data.Rows) { %>
<li><a href="<%= Model.ShopUrl.GuestBookShow(dr["GBID"]) %>"><%= Html.Encode(dr["Content"]) %></a> <%= dr["Name"] %> <%= dr["BookDate"] %><br /><%= dr["ReContent"] %></li>
<% } %>
</ul>
<div><%= ViewData["pagestr2"] %></div>
</body>
</html>
