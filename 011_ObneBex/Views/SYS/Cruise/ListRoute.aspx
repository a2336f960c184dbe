<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>行程</title></head>
<body>
<form method="post" action="Route.aspx?a=save">
<input type="hidden" name="lineID" value="<%: ViewData["lineID"] %>" />
<table border="1">
<tr><th>天</th><th>目的地</th><th>抵达</th><th>启航</th><th>TagID</th><th>说明</th></tr>
<% foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<tr><td><input name="Days" value="<%: dr["Days"] %>" /></td><td><input name="RouteName" value="<%: dr["RouteName"] %>" /></td><td><input name="Arrive" value="<%: dr["Arrive"] %>" /></td><td><input name="Sail" value="<%: dr["Sail"] %>" /></td><td><input name="tagID" value="<%: dr["TagID"] %>" /></td><td><input name="Description" value="<%: dr["Description"] %>" /></td></tr>
<% } %>
<tr><td><input name="Days" /></td><td><input name="RouteName" /></td><td><input name="Arrive" /></td><td><input name="Sail" /></td><td><input name="tagID" /></td><td><input name="Description" /></td></tr>
</table>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
