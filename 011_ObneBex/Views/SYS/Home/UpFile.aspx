<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>上传文件</title></head>
<body>
<form method="post" action="UpFile.aspx" enctype="multipart/form-data">
<p>文件 <input type="file" name="Filedata" /></p>
<p>目录 <input name="folder" value="<%: Request.QueryString["folder"] %>" /> 文件名 <input name="filename" value="<%: Request.QueryString["filename"] %>" /></p>
<p><input type="submit" value="上传" /></p>
</form>
</body>
</html>
