<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>选择Tag</title></head>
<body>
<h1>选择Tag <%= ViewData["TopTagID"] %></h1>
<table>
<tr><th>ID</th><th>名称</th><th>拼音</th><th>子类</th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["tagID"] %></td><td><%= Html.Encode(r["tagName"]) %></td><td><%= Html.Encode(r["PinYin"]) %></td><td><a href="Select.aspx?a=listselect&amp;TopTagID=<%= r["tagID"] %>"><%= r["childcount"] %></a></td></tr>
<% } %>
</table>
</body>
</html>
