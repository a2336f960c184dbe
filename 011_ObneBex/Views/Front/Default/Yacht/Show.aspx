<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= Model.Data.Rows[0]["YachtName"] %>_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<% DataRow dr = Model.Data.Rows[0]; %>
<h1><%= dr["YachtName"] %></h1>
<p><%= dr["SubTitle1"] %> <%= dr["Tonnage"] %> <%= dr["Decks"] %> <%= dr["Length"] %></p>
<p>下水：<%= ViewData["DownPortName"] %> 上水：<%= ViewData["UpPortName"] %></p>
<div><%= dr["description"] %></div>
<p><a href="?action=dataprice&amp;date=<%= DateTime.Now.ToString("yyyy-M") %>">价格</a> <a href="<%= Model.ShopUrl.YachtPrint(dr["YachtID"]) %>">打印</a> <a href="/yuding/10_<%= dr["YachtID"] %>">预订</a></p>
<form method="get"><input type="hidden" name="action" value="SendMain" /><input name="email" /><input type="submit" value="发送给朋友" /></form>
</body>
</html>
