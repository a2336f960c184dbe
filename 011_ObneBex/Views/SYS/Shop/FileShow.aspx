<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% string filePath = Request.QueryString["filePath"]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>文件</title></head>
<body>
<h1><%= Html.Encode(filePath) %></h1>
<form method="post" action="FileShow.aspx?a=save">
<input type="hidden" name="filePath" value="<%= Html.Encode(filePath) %>" />
<p><textarea name="Content" rows="30" cols="120"><%= Html.Encode(System.IO.File.Exists(filePath) ? System.IO.File.ReadAllText(filePath) : "") %></textarea></p>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
