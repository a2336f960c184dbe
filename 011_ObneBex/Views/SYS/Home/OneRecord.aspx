<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, System.Data.DataTable, object>>" %>
<% System.Data.DataRow dr = Model.Data1.Rows.Count > 0 ? Model.Data1.Rows[0] : null; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%: ViewData["tbname"] %></title></head>
<body>
<form method="post" action="OneRecord.aspx?tb=<%: ViewData["tbname"] %>&amp;a=save">
<% foreach (System.Data.DataRow c in Model.Data2.Select("pk=0")) { string n = c["colname"].ToString(); object v = dr == null ? "" : dr[n]; %>
<p><%: c["colIntro"] %> <% if (c["type"].ToString() == "bit") { %><input type="checkbox" name="<%: n %>" value="1"<%= v.ToString() == "1" || v.ToString() == "True" ? " checked=\"checked\"" : "" %> /><% } else { %><input name="<%: n %>" value="<%: v %>" /><% } %></p>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
