<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<% Func<string, object> v = f => Model.Data1.Rows.Count == 0 ? "" : Model.Data1.Rows[0][f]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>邮轮</title></head>
<body>
<form method="post" action="Show.aspx?a=save">
<input type="hidden" name="cruiseID" value="<%: ViewData["cruiseID"] %>" />
<p>BrandID <select name="BrandID"><% foreach (System.Data.DataRow b in Model.CruiseBLL.BrandBLL.List().Rows) { %><option value="<%: b["BrandID"] %>"<%= b["BrandID"].ToString() == v("BrandID").ToString() ? " selected=\"selected\"" : "" %>><%: b["BrandName"] %></option><% } %></select></p>
<% foreach (string f in new[] { "CruiseName", "EName", "PicUrl", "Banner", "Tonnage", "FirstDate", "Width", "Length", "Speed", "Capacity", "Decks", "RoomNum", "DecorationT", "Voltage", "Description", "OrderID" }) { %><p><%: f %> <input name="<%: f %>" value="<%: v(f) %>" /></p>
<% } %>
<p><input type="submit" value="保存" /> <a href="List.aspx">返回</a></p>
</form>
</body>
</html>
