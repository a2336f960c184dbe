<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<% DataRow dr = ((DataTable)ViewData["OrderDT"]).Rows[0]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>付款完成_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>订单 <%= dr["BsnID"] %> 已付清</h1>
<p><%= Html.Encode(dr["Product"]) %> 总团款 <%= dr["TotalMoney"] %> 元，已付 <%= ViewData["paidTotal"] %> 元</p>
<p><a href="/member/orderList">我的订单</a></p>
</body>
</html>
