<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f)); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>房型</title></head>
<body>
<h1>房型 <%= ViewData["RoomID"] %></h1>
<form method="post" action="Room.aspx?a=saveroom&amp;RoomID=<%= ViewData["RoomID"] %>">
<input type="hidden" name="RoomID" value="<%= ViewData["RoomID"] %>" />
<input type="hidden" name="HotelID" value="<%= ViewData["hotelID"] %>" />
<% foreach (var f in new[] { "RoomName", "BedType", "Broadband", "Breakfast", "Price", "ListingPrice", "PriceInto", "Cost", "OrderID" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
