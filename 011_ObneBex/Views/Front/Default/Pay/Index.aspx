<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>在线支付_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>在线支付</h1>
<form method="get" action="/Pay/Pay"><p>订单号 <input name="bsnID" /> <input type="submit" value="去付款" /></p></form>
</body>
</html>
