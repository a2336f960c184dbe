<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel<DataSet>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>储值卡_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<p><%= ViewData["err"] %></p>
<% if (Model.Data != null) { DataRow card = Model.Data.Tables["Card"].Rows[0]; %>
<h1>储值卡 <%= card["CardID"] %> 余额 <%= card["Balance"] %> 元</h1>
<table>
<tr><th>订单号</th><th>金额</th><th>余额</th><th>时间</th><th>摘要</th></tr>
<% foreach (DataRow dr in Model.Data.Tables["CardRecord"].Rows) { %><tr><td><%= dr["BsnID"] %></td><td><%= dr["Amount"] %></td><td><%= dr["Balance"] %></td><td><%= dr["AddDate"] %></td><td><%= Html.Encode(dr["Remark"]) %></td></tr>
<% } %>
</table>
<% } %>
<p><a href="/Card/Index.aspx">返回</a></p>
</body>
</html>
