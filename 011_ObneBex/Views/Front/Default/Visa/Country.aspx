<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataRow>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= Model.Data["CountryName"] %>签证_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<p><a href="<%= Model.ShopUrl.VisaArea2(Model.Data["VAPinYin"]) %>"><%= Model.Data["AreaName"] %></a></p>
<h1><%= Model.Data["CountryName"] %> <%= Model.Data["EName"] %></h1>
<div><%= Model.Data["Intro"] %></div>
<ul>
<% foreach (DataRow dr in Model.serviceBLL.VisaBLL.List(Model.Data["CountryID"].ToString(), "").Rows) { %>
<li><a href="<%= Model.ShopUrl.VisaShow(dr["VisaID"]) %>"><%= dr["VisaName"] %></a> <%= dr["TypeName"] %> <%= dr["Price"] %></li>
<% } %>
</ul>
</body>
</html>
