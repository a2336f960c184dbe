<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>添加图片</title></head>
<body>
<h1>添加图片</h1>
<form method="post" action="AddPic.aspx?a=save">
<p>PName <input name="PName" /></p>
<p>Url <input name="Url" /></p>
<p>Pdescription <input name="Pdescription" /></p>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
