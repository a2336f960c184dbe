<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel<DataRow>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>预订成功_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>预订成功</h1>
<% if (Model.Data != null) { %>
<p>订单号 <%= Model.Data["BsnID"] %> <%= Html.Encode(Model.Data["Product"]) %> 出发日期 <%= Html.Encode(Model.Data["StartOff"]) %> 总团款 <%= Model.Data["TotalMoney"] %></p>
<p><a href="/pay/pay?bsnID=<%= Model.Data["BsnID"] %>">去付款</a> <a href="/member/orderList">我的订单</a></p>
<% } %>
</body>
</html>
