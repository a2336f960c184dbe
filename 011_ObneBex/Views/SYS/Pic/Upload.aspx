<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>上传图片</title></head>
<body>
<h1>上传图片</h1>
<form method="post" action="Upload.aspx?a=up" enctype="multipart/form-data">
<p><input type="file" name="file" multiple="multiple" /> <input type="submit" value="上传" /></p>
</form>
</body>
</html>
