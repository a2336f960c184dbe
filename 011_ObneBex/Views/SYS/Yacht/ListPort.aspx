<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>港口</title></head>
<body>
<h1>港口 游船<%= ViewData["yachtID"] %> <%= (string)ViewData["isDown"] == "1" ? "下水" : "上水" %></h1>
<form method="post" action="Show.aspx?a=saveport">
<input type="hidden" name="YachtID" value="<%= ViewData["yachtID"] %>" />
<input type="hidden" name="isDown" value="<%= ViewData["isDown"] %>" />
<% foreach (DataRow r in Model.Data1.Rows) { %>
<label><input type="checkbox" name="YPID" value="<%= r["YPID"] %>"<%= r["isSelected"].ToString() == "1" ? " checked=\"checked\"" : "" %> /><%= Html.Encode(r["YPName"]) %></label>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
