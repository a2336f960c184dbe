<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= Html.Encode(ViewData["kw"]) %>签证_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<form action="<%= Model.ShopUrl.VisaIndex() %>" method="get"><input name="kw" value="<%= Html.Encode(ViewData["kw"]) %>" /><input type="submit" value="搜索签证" /></form>
<p>共<%= ViewData["TotalRecord"] %>条</p>
<ul>
<% foreach (DataRow dr in Model.Data.Rows) { %>
<li><a href="<%= Model.ShopUrl.VisaShow(dr["VisaID"]) %>"><%= dr["VisaName"] %></a> <%= dr["Validity"] %> <%= dr["Price"] %></li>
<% } %>
</ul>
<div><%= ViewData["pagestr"] %></div>
</body>
</html>
