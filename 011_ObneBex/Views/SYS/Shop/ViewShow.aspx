<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f)); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>模板</title></head>
<body>
<h1>模板 <%= ViewData["ViewID"] %></h1>
<form method="post" action="ViewShow.aspx?a=save">
<input type="hidden" name="ViewID" value="<%= ViewData["ViewID"] %>" />
<% foreach (var f in new[] { "ViewName", "ViewDir", "ViewTypeID", "AdViewID" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<p>Remark<br /><textarea name="Remark"><%= v("Remark") %></textarea></p>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
