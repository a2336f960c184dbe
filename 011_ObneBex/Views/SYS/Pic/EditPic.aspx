<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,System.Data.DataTable,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f)); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>图片</title></head>
<body>
<h1>图片 <%= ViewData["picID"] %></h1>
<p><img src="<%= v("Url") %>" alt="" /> <%= v("UserName") %> <%= v("UploadUserName") %> <%= v("UploadDate") %> <%= v("UpdateDate") %></p>
<form method="post" action="Show.aspx?a=savepic">
<input type="hidden" name="picID" value="<%= ViewData["picID"] %>" />
<% foreach (var f in new[] { "GPID", "OrderID", "PName", "Pdescription", "Url", "PicWidth", "PicHeight" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
