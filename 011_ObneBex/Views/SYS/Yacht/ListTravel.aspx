<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var t = Model.Data1; if (t.Rows.Count == 0) t.Rows.Add(t.NewRow()); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>行程</title></head>
<body>
<h1>行程 游船<%= ViewData["yachtID"] %> <%= (string)ViewData["isDown"] == "1" ? "下水" : "上水" %></h1>
<form method="post" action="Show.aspx?a=savetravel">
<input type="hidden" name="YachtID" value="<%= ViewData["yachtID"] %>" />
<input type="hidden" name="isDown" value="<%= ViewData["isDown"] %>" />
<% foreach (DataRow r in t.Rows) { %>
<p>第<%= r["DayNo"] %>天 <textarea name="Doing"><%= Html.Encode(r["Doing"]) %></textarea> 用餐 <input name="Dinner" value="<%= Html.Encode(r["Dinner"]) %>" /></p>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
