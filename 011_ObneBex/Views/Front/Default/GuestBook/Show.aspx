<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>留言_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<% DataRow dr = Model.Data.Rows[0]; %>
<p><a href="<%= Model.ShopUrl.GuestBookList(1) %>">留言</a></p>
<h1><%= Html.Encode(dr["Content"]) %></h1>
<p><%= dr["Name"] %> <%= dr["BookDate"] %></p>
<div><%= dr["ReContent"] %> <%= dr["ReBookDate"] %></div>
<p>上一条：<%= ViewData["dtp"] %></p>
<p>下一条：<%= ViewData["dtn"] %></p>
</body>
</html>
