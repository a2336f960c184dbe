<%@ Page Language="C#" Inherits="_Default" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>支付宝付款</title></head>
<body>
<form id="form1" runat="server"><p><asp:Button ID="BtnAlipay" runat="server" Text="支付宝付款" OnClick="BtnAlipay_Click" /></p></form>
</body>
</html>
