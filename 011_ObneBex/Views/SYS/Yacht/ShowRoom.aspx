<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f)); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>游船房型</title></head>
<body>
<h1>游船房型 <%= ViewData["yRID"] %></h1>
<form method="post" action="Room.aspx?a=save&amp;yRID=<%= ViewData["yRID"] %>">
<input type="hidden" name="yRID" value="<%= ViewData["yRID"] %>" />
<input type="hidden" name="YachtID" value="<%= ViewData["yachtID"] %>" />
<% foreach (var f in new[] { "YRName", "Quantity", "PFlat", "PEffect", "CabinSize", "RStructure", "RBed", "RFacility", "SellUnit", "OrderID" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<p>IsBase <input type="checkbox" name="IsBase" value="1"<%= Obrobex.DBUtility.ReadTableField.GetBooleanT1Row(d, "IsBase") ? " checked=\"checked\"" : "" %> /></p>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
