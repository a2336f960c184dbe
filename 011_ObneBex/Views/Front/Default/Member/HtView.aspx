<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<% DataRow dr = (DataRow)ViewData["dr"]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= Html.Encode(dr["Title"]) %>_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1><%= Html.Encode(dr["Title"]) %></h1>
<p>订单 <%= ViewData["bsnID"] %></p>
<div><%= Html.Encode(dr["Content"]) %></div>
<p><%= Convert.ToString(dr["IsAgree"]) == "1" ? "已签署 " + dr["AgreeDate"] : "未签署" %> <a href="/member/Signed?bsnID=<%= ViewData["bsnID"] %>">签署</a></p>
</body>
</html>
