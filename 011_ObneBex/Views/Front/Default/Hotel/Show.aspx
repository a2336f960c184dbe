<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataRow>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= Model.Data["HotelName"] %>_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1><%= Model.Data["HotelName"] %> <%= Model.Data["EName"] %></h1>
<p><%= Model.Data["StarName"] %> <%= Model.Data["Price"] %> <%= Model.Data["Address"] %></p>
<div><%= Model.Data["Content"] %></div>
<p><a href="/yuding/9_<%= Model.Data["HotelID"] %>">预订</a></p>
</body>
</html>
