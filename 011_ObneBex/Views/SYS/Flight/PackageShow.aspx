<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f)); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>套票</title></head>
<body>
<h1>套票 <%= ViewData["PackageID"] %></h1>
<form method="post" action="PackageShow.aspx?a=save">
<input type="hidden" name="PackageID" value="<%= ViewData["PackageID"] %>" />
<p>类型 <select name="PackageTypeID"><%= Model.FlightBLL.PackageTypeOption(v("PackageTypeID")) %></select></p>
<% foreach (var f in new[] { "PackageName", "defaultprice", "Tax", "DepartureTagID", "ArrivalTagID", "OrderID" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
