<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%: ViewData["groupName"] %></title></head>
<body>
<h1><%: ViewData["groupName"] %></h1>
<ul>
<% foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<li><a href="EditAd.aspx?placeID=<%: dr["PlaceID"] %>&amp;tagID=0"><%: dr["PlaceName"] %></a></li>
<% } %>
</ul>
</body>
</html>
