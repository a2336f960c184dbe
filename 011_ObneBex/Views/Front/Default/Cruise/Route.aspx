<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataRow>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= Model.Data["CruiseName"] %>航线_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1><a href="<%= Model.ShopUrl.CruiseShow(ViewData["cruiseID"].ToString()) %>"><%= Model.Data["CruiseName"] %></a>航线</h1>
<% foreach (DataRow l in Model.serviceBLL.CruiseBLL.LineList(ViewData["cruiseID"].ToString()).Rows) { %>
<h2><%= l["LineName"] %></h2>
<ol><% foreach (DataRow r in Model.serviceBLL.CruiseBLL.RouteList(l["LineID"].ToString()).Rows) { %><li><%= r["RouteName"] %> <%= r["Arrive"] %> <%= r["Sail"] %></li><% } %></ol>
<% } %>
</body>
</html>
