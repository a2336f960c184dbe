<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataRow>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>邮轮品牌_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>邮轮品牌</h1>
<ul>
<% foreach (DataRow dr in Model.serviceBLL.CruiseBLL.BrandList().Rows) { %>
<li><a href="<%= Model.ShopUrl.CruiseBrandShow(dr["BrandID"].ToString()) %>"><%= dr["BrandName"] %></a></li>
<% } %>
</ul>
<p><a href="<%= Model.ShopUrl.CruiseRouteList("", "", "") %>">全部航线</a></p>
</body>
</html>
