<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= Model.ShopEntity.TitleName %> - <%= Model.ShopEntity.ShopName %></title></head>
<body>
<h1><%= Model.ShopEntity.ShopName %></h1>
<ul>
<li><a href="<%= Model.ShopUrl.GuoNei() %>">国内游</a></li>
<li><a href="<%= Model.ShopUrl.ChuJing() %>">出境游</a></li>
<li><a href="<%= Model.ShopUrl.ZhouBian() %>">周边游</a></li>
<li><a href="<%= Model.ShopUrl.SightsIndex() %>">景点</a></li>
<li><a href="<%= Model.ShopUrl.VisaIndex() %>">签证</a></li>
<li><a href="<%= Model.ShopUrl.CruiseBrandIndex() %>">邮轮</a></li>
<li><a href="<%= Model.ShopUrl.YatchIndex() %>">游艇</a></li>
<li><a href="<%= Model.ShopUrl.HotelList("", "") %>">酒店</a></li>
<li><a href="<%= Model.ShopUrl.GuestBookList(1) %>">留言</a></li>
<li><a href="<%= Model.ShopUrl.CarSearch() %>">租车</a></li>
<li><a href="<%= Model.ShopUrl.Navigation("", "") %>">旅游导航</a></li>
<li><a href="<%= Model.ShopUrl.Member() %>">会员中心</a></li>
</ul>
<ul>
<% foreach (System.Data.DataRow dr in Model.serviceBLL.ArticleBLL.ListTop("", "10").Rows) { %>
<li><a href="<%= Model.ShopUrl.ArticleShow(dr["shopID"], dr["UrlTypeID"], dr["ArticleID"]) %>"><%= dr["ATitle"] %></a></li>
<% } %>
</ul>
<form action="/xianlu" method="get"><input name="kw" /><input type="submit" value="搜索线路" /></form>
<p><%= Model.ShopEntity.FullName %> <%= Model.ShopEntity.DefaultPhone %> <%= Model.ShopEntity.Address %></p>
</body>
</html>
