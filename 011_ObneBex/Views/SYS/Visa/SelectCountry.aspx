<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>选择国家</title></head>
<body>
<h1>选择国家</h1>
<ul>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<li><a href="List.aspx?CountryID=<%= r["CountryID"] %>"><%= r["CountryID"] %> <%= Html.Encode(r["CountryName"]) %></a> <%= Html.Encode(r["AreaName"]) %></li>
<% } %>
</ul>
</body>
</html>
