<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>储值卡查询_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>储值卡查询</h1>
<form method="post" action="/Card/ShowPart.aspx">
<p>卡号 <input name="CardID" /> 密码 <input type="password" name="CardPW" /></p>
<p>验证码 <input name="CC" /> <img src="/Card/Index.aspx?a=checkcode" alt="" /></p>
<p><input type="submit" value="查询" /> <a href="/Card/SetPassword.aspx">设置卡密码</a></p>
</form>
</body>
</html>
