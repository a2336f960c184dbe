<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>图片</title></head>
<body>
<p><a href="Pic.aspx?a=show&amp;picID=0&amp;cruiseID=<%: ViewData["cruiseID"] %>">新增</a></p>
<table border="1">
<tr><th>ID</th><th>名称</th><th>地址</th><th></th></tr>
<% foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<tr><td><%: dr["PicID"] %></td><td><%: dr["PicName"] %></td><td><%: dr["Url"] %></td>
<td><a href="Pic.aspx?a=show&amp;picID=<%: dr["PicID"] %>">编辑</a> <a href="Pic.aspx?a=del&amp;picID=<%: dr["PicID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
