<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>模板</title></head>
<body>
<h1>模板</h1>
<p><a href="ViewShow.aspx?a=show&amp;ViewID=0">添加模板</a></p>
<table>
<tr><th>ID</th><th>名称</th><th>目录</th><th>类型</th><th>广告模板</th><th>说明</th><th></th></tr>
<% foreach (DataRow r in Model.Data1.Rows) { %>
<tr><td><%= r["ViewID"] %></td><td><%= Html.Encode(r["ViewName"]) %></td><td><%= Html.Encode(r["ViewDir"]) %></td><td><%= r["ViewTypeID"] %></td><td><%= r["AdViewID"] %></td><td><%= Html.Encode(r["Remark"]) %></td>
<td><a href="ViewShow.aspx?a=show&amp;ViewID=<%= r["ViewID"] %>">编辑</a> <a href="ViewShow.aspx?a=del&amp;ViewID=<%= r["ViewID"] %>">删除</a></td></tr>
<% } %>
</table>
</body>
</html>
