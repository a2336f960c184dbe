<%@ Page Language="C#" Inherits="ObneBex.Front.Web.Inc.VisitorsList" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>游客名单</title></head>
<body>
<h1>订单 <%= Server.HtmlEncode(bsnID) %> 游客名单</h1>
<% if (action == "list") { foreach (DataRow dr in nameListDT.Rows) { %>
<p><%= Server.HtmlEncode(Convert.ToString(dr["Name"])) %> <%= Convert.ToString(dr["Sex"]) == "2" ? "女" : "男" %> <%= Server.HtmlEncode(Convert.ToString(dr["CardTxt"])) %> <%= Server.HtmlEncode(Convert.ToString(dr["Mobile"])) %></p>
<% } } else if (action == "edit") { %>
<form method="post" action="/Inc/VisitorsList.aspx?a=save&amp;bsnid=<%= Server.UrlEncode(bsnID) %>">
<% for (int i = 0; i < Math.Max(totalPeople, nameListDT.Rows.Count); i++) { DataRow dr = i < nameListDT.Rows.Count ? nameListDT.Rows[i] : nameListDT.NewRow(); %>
<p>姓名 <input name="Name" value="<%= Server.HtmlEncode(Convert.ToString(dr["Name"])) %>" /> 性别 <select name="Sex"><%= GetSexOption(dr["Sex"]) %></select>
证件 <select name="CardID"><%= CardTypeOption(dr["CardID"]) %></select> <input name="CardTxt" value="<%= Server.HtmlEncode(Convert.ToString(dr["CardTxt"])) %>" />
手机 <input name="Mobile" value="<%= Server.HtmlEncode(Convert.ToString(dr["Mobile"])) %>" /></p>
<% } %>
<p><input type="submit" value="保存名单" /></p>
</form>
<form method="post" action="/Inc/VisitorsList.aspx?a=saveremark&amp;bsnid=<%= Server.UrlEncode(bsnID) %>">
<p>备注 <input name="remark" /> <input type="submit" value="保存备注" /></p>
</form>
<% } %>
</body>
</html>
