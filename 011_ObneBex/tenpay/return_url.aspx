<%@ Page Language="C#" Inherits="Mvc57023.Web.TenPay.return_url" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>财付通付款</title></head>
<body>
<p><%= ShowMsg %></p>
</body>
</html>
