<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>提问</title></head>
<body>
<h1>提问</h1>
<form method="post" action="/liuyan/0">
<p>姓名 <input name="Name" /></p>
<p>电话 <input name="Moble" /></p>
<p>邮箱 <input name="Mail" /></p>
<p>TagID <input name="TagID" value="0" /></p>
<p>内容<br /><textarea name="Content"></textarea></p>
<p><input type="submit" value="提交" /></p>
</form>
</body>
</html>
