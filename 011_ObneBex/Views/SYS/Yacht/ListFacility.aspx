<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>公共设施</title></head>
<body>
<h1>公共设施 游船<%= ViewData["yachtID"] %></h1>
<form method="post" action="Show.aspx?a=savefacility">
<input type="hidden" name="YachtID" value="<%= ViewData["yachtID"] %>" />
<% foreach (DataRow r in Model.Data1.Rows) { %>
<label><input type="checkbox" name="YFID" value="<%= r["YFID"] %>"<%= r["isSelected"].ToString() == "1" ? " checked=\"checked\"" : "" %> /><%= Html.Encode(r["YFName"]) %></label>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
