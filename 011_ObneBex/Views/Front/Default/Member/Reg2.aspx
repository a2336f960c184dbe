<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员注册_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>填写短信激活码</h1>
<form method="get" action="/member/Reg2">
<input type="hidden" name="a" value="CheckValidate" />
<p>激活码 <input name="Validate" /> <input type="submit" value="完成注册" /></p>
</form>
<p><a href="/member/login">登录</a></p>
</body>
</html>
