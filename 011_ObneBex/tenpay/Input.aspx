<%@ Page Language="C#" Inherits="Mvc57023.Web.TenPay.Input" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>财付通付款</title></head>
<body>
<form method="get" action="Index.aspx">
<p>商品 <input name="name" value="<%: name %>" /> 金额 <input name="total" value="<%= total %>" /> 银行 <input name="bank" value="<%: bank %>" /> <input type="submit" value="财付通付款" /></p>
</form>
</body>
</html>
