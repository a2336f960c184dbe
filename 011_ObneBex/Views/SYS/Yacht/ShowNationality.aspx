<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f)); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>游船国籍</title></head>
<body>
<h1>游船国籍 <%= ViewData["yRID"] %></h1>
<form method="post" action="Nationality.aspx?a=save&amp;yNID=<%= ViewData["yRID"] %>">
<input type="hidden" name="yNID" value="<%= ViewData["yRID"] %>" />
<input type="hidden" name="YachtID" value="<%= ViewData["yachtID"] %>" />
<% foreach (var f in new[] { "YPNName", "ReadMe", "OrderID" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<p>IsBase <input type="checkbox" name="IsBase" value="1"<%= Obrobex.DBUtility.ReadTableField.GetBooleanT1Row(d, "IsBase") ? " checked=\"checked\"" : "" %> /></p>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
