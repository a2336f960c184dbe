<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>套票航班</title></head>
<body>
<h1>套票航班 <%= ViewData["PackageID"] %></h1>
<p><a href="PackageShow.aspx?a=packageflight&amp;PackageID=<%= ViewData["PackageID"] %>">添加航班</a></p>
<table>
<tr><th>第几天</th><th>排序</th><th>航班号</th><th>出发</th><th>到达</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["DayNum"] %></td><td><%= r["OrderID"] %></td><td><%= Html.Encode(r["FlightCode"]) %></td><td><%= Html.Encode(r["DepartureAirport"]) %> <%= Html.Encode(r["DepartureTime"]) %></td><td><%= Html.Encode(r["ArrivalAirport"]) %> <%= Html.Encode(r["ArrivalTime"]) %></td>
<td><a href="PackageShow.aspx?a=packagedelflight&amp;PackageID=<%= r["PackageID"] %>&amp;FlightID=<%= r["FlightID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
