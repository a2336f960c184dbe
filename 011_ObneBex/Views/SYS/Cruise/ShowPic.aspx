<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<% Func<string, object> v = f => Model.Data1.Rows.Count == 0 ? "" : Model.Data1.Rows[0][f]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>图片</title></head>
<body>
<form method="post" action="Pic.aspx?a=save&amp;picID=<%: ViewData["picID"] %>">
<input type="hidden" name="picID" value="<%: ViewData["picID"] %>" />
<input type="hidden" name="CruiseID" value="<%: ViewData["cruiseID"] %>" />
<% foreach (string f in new[] { "PicName", "Url", "OrderID" }) { %><p><%: f %> <input name="<%: f %>" value="<%: v(f) %>" /></p>
<% } %>
<p><input type="submit" value="保存" /> <a href="Pic.aspx?a=list&amp;cruiseID=<%: ViewData["cruiseID"] %>">返回</a></p>
</form>
</body>
</html>
