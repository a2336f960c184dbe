<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f)); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>航班</title></head>
<body>
<h1>航班 <%= ViewData["flightID"] %></h1>
<form method="post" action="Show.aspx?a=save">
<input type="hidden" name="FlightID" value="<%= ViewData["flightID"] %>" />
<p>航空公司 <select name="AirwaysID"><%= Model.FlightBLL.GetAirwaysOption(v("AirwaysID")) %></select></p>
<% foreach (var f in new[] { "FlightCode", "DepartureTagID", "ArrivalTagID", "DepartureAirport", "ArrivalAirport", "DepartureTime", "ArrivalTime", "AircraftType", "Schedule" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
