<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>设置卡密码_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>设置储值卡密码</h1>
<form method="post" action="/Card/ShowPart.aspx?a=setpassword">
<p>卡号 <input name="CardID" /> 原密码 <input type="password" name="CardPW" /> 新密码 <input type="password" name="NewCardPW" /></p>
<p>验证码 <input name="CC" /> <img src="/Card/Index.aspx?a=checkcode" alt="" /></p>
<p><input type="submit" value="设置" /></p>
</form>
</body>
</html>
