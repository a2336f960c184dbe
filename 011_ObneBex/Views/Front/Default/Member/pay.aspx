<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>在线付款_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>在线付款</h1>
<form method="get" action="/pay/pay"><p>订单号 <input name="bsnID" value="<%= Html.Encode(ViewData["bsnID"]) %>" /> <input type="submit" value="去付款" /></p></form>
</body>
</html>
