<%@ Page Language="C#" Inherits="ObneBex.Front.Web.TenPayWap.Input" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>财付通手机付款</title></head>
<body>
<form method="get" action="payRequest.aspx">
<p>商品 <input name="name" value="<%: name %>" /> 金额 <input name="total" value="<%= total %>" /> 银行 <input name="bank" value="<%: bank %>" /> <input type="submit" value="财付通手机付款" /></p>
</form>
</body>
</html>
