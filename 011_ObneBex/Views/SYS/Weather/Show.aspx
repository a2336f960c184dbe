<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f));
   var tags = ""; foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(Model.WeatherBLL.GetTagsJson((string)ViewData["weatherID"]), "\"tagid\":(\\d+)")) tags += (tags == "" ? "" : ",") + m.Groups[1].Value; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>天气预报</title></head>
<body>
<h1>天气预报 <%= ViewData["weatherID"] %></h1>
<form method="post" action="Show.aspx?a=save">
<input type="hidden" name="weatherID" value="<%= ViewData["weatherID"] %>" />
<% foreach (var f in new[] { "WeatherName", "IP138Url", "CentralID" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<p>TagIDs <input name="TagIDs" value="<%= tags %>" /></p>
<p><%= v("UpDateTime") %></p>
<p><%= v("IP138Content") %></p>
<p><%= v("CentralContent") %></p>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
