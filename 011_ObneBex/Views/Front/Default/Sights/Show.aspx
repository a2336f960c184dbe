<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataSet>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= ViewData["sightspinyin"] %>_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<% var te = TagEntity.Get((string)ViewData["sightspinyin"]); %>
<h1><%= te == null ? "" : te.TagName %></h1>
<p><%= te == null ? "" : te.EName %></p>
<p><a href="<%= Model.ShopUrl.SightsIndex() %>">景点</a></p>
</body>
</html>
