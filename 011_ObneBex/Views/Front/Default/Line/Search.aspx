<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel<DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= ViewData["kw"] %> 线路搜索 - <%= Model.ShopEntity.TitleName %></title></head>
<body>
<form action="/xianlu" method="get"><input name="kw" value="<%= Html.Encode(ViewData["kw"]) %>" /><input type="submit" value="搜索线路" /></form>
<p>找到 <%= ViewData["TotalRecord"] %> 条线路</p>
<ul>
<% if (Model.Data != null) foreach (DataRow dr in Model.Data.Rows) { %>
<li><a href="<%= Model.ShopUrl.LineShow(dr["UrlTypeID"], dr["LineID"]) %>"><%= dr["LTitle"] %></a> <%= dr["Days"] %>天 <%= dr["DefaultPrice"] %>元</li>
<% } %>
</ul>
<%= ViewData["pagestr"] %>
</body>
</html>
