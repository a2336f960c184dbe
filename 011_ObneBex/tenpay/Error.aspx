<%@ Page Language="C#" Inherits="Mvc57023.Web.TenPay.Error" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>支付出错</title></head>
<body>
<p>支付出错：<%: Request.QueryString["msg"] %></p>
</body>
</html>
