<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<% string bsnID = (string)ViewData["bsnID"]; DataTable dt = Model.BusinessService.Read(bsnID); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>订单付款_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>订单 <%= Html.Encode(bsnID) %> 付款</h1>
<% if (ViewData["paytotal"] != null) { %><p>本次支付 <%= Html.Encode(ViewData["paytotal"]) %> 元，已付 <%= ViewData["paidTotal"] %> 元</p><% } %>
<% foreach (DataRow dr in dt.Rows) { decimal shouldPay = (decimal)dr["ShouldPay"]; string query = "bsnID=" + bsnID + "&amp;name=" + Url.Encode(Convert.ToString(dr["Product"])) + "&amp;total=" + shouldPay; %>
<p><%= Html.Encode(dr["Product"]) %> 总团款 <%= dr["TotalMoney"] %> 元，应付 <%= shouldPay %> 元</p>
<p><a href="/alipay/default.aspx?<%= query %>">支付宝</a>
<a href="/tenpay/Index.aspx?<%= query %>">财付通</a>
<a href="/tenpaywap/payRequest.aspx?<%= query %>">财付通手机支付</a>
<a href="/Card/Pay.aspx?bsnID=<%= bsnID %>&amp;Amount=<%= decimal.ToInt32(shouldPay) %>">储值卡</a></p>
<form method="get" action="/AliPayCyberBank/default.aspx"><input type="hidden" name="bsnID" value="<%= bsnID %>" /><input type="hidden" name="name" value="<%= Html.Encode(dr["Product"]) %>" /><input type="hidden" name="total" value="<%= shouldPay %>" />
<select name="bank"><option value="ICBCB2C">工商银行</option><option value="CMB">招商银行</option><option value="CCB">建设银行</option><option value="ABC">农业银行</option><option value="BOCB2C">中国银行</option></select> <input type="submit" value="网银支付" /></form>
<% } %>
</body>
</html>
