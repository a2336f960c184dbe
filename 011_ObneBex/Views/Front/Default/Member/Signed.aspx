<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>签署合同_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>签署合同 订单 <%= ViewData["bsnID"] %></h1>
<p><a href="/member/HtView?bsnID=<%= ViewData["bsnID"] %>">阅读合同</a></p>
<form method="get" action="/member/Signed">
<input type="hidden" name="a" value="AgreeContract" /><input type="hidden" name="bsnID" value="<%= ViewData["bsnID"] %>" />
<p><input type="submit" value="同意并签署" /></p>
</form>
</body>
</html>
