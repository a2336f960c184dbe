<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员注册_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>会员注册</h1>
<form method="post" action="/member/Reg?a=checkregmobile">
<p>手机 <input name="mobile" /></p>
<p>密码 <input type="password" name="PW" /></p>
<p>验证码 <input name="CC" /> <img src="/member/Reg?a=checkcode" alt="" /></p>
<p><input type="submit" value="获取短信激活码" /> 然后：<a href="/member/Reg2">填写激活码</a></p>
</form>
</body>
</html>
