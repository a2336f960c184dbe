<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>发送邮件</title></head>
<body>
<h1>发送邮件</h1>
<form method="post" action="Send.aspx?a=Send">
<p>收件人 <input name="EmailAddress" /></p>
<p>标题 <input name="EmailTitle" /></p>
<p><textarea name="emailContent" rows="10" cols="80"></textarea></p>
<p><input type="submit" value="发送" /></p>
</form>
</body>
</html>
