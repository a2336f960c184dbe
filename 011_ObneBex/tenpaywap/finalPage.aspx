<%@ Page Language="C#" Inherits="ObneBex.Front.Web.TenPayWap.show" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>支付完成</title></head>
<body>
<p>支付完成</p>
</body>
</html>
