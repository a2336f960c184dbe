<%@ Page Language="C#" Inherits="ObneBex.Front.Web.TenPayWap.payRequest" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>财付通手机付款</title></head>
<body>
<%= a_link %>
</body>
</html>
