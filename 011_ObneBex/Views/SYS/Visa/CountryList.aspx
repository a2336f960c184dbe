<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>签证国家</title></head>
<body>
<h1>签证国家</h1>
<p><a href="CountryShow.aspx?a=show&amp;CountryID=0">添加国家</a></p>
<table>
<tr><th>ID</th><th>国家</th><th>拼音</th><th>英文</th><th>地区</th><th>排序</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["CountryID"] %></td><td><%= Html.Encode(r["CountryName"]) %></td><td><%= Html.Encode(r["PinYin"]) %></td><td><%= Html.Encode(r["EName"]) %></td><td><%= Html.Encode(r["AreaName"]) %></td>
<td><form method="post" action="CountryShow.aspx?a=updatecountryorderid"><input type="hidden" name="CountryID" value="<%= r["CountryID"] %>" /><input name="OrderID" value="<%= r["OrderID"] %>" size="4" /><input type="submit" value="排序" /></form></td>
<td><a href="CountryShow.aspx?a=show&amp;CountryID=<%= r["CountryID"] %>">编辑</a> <a href="List.aspx?CountryID=<%= r["CountryID"] %>">签证</a> <a href="CountryShow.aspx?a=del&amp;CountryID=<%= r["CountryID"] %>">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
<script>var Visa = { CountryList: function (a, k, p) { location = '?p=' + p + '&AreaID=' + a + '&keyWord=' + encodeURIComponent(k); } };</script>
</body>
</html>
