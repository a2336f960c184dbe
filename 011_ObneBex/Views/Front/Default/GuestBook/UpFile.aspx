<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel<DataSet>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>上传图片</title></head>
<body>
<form method="post" action="/guestbook/getjson?action=upfile" enctype="multipart/form-data">
<input type="file" name="Filedata" /> <input type="submit" value="上传图片" />
</form>
</body>
</html>
