<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>酒店_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<form action="/hotel/" method="get"><input name="kw" /><input type="submit" value="搜索酒店" /></form>
<% var te = ViewData["TagEntity"] as TagEntity; %>
<h1><%= te == null ? "全部" : te.TagName %>酒店 共<%= ViewData["TotalRecord"] %>家</h1>
<p><a href="<%= Model.ShopUrl.HotelList((string)ViewData["tagPinYin"], "") %>">不限</a>
<% foreach (DataRow s in Model.serviceBLL.HotelBLL.StarList().Rows) { %><a href="<%= Model.ShopUrl.HotelList((string)ViewData["tagPinYin"], s["StarID"].ToString()) %>"><%= s["StarName"] %></a> <% } %></p>
<ul>
<% foreach (DataRow dr in Model.Data.Rows) { %>
<li><a href="<%= Model.ShopUrl.HotelShow(dr["HotelID"].ToString()) %>"><%= dr["HotelName"] %></a> <%= dr["StarName"] %> <%= dr["Price"] %></li>
<% } %>
</ul>
<div><%= ViewData["pagestr"] %></div>
</body>
</html>
