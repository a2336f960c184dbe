<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var id = (string)ViewData["yachtID"]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>游船价格</title></head>
<body>
<h1>游船价格 游船<%= id %></h1>
<form method="get" action="Show.aspx"><input type="hidden" name="a" value="listprice" /><input type="hidden" name="yachtID" value="<%= id %>" /><input name="month" value="<%= ViewData["month"] %>" /> <input type="submit" value="月份" /></form>
<ul><%= Model.YachtBLL.GetPriceMonth(id, (string)ViewData["month"]) %></ul>
<p>房型 <% foreach (DataRow r in Model.YachtBLL.ListRoom(id).Rows) { %><%= r["YRID"] %>:<%= Html.Encode(r["YRName"]) %> <% } %>
 国籍 <% foreach (DataRow r in Model.YachtBLL.ListNationality(id).Rows) { %><%= r["YNID"] %>:<%= Html.Encode(r["YPNName"]) %> <% } %></p>
<form method="post" action="Show.aspx?a=saveprice&amp;yachtID=<%= id %>">
<input type="hidden" name="yachtID" value="<%= id %>" />
<p>IsDown <input name="IsDown" value="0" /> date <input name="date" /> price(YRID,YNID,价格,推荐|...) <input name="price" /> <input type="submit" value="保存价格" /></p>
</form>
<form method="post" action="Show.aspx?a=delprice&amp;yachtID=<%= id %>">
<input type="hidden" name="yachtID" value="<%= id %>" />
<p>date <input name="date" /> <input type="submit" value="删除价格" /></p>
</form>
</body>
</html>
