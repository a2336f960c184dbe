<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<% string bsnID = (string)ViewData["bsnID"]; DataTable dt = Model.BusinessService.Read(bsnID); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>订单付款_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>订单 <%= Html.Encode(bsnID) %> 付款</h1>
<% if (ViewData["paytotal"] != null) { %><p>本次支付 <%= Html.Encode(ViewData["paytotal"]) %> 元，已付 <%= ViewData["paidTotal"] %> 元</p><% } %>
<% foreach (DataRow dr in dt.Rows) { decimal shouldPay = (decimal)dr["ShouldPay"]; %>
<p><%= Html.Encode(dr["Product"]) %> 总团款 <%= dr["TotalMoney"] %> 元，应付 <%= shouldPay %> 元</p>
<p><a href="/alipay/default.aspx?bsnID=<%= bsnID %>&amp;name=<%= Url.Encode(Convert.ToString(dr["Product"])) %>&amp;total=<%= shouldPay %>">支付宝</a>
<a href="/Card/Pay.aspx?bsnID=<%= bsnID %>&amp;Amount=<%= decimal.ToInt32(shouldPay) %>">储值卡</a></p>
<% } %>
</body>
</html>
