<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel<DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我的订单_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>我的订单</h1>
<table>
<tr><th>订单号</th><th>产品</th><th>出发日期</th><th>人数</th><th>总团款</th><th>应付</th><th>下单时间</th><th></th></tr>
<% foreach (DataRow dr in Model.Data.Rows) { %>
<tr><td><a href="/member/OrderView?bsnID=<%= dr["BsnID"] %>"><%= dr["BsnID"] %></a></td><td><%= Html.Encode(dr["Product"]) %></td><td><%= Html.Encode(dr["StartOff"]) %></td><td><%= Html.Encode(dr["PeopleNum"]) %></td>
<td><%= dr["TotalMoney"] %></td><td><%= dr["ShouldPay"] %></td><td><%= dr["AddDate"] %></td>
<td><a href="/member/Signed?bsnID=<%= dr["BsnID"] %>">签合同</a> <a href="/pay/pay?bsnID=<%= dr["BsnID"] %>">付款</a> <a href="/member/orderList?a=cancel&amp;bsnID=<%= dr["BsnID"] %>">取消</a></td></tr>
<% } %>
</table>
<p><a href="/member/Index">会员中心</a></p>
</body>
</html>
