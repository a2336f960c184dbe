<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f)); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>电子地图</title></head>
<body>
<h1>电子地图 <%= v("tagName") %></h1>
<form method="post" action="Show.aspx?a=<%= d.Rows.Count > 0 ? "update" : "add" %>">
<% foreach (var f in new[] { "TagID", "Longitude", "WeiDegree", "Zoom" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
