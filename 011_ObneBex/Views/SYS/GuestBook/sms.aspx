<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>发送短信</title></head>
<body>
<h1>发送短信</h1>
<form method="post" action="Show.aspx?a=sendsms">
<p>手机 <input name="moblie" value="<%= Html.Encode(ViewData["mb"]) %>" /></p>
<p>内容<br /><textarea name="content"></textarea></p>
<p><input type="submit" value="发送" /></p>
</form>
</body>
</html>
