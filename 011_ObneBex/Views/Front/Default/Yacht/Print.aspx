<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>打印</title></head>
<body>
<% foreach (DataRow dr in Model.Data.Rows) { %>
<h1><%= dr["YachtName"] %></h1>
<p><%= dr["SubTitle1"] %> <%= dr["Tonnage"] %> <%= dr["Decks"] %> <%= dr["Length"] %></p>
<p>下水：<%= ViewData["DownPortName"] %> 上水：<%= ViewData["UpPortName"] %></p>
<div><%= dr["description"] %></div>
<div><%= dr["PriceReadMe"] %></div>
<% } %>
</body>
</html>
