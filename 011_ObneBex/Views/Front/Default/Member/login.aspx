<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员登录_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>会员登录</h1>
<form method="post" action="/member/login">
<p>手机 <input name="loginName" /></p>
<p>密码 <input type="password" name="loginPW" /></p>
<p>验证码 <input name="CC" /> <img src="/member/Reg?a=checkcode" alt="" /></p>
<p><label><input type="checkbox" name="loginState" value="1" /> 记住我</label></p>
<p><input type="submit" value="登录" /> 登录后：<a href="<%= Html.Encode(ViewData["url"]) %>"><%= Html.Encode(ViewData["url"]) %></a></p>
</form>
<p><a href="/member/Reg">注册</a> <a href="/member/GetPw">找回密码</a> <a href="/member/login?a=loginOut">退出</a></p>
</body>
</html>
