<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel<DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>预订 <%= Html.Encode(ViewData["Product"]) %>_<%= Model.ShopEntity.TitleName %></title><script type="text/javascript" src="/js/order.js"></script></head>
<body>
<h1>预订 <%= Html.Encode(ViewData["Product"]) %></h1>
<p>产品编号 <%= ViewData["ProductNum"] %> <a href="<%= ViewData["Referrer"] %>">返回产品</a></p>
<form method="post" action="/yuding/<%= ViewData["BSortID"] %>_<%= ViewData["ID"] %>?a=save" onsubmit="return submitOrder(this)">
<p>出发日期 <input name="StartOff" value="<%= ViewData["StartOff"] %>" /> 成人 <input name="PeopleNum" value="2" /> 儿童 <input name="ChildNum" value="0" /></p>
<p>联系人 <input name="CName" /> 手机 <input name="CPhone" /></p>
<p>金额 <input name="Amount" value="" /> 备注 <input name="Remarks" /></p>
<p><input type="submit" value="提交订单" /></p>
</form>
</body>
</html>
