<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>签证_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<form action="<%= Model.ShopUrl.VisaIndex() %>" method="get"><input name="kw" value="<%= Html.Encode(ViewData["kw"]) %>" /><input type="submit" value="搜索签证" /></form>
<ul>
<li><a href="<%= Model.ShopUrl.VisaArea2("all") %>">全部</a></li>
<% foreach (DataRow dr in Model.serviceBLL.VisaBLL.AreaList().Rows) { %><li><a href="<%= Model.ShopUrl.VisaArea2(dr["PinYin"]) %>"><%= dr["AreaName"] %></a></li><% } %>
</ul>
</body>
</html>
