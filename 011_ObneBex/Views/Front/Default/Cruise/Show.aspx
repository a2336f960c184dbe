<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataRow>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= Model.Data["CruiseName"] %>_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<p><a href="<%= Model.ShopUrl.CruiseBrandShow(Model.Data["BrandID"].ToString()) %>"><%= Model.Data["BrandName"] %></a></p>
<h1><%= Model.Data["CruiseName"] %> <%= Model.Data["EName"] %></h1>
<p><%= Model.Data["Tonnage"] %> <%= Model.Data["Capacity"] %> <%= Model.Data["Decks"] %> <%= Model.Data["FirstDate"] %></p>
<div><%= Model.Data["Description"] %></div>
<p><a href="<%= Model.ShopUrl.CruiseRouteShow(ViewData["cruiseID"].ToString()) %>">航线</a> <a href="/yuding/33_<%= ViewData["cruiseID"] %>">预订</a></p>
</body>
</html>
