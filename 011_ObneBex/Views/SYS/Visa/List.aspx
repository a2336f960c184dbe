<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>签证</title></head>
<body>
<h1>签证 <%= Html.Encode(ViewData["CountryName"]) %></h1>
<p><a href="Show.aspx?a=show&amp;VisaID=0">添加签证</a> <a href="CountryList.aspx">国家</a> <a href="SelectCountry.aspx">选择国家</a></p>
<table>
<tr><th>ID</th><th>签证</th><th>国家</th><th>类别</th><th>价格</th><th>状态</th><th>排序</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["VisaID"] %></td><td><%= Html.Encode(r["VisaName"]) %></td><td><%= Html.Encode(r["CountryName"]) %></td><td><%= Html.Encode(r["TypeName"]) %></td><td><%= r["Price"] %></td><td><%= Html.Encode(r["StateName"]) %></td>
<td><form method="post" action="Show.aspx?a=updateorderid"><input type="hidden" name="VisaID" value="<%= r["VisaID"] %>" /><input name="OrderID" value="<%= r["OrderID"] %>" size="4" /><input type="submit" value="排序" /></form></td>
<td><a href="Show.aspx?a=show&amp;VisaID=<%= r["VisaID"] %>">编辑</a> <a href="Copy.aspx?VisaID=<%= r["VisaID"] %>">复制</a> <a href="Show.aspx?a=del&amp;VisaID=<%= r["VisaID"] %>">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
<script>var Visa = { List: function (p, c, k) { location = '?p=' + p + '&CountryID=' + c + '&keyWord=' + encodeURIComponent(k); } };</script>
</body>
</html>
