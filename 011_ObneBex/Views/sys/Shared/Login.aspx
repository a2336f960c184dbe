<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>后台登录</title></head>
<body>
<h1>后台登录</h1>
<form method="post" action="/sys/Home/GoLogin.aspx" onsubmit="return go(this)">
<%= Html.AntiForgeryToken() %>
<p>用户名 <input name="name" /></p>
<p>密码 <input name="pw" type="password" /></p>
<p>验证码 <input name="checkCode" size="4" /> <img id="img" src="/sys/Home/LoginCodeImg.aspx" alt="验证码" onclick="this.src='/sys/Home/LoginCodeImg.aspx?'+Date.now()" /></p>
<p><label><input name="rb" type="checkbox" value="1" /> 记住7天</label></p>
<p><input type="submit" value="登录" /> <span id="msg"></span></p>
</form>
<script>
function go(f) {
    var x = new XMLHttpRequest();
    x.open("POST", f.action);
    x.onload = function () {
        if (x.responseText == "True") { top.location = "/sys/Home/Index.aspx"; return; }
        document.getElementById("msg").innerHTML = x.responseText;
        document.getElementById("img").click();
    };
    x.send(new FormData(f));
    return false;
}
</script>
</body>
</html>
