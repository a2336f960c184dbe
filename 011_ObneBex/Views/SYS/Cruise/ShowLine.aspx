<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<% Func<string, object> v = f => Model.Data1.Rows.Count == 0 ? "" : Model.Data1.Rows[0][f]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>航线</title></head>
<body>
<form method="post" action="Line.aspx?a=save&amp;LineID=<%: ViewData["LineID"] %>">
<input type="hidden" name="LineID" value="<%: ViewData["LineID"] %>" />
<input type="hidden" name="CruiseID" value="<%: ViewData["cruiseID"] %>" />
<% foreach (string f in new[] { "LineName", "Sales", "PicUrl", "Description", "Include", "NoInclude", "Note", "Visa", "OrderID", "CityID", "AreaID" }) { %><p><%: f %> <input name="<%: f %>" value="<%: v(f) %>" /></p>
<% } %>
<p><input type="submit" value="保存" /> <a href="Line.aspx?a=list&amp;cruiseID=<%: ViewData["cruiseID"] %>">返回</a></p>
</form>
</body>
</html>
