<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f)); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>游船图片</title></head>
<body>
<h1>游船图片 <%= ViewData["picID"] %></h1>
<form method="post" action="Pic.aspx?a=save&amp;picID=<%= ViewData["picID"] %>">
<input type="hidden" name="PicID" value="<%= ViewData["picID"] %>" />
<input type="hidden" name="YachtID" value="<%= ViewData["yachtID"] %>" />
<% foreach (var f in new[] { "PicName", "Url", "OrderID" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
