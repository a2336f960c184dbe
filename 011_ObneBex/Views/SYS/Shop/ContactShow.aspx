<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f)); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>联系方式</title></head>
<body>
<h1>联系方式 <%= ViewData["ContactID"] %></h1>
<form method="post" action="ContactShow.aspx?a=save">
<input type="hidden" name="ContactID" value="<%= ViewData["ContactID"] %>" />
<% foreach (var f in new[] { "CTypeID", "Name", "Phone", "QQ", "OrderID" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
