<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>储值卡付款_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>储值卡付款</h1>
<form method="post" action="/Card/ShowPart.aspx?a=zhifu">
<p>订单号 <input name="bsnID" value="<%= ViewData["bsnID"] %>" /> 金额 <input name="Amount" value="<%= ViewData["amount"] %>" /></p>
<p>卡号 <input name="CardID" /> 密码 <input type="password" name="CardPW" /></p>
<p>验证码 <input name="CC" /> <img src="/Card/Index.aspx?a=checkcode" alt="" /></p>
<p><input type="submit" value="付款" /></p>
</form>
</body>
</html>
