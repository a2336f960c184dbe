<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= ViewData["title"] %></title></head>
<body>
<h1><%= ViewData["CName"] %> <%= ViewData["keyWord"] %></h1>
<form action="<%= Model.ShopUrl.ArticleList(ViewData["classPinYin"]) %>" method="get"><input name="kw" value="<%= Html.Encode(ViewData["kw"]) %>" /><input type="submit" value="搜索" /></form>
<ul>
<% foreach (DataRow dr in Model.Data.Rows) { %>
<li><a href="<%= Model.ShopUrl.ArticleShow(dr["shopID"], dr["UrlTypeID"], dr["ArticleID"]) %>"><%= dr["ATitle"] %></a> <%= dr["UpdateTime"] %></li>
<% } %>
</ul>
<div><%= ViewData["pagestr"] %></div>
</body>
</html>
