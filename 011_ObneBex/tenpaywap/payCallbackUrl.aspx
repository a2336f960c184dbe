<%@ Page Language="C#" Inherits="ObneBex.Front.Web.TenPayWap.payCallbackUrl" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>财付通手机付款</title></head>
<body>
<form id="form1" runat="server"></form>
</body>
</html>
