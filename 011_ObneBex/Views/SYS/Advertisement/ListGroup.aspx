<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>广告组</title></head>
<body>
<ul>
<% foreach (System.Data.DataRow dr in Model.Data1.Rows) { %>
<li><a href="ListPlace.aspx?groupID=<%: dr["GroupID"] %>"><%: dr["GroupName"] %></a></li>
<% } %>
</ul>
</body>
</html>
