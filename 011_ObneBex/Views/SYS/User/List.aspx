<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataRow[], object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户</title></head>
<body>
<p><a href="List.aspx?IsLock=0">正常</a> <a href="List.aspx?IsLock=1">锁定</a> <a href="Show.aspx?a=show&amp;UserID=0">新增用户</a></p>
<table border="1">
<tr><th>ID</th><th>用户名</th><th>姓名</th><th>组</th><th>锁定</th><th></th></tr>
<% foreach (System.Data.DataRow dr in Model.Data1) { %>
<tr><td><%: dr["UserID"] %></td><td><%: dr["UserName"] %></td><td><%: dr["TrueName"] %></td><td><%: dr["GroupID"] %></td><td><%: dr["IsLock"] %></td>
<td><a href="Show.aspx?a=show&amp;UserID=<%: dr["UserID"] %>">编辑</a> <a href="Show.aspx?a=del&amp;userID=<%: dr["UserID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
