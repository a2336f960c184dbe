<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Tag</title></head>
<body>
<h1>Tag <%= ViewData["TopTagID"] %></h1>
<p><a href="Show.aspx?a=show&amp;TagID=0&amp;TopTagID=<%= ViewData["TopTagID"] %>">添加Tag</a></p>
<table>
<tr><th>ID</th><th>名称</th><th>拼音</th><th>英文</th><th>索引</th><th>类型</th><th>子类</th><th>排序</th><th>权重</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["TagID"] %></td><td><%= Html.Encode(r["TagName"]) %></td><td><%= Html.Encode(r["PinYin"]) %></td><td><%= Html.Encode(r["EName"]) %></td><td><%= Html.Encode(r["ABCIndex"]) %></td><td><%= r["TFID"] %></td><td><a href="List.aspx?TopTagID=<%= r["TagID"] %>"><%= r["childcount"] %></a></td>
<td><form method="post" action="Show.aspx?a=updateorderid"><input type="hidden" name="TagID" value="<%= r["TagID"] %>" /><input name="OrderID" value="<%= r["OrderID"] %>" size="4" /><input type="submit" value="排序" /></form></td>
<td><form method="post" action="Show.aspx?a=updatedepth"><input type="hidden" name="TagID" value="<%= r["TagID"] %>" /><input name="Depth" value="<%= r["Depth"] %>" size="4" /><input type="submit" value="权重" /></form></td>
<td><a href="Show.aspx?a=show&amp;TagID=<%= r["TagID"] %>">编辑</a> <a href="Show.aspx?a=del&amp;TagID=<%= r["TagID"] %>">删除</a></td></tr>
<% } %>
</table>
<%= ViewData["showpage"] %>
<script>var tag = { List: function (t, p, a, c, f, k, o) { location = '?TopTagID=' + t + '&p=' + p + '&a=' + a + '&contentid=' + c + '&tfID=' + f + '&keyWord=' + encodeURIComponent(k) + '&Order=' + o; } };</script>
</body>
</html>
