<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel<DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= Html.Encode(ViewData["kw"]) %> 酒店搜索_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<form action="/hotel/" method="get"><input name="kw" value="<%= Html.Encode(ViewData["kw"]) %>" /><input type="submit" value="搜索酒店" /></form>
<p>找到 <%= ViewData["TotalRecord"] %> 家酒店</p>
<ul>
<% if (Model.Data != null) foreach (DataRow dr in Model.Data.Rows) { %>
<li><a href="<%= Model.ShopUrl.HotelShow(dr["HotelID"].ToString()) %>"><%= dr["HotelName"] %></a> <%= dr["StarName"] %> <%= dr["Price"] %></li>
<% } %>
</ul>
<div><%= ViewData["pagestr"] %></div>
</body>
</html>
