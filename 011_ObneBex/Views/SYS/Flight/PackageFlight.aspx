<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f)); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>套票航班</title></head>
<body>
<h1>套票航班 <%= ViewData["PackageID"] %></h1>
<form method="post" action="PackageShow.aspx?a=savepackageflight">
<input type="hidden" name="PackageID" value="<%= ViewData["PackageID"] %>" />
<p>FlightCode <input name="FlightCode" value="<%= v("FlightCode") %>" /></p>
<p>DayNum <input name="DayNum" /></p>
<p>OrderID <input name="OrderID" value="0" /></p>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
