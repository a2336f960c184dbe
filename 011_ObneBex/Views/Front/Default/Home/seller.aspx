<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= Model.ShopEntity.ShopName %></title></head>
<body>
<h1><%= Model.ShopEntity.ShopName %> <%= ViewData["view"] %></h1>
<p><%= Model.ShopEntity.FullName %> <%= Model.ShopEntity.DefaultPhone %> <%= Model.ShopEntity.Mail %> <%= Model.ShopEntity.Address %></p>
<p><a href="/">首页</a></p>
</body>
</html>
