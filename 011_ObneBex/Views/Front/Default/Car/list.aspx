<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel<DataTable>>" %>
<% bool choose = (string)ViewData["action"] == "choosecar"; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>租车 - <%= Model.ShopEntity.ShopName %></title></head>
<body>
<h1>租车</h1>
<form id="search" method="post" action="/Car/SearchCar?a=searchcar">
<p>国家 <select name="country" onchange="fill()"><%= ViewData["country"] %></select>
 套餐 <select name="contractName"></select> <input type="hidden" name="typeName" value="<%: ViewData["typeName"] %>" />
 <a id="explain" href="/Car/SearchCar?a=package_explain">套餐说明</a></p>
<p>取车 <select name="pickup_area" onchange="fill()"><%= ViewData["pickup_area"] %></select> <select name="pickup_address"></select>
 <input name="pickupdate" value="<%: ViewData["pickupdate"] %>" /> <select name="pickuptime"><%= ViewData["pickuptime"] %></select></p>
<p>还车 <select name="dropoff_area" onchange="fill()"><%= ViewData["dropoff_area"] %></select> <select name="dropoff_address"></select>
 <input name="dropoffdate" value="<%: ViewData["dropoffdate"] %>" /> <select name="dropofftime"><%= ViewData["dropofftime"] %></select></p>
<p>驾驶员年龄 <select name="driverAge"><%= ViewData["driverAge"] %></select> <input type="submit" value="查询" /></p>
</form>
<% if ((string)ViewData["summary"] == "true") { %>
<p><%: ViewData["select_pickup_address"] %> <%: ViewData["select_pickupdate"] %> — <%: ViewData["select_dropoff_address"] %> <%: ViewData["select_dropoffdate"] %></p>
<% } %>
<% if (!choose) { %><div><%= ViewData["desc"] %></div><ul id="cars"><%= ViewData["SearchCarData"] %></ul><% } %>
<% if (choose) { %>
<h2><%: ViewData["countryName"] %> <%: ViewData["name"] %> <%: ViewData["desc"] %> <%: ViewData["currency"] %> <%: ViewData["price"] %></h2>
<form method="post" action="/Car/SearchCar?a=ordercar">
<% foreach (string k in new[] { "batchid", "id", "pickup_address", "dropoff_address", "countryName", "select_pickupdate", "select_dropoffdate", "pickup_area_val", "dropoff_area_val", "select_pickup_address", "select_dropoff_address", "name", "desc", "price" }) { %>
<input type="hidden" name="<%= k %>" value="<%: ViewData[k] %>" /><% } %>
<%= ViewData["ChooseCarData"] %>
<p>姓 <input name="sname" /> 名 <input name="lname" /> 邮箱 <input name="email" /> 手机 <input name="CPhone" /></p>
<p>驾驶员年龄 <input name="age" /> 备注 <input name="ClientRemark" /> <input type="submit" value="预订" /></p>
</form>
<% } %>
<script>
var f = document.getElementById('search');
function load(sel, url) { var x = new XMLHttpRequest(); x.open('GET', url, true); x.onload = function () { f[sel].innerHTML = x.responseText; }; x.send(); }
function fill() {
    var c = encodeURIComponent(f.country.value);
    load('contractName', '/Car/SearchCar?a=package&country=' + c + '&contractName=' + encodeURIComponent('<%: ViewData["contractName"] %>'));
    load('pickup_address', '/Car/SearchCar?a=address&country=' + c + '&area=' + f.pickup_area.value + '&code=<%: ViewData["pickup_address"] %>');
    load('dropoff_address', '/Car/SearchCar?a=address&country=' + c + '&area=' + f.dropoff_area.value + '&code=<%: ViewData["dropoff_address"] %>');
    document.getElementById('explain').href = '/Car/SearchCar?a=package_explain&country=' + c;
}
fill();
// 选车：带上查询条件提交到车辆链接
var cars = document.getElementById('cars');
if (cars) cars.onclick = function (e) { var a = e.target.closest('a'); if (a) { f.action = a.getAttribute('href'); f.submit(); return false; } };
</script>
</body>
</html>
