<%@ Page Language="C#" Inherits="show" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>支付结果</title></head>
<body>
<p><%: msg %></p>
<p>订单号 <%: orderId %> 金额 <%: orderAmount %> 交易号 <%: dealId %> 时间 <%: orderTime %></p>
</body>
</html>
