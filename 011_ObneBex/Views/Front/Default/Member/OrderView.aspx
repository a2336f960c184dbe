<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<% string bsnID = (string)ViewData["bsnID"]; DataTable dt = (DataTable)ViewData["orderDt"]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>订单 <%= bsnID %>_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>订单 <%= bsnID %></h1>
<% foreach (DataRow dr in dt.Rows) { %>
<p>产品：<%= Html.Encode(dr["Product"]) %><br />联系人：<%= Html.Encode(dr["CName"]) %> <%= Html.Encode(dr["CPhone"]) %><br />出发日期：<%= Html.Encode(dr["StartOff"]) %> 人数：<%= Html.Encode(dr["PeopleNum"]) %><br />
总团款：<%= dr["TotalMoney"] %> 应付：<%= dr["ShouldPay"] %><br />备注：<%= Html.Encode(dr["ClientRemark"]) %></p>
<p><a href="/Inc/VisitorsList.aspx?a=edit&amp;bsnid=<%= bsnID %>&amp;totalPeople=<%= Obrobex.DBUtility.ReadTableField.GetInt(dr["PeopleNum"], 2) %>">游客名单</a> <a href="/member/HtView?bsnID=<%= bsnID %>">合同</a> <a href="/member/Signed?bsnID=<%= bsnID %>">签合同</a> <a href="/pay/pay?bsnID=<%= bsnID %>">付款</a></p>
<% } %>
<p><a href="/member/orderList">我的订单</a></p>
</body>
</html>
