<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel<DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>咨询_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>咨询</h1>
<ul>
<% foreach (DataRow dr in Model.Data.Rows) { %><li><%= Html.Encode(dr["Name"]) %> 电话 <%= Html.Encode(dr["Phone"]) %> QQ <%= Html.Encode(dr["QQ"]) %></li>
<% } %>
</ul>
</body>
</html>
