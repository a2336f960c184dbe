<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>航班</title></head>
<body>
<h1>航班</h1>
<p><a href="Show.aspx?a=show&amp;FlightID=0">添加航班</a> <a href="PackageList.aspx">套票</a></p>
<table>
<tr><th>ID</th><th>航班号</th><th>航空公司</th><th>出发</th><th>到达</th><th>机型</th><th>班期</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["FlightID"] %></td><td><%= Html.Encode(r["FlightCode"]) %></td><td><%= Html.Encode(Model.FlightBLL.ReadAirwaysName(r["AirwaysID"].ToString())) %></td><td><%= Html.Encode(r["DepartureAirport"]) %> <%= Html.Encode(r["DepartureTime"]) %></td><td><%= Html.Encode(r["ArrivalAirport"]) %> <%= Html.Encode(r["ArrivalTime"]) %></td><td><%= Html.Encode(r["AircraftType"]) %></td><td><%= Html.Encode(r["Schedule"]) %></td>
<td><a href="Show.aspx?a=show&amp;FlightID=<%= r["FlightID"] %>">编辑</a> <a href="Show.aspx?a=del&amp;FlightID=<%= r["FlightID"] %>">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
<script>var Flight = { List: function (p) { location = '?p=' + p; } };</script>
</body>
</html>
