<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>找回密码_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>找回密码（短信）</h1>
<form method="get" action="/member/GetPw"><input type="hidden" name="a" value="GetPw" />
<p>手机 <input name="mobile" /> <input type="submit" value="发送密码" /></p>
</form>
</body>
</html>
