<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f)); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>游船系列</title></head>
<body>
<h1>游船系列 <%= ViewData["catenaID"] %></h1>
<form method="post" action="Catena.aspx?a=save">
<input type="hidden" name="catenaID" value="<%= ViewData["catenaID"] %>" />
<% foreach (var f in new[] { "CatenaName", "DirName", "EName", "title", "keywords", "PicUrl", "OrderID" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<% foreach (var f in new[] { "description", "Content" }) { %>
<p><%= f %><br /><textarea name="<%= f %>"><%= v(f) %></textarea></p>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
