<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= ViewData["AreaName"] %>签证_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1><%= ViewData["AreaName"] %></h1>
<ul>
<% foreach (DataRow dr in Model.Data.Rows) { %>
<li><a href="<%= Model.ShopUrl.VisaCountry(dr["PinYin"]) %>"><%= dr["CountryName"] %></a> <%= dr["minprice"] %></li>
<% } %>
</ul>
</body>
</html>
