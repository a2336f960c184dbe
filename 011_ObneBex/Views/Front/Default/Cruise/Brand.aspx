<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataRow>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= Model.Data["BrandName"] %>_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1><%= Model.Data["BrandName"] %></h1>
<div><%= Model.Data["Description"] %></div>
<p><a href="<%= Model.ShopUrl.CruiseRouteList("", ViewData["brandID"].ToString(), "") %>">航线</a></p>
</body>
</html>
