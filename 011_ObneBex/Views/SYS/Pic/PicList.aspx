<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var lineID = Html.Encode(ViewData["lineID"]); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>线路图片</title></head>
<body>
<h1>线路图片 <%= lineID %></h1>
<p><a href="SelectPic.aspx?a=selectpic&amp;lineID=<%= lineID %>">选择图片</a></p>
<table>
<tr><th>ID</th><th>名称</th><th>图片</th><th>宽*高</th><th>排序</th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["PicID"] %></td><td><%= Html.Encode(r["PName"]) %></td><td><%= Html.Encode(r["Url"]) %></td><td><%= r["PicWidth"] %>*<%= r["PicHeight"] %></td>
<td><form method="get" action="SelectPic.aspx"><input type="hidden" name="a" value="saveorder" /><input type="hidden" name="lineID" value="<%= lineID %>" /><input type="hidden" name="picID" value="<%= r["PicID"] %>" /><input name="orderID" value="<%= r["OrderID"] %>" size="4" /><input type="submit" value="排序" /></form></td></tr>
<% } %>
</table>
</body>
</html>
