<%@ Page Language="C#" Inherits="ObneBex.Front.Web.TenPayWap.Error" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>支付出错</title></head>
<body>
<p>支付出错</p>
</body>
</html>
