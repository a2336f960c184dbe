<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>选择Tag</title></head>
<body>
<h1>选择Tag</h1>
<form method="get" action="Select.aspx">
<input type="hidden" name="a" value="listselect" />
<p>TopTagID <input name="TopTagID" value="<%= ViewData["TopTagID"] %>" /> <input name="keyword" value="<%= Html.Encode(ViewData["keyword"]) %>" /> <input type="submit" value="查询" /></p>
</form>
</body>
</html>
