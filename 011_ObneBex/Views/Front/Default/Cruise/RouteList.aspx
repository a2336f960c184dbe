<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= ViewData["title"] %>邮轮航线_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<% var b = Model.serviceBLL.CruiseBLL; string a = (string)ViewData["areaID"], br = (string)ViewData["brandID"], c = (string)ViewData["cityID"]; %>
<h1><%= ViewData["title"] %>邮轮航线 共<%= ViewData["TotalRecord"] %>条</h1>
<p><% foreach (DataRow r in b.AreaList().Rows) { %><a href="<%= Model.ShopUrl.CruiseRouteList(r["AreaID"].ToString(), br, c) %>"><%= r["AreaName"] %></a> <% } %></p>
<p><% foreach (DataRow r in b.BrandList().Rows) { %><a href="<%= Model.ShopUrl.CruiseRouteList(a, r["BrandID"].ToString(), c) %>"><%= r["BrandName"] %></a> <% } %></p>
<p><% foreach (DataRow r in b.CityList().Rows) { %><a href="<%= Model.ShopUrl.CruiseRouteList(a, br, r["CityID"].ToString()) %>"><%= r["CityName"] %></a> <% } %></p>
<ul>
<% foreach (DataRow dr in Model.Data.Rows) { %>
<li><a href="<%= Model.ShopUrl.CruiseRouteShow(dr["CruiseID"].ToString()) %>"><%= dr["LineName"] %></a> <%= dr["CruiseName"] %> <%= dr["AreaName"] %> <%= dr["CityName"] %></li>
<% } %>
</ul>
<div><%= ViewData["pagestr"] %></div>
</body>
</html>
