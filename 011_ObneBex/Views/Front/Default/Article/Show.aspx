<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataRow>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= Model.Data["ATitle"] %>_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<p><a href="<%= Model.ShopUrl.ArticleList(ViewData["PinYin"]) %>"><%= ViewData["cName"] %></a></p>
<h1><%= Model.Data["ATitle"] %></h1>
<p><%= ViewData["author"] %> <%= Model.Data["InfoFrom"] %> <%= Model.Data["UpdateTime"] %></p>
<div><%= Model.Data["Content"] %></div>
<p>上一篇：<%= ViewData["up"] %></p>
<p>下一篇：<%= ViewData["down"] %></p>
<form action="/info/getjson?action=comment&amp;ArticleID=<%= ViewData["ArticleID"] %>&amp;IsPraise=1" method="post"><input type="submit" value="赞" /></form>
<form action="/info/getjson?action=comment&amp;ArticleID=<%= ViewData["ArticleID"] %>" method="post"><textarea name="remark"></textarea><input type="submit" value="评论" /></form>
</body>
</html>
