<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>文章栏目</title></head>
<body>
<p><a href="ClassShow.aspx?a=show&amp;classID=0">添加栏目</a></p>
<table border="1">
<tr><th>ID</th><th>名称</th><th>拼音</th><th>上级</th><th>排序</th><th></th></tr>
<% foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<tr><td><%: dr["ClassID"] %></td><td><a href="ClassList.aspx?TopClassID=<%: dr["ClassID"] %>"><%: dr["CName"] %></a></td><td><%: dr["PinYin"] %></td><td><%: dr["TopClassID"] %></td><td><%: dr["OrderID"] %></td>
<td><a href="List.aspx?classID=<%: dr["ClassID"] %>">文章</a> <a href="ClassShow.aspx?a=show&amp;classID=<%: dr["ClassID"] %>">编辑</a> <a href="ClassShow.aspx?a=del&amp;classID=<%: dr["ClassID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
