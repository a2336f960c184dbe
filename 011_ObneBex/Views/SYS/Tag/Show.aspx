<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f));
   var subs = new List<string>(); foreach (DataRow r in Model.TagBLL.ListSubChild((string)ViewData["TagID"]).Rows) subs.Add(r["tagID"].ToString()); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Tag</title></head>
<body>
<h1>Tag <%= ViewData["TagID"] %></h1>
<form method="post" action="Show.aspx?a=save">
<input type="hidden" name="TagID" value="<%= ViewData["TagID"] %>" />
<p>TopTagID <input name="TopTagID" value="<%= ViewData["TopTagID"] %>" /></p>
<p>类型 <select name="TFID"><%= Model.TagBLL.CreateTagFlagOption(Obrobex.DBUtility.ReadTableField.GetIntT1Row(d, "TFID")) %></select></p>
<% foreach (var f in new[] { "TagName", "PinYin", "EName", "ABCIndex", "OrderID", "Depth" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<p>subTagID <input name="subTagID" value="<%= string.Join(",", subs.ToArray()) %>" /></p>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
