<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>房型</title></head>
<body>
<p><a href="Room.aspx?a=show&amp;roomID=0&amp;cruiseID=<%: ViewData["cruiseID"] %>">新增</a></p>
<table border="1">
<tr><th>ID</th><th>房型</th><th>人数</th><th></th></tr>
<% foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<tr><td><%: dr["RoomID"] %></td><td><%: dr["RoomName"] %></td><td><%: dr["PeopleNum"] %></td>
<td><a href="Room.aspx?a=show&amp;roomID=<%: dr["RoomID"] %>">编辑</a> <a href="Room.aspx?a=del&amp;roomID=<%: dr["RoomID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
