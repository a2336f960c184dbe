<%@ Page Language="C#" Inherits="ObneBex.Front.Web.Inc.GuestBook" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我要留言</title></head>
<body>
<h1>我要留言</h1>
<form method="post" action="/liuyan/0">
<p>姓名 <input name="Name" /> 手机 <input name="Moble" /> 邮箱 <input name="Mail" /><input type="hidden" name="TagID" value="0" /></p>
<p><textarea id="Content" name="Content" rows="6" cols="60"></textarea></p>
<p><input type="submit" value="提交留言" /></p>
</form>
<iframe src="/guestbook/getjson?action=upfile" width="500" height="60" frameborder="0"></iframe>
<script type="text/javascript">
// 上传页（guestbook/getjson?action=upfile）传回图片地址，插入留言内容
var upfile = {
    CallBack: function (url, name) { document.getElementById("Content").value += '<img src="' + url + '" alt="' + name + '" />'; },
    Normal: function () { }
};
</script>
</body>
</html>
