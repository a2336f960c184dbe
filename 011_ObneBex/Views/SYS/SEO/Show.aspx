<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f));
   var tags = ""; foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(Model.SEOBLL.GetTagJson((string)ViewData["seoID"]), "\"tagid\":(\\d+)")) tags += (tags == "" ? "" : ",") + m.Groups[1].Value; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>SEO</title></head>
<body>
<h1>SEO <%= ViewData["seoID"] %></h1>
<form method="post" action="Show.aspx?a=save">
<input type="hidden" name="SEOID" value="<%= ViewData["seoID"] %>" />
<p>类型 <select name="TypeID"><%= Obrobex.Function.WebUI.GetOption(v("TypeID"), "TypeID", "TypeName", Model.SEOBLL.TypeList()) %></select></p>
<p>subTagID <input name="subTagID" value="<%= tags %>" /></p>
<% foreach (var f in new[] { "H1", "Title", "KeyWord" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<p>Description<br /><textarea name="Description"><%= v("Description") %></textarea></p>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
