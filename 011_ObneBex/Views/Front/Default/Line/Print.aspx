<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel<DataSet>>" %>
<% DataRow l = Model.Data.Tables["L_Line"].Rows[0]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= l["LTitle"] %></title></head>
<body>
<!--printbegine-->
<h1><%= l["LTitle"] %></h1>
<p><%= l["Days"] %>天 <%= l["DefaultPrice"] %>元起 <%= Model.ShopEntity.ShopName %> <%= Model.ShopEntity.DefaultPhone %> <%= Request.QueryString["template"] %></p>
<ol><% foreach (DataRow j in Model.Data.Tables["L_Journey"].Rows) { %><li><%= j["Summary"] %> <%= j["Content"] %> 住：<%= j["Hotel"] %> 餐：<%= j["Dinner"] %></li><% } %></ol>
<p><% foreach (DataRow p in Model.Data.Tables["L_DatePrice"].Rows) { %><%= Convert.ToDateTime(p["GoOffDate"]).ToString("yyyy-M-d") %> <%= p["DName"] %> <%= p["price"] %>元；<% } %></p>
<p>费用包含：<%= l["Include"] %></p><p>费用不含：<%= l["NoInclude"] %></p><p>注意事项：<%= l["Note"] %></p>
<!--printend-->
</body>
</html>
