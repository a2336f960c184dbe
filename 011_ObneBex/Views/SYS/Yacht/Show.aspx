<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f)); var id = (string)ViewData["yachtID"];
   Func<DataTable, string, string> ids = (t, c) => { var l = new List<string>(); foreach (DataRow r in t.Rows) l.Add(r[c].ToString()); return string.Join(",", l.ToArray()); }; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>游船</title></head>
<body>
<h1>游船 <%= id %></h1>
<form method="post" action="Show.aspx?a=save">
<input type="hidden" name="yachtID" value="<%= id %>" />
<p>系列 <select name="CatenaID"><%= Model.YachtBLL.GetCatenaOption(v("CatenaID")) %></select> 星级 <select name="StarID"><%= Model.YachtBLL.GetStarOption(v("StarID")) %></select>
 推荐 <input type="checkbox" name="Recommend" value="1"<%= Obrobex.DBUtility.ReadTableField.GetBooleanT1Row(d, "Recommend") ? " checked=\"checked\"" : "" %> /></p>
<% foreach (var f in new[] { "YachtName", "SubTitle1", "SubTitle2", "title", "keywords", "PicUrl", "Tonnage", "Decks", "Length", "Width", "DecorationT", "FullSize", "UpstreamTime", "DownstreamTime", "OrderID" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<p>UpSightsIDs <input name="UpSightsIDs" value="<%= ids(Model.YachtBLL.ListTag(id, "0"), "TagID") %>" /> DownSightsIDs <input name="DownSightsIDs" value="<%= ids(Model.YachtBLL.ListTag(id, "1"), "TagID") %>" /></p>
<p>SID <input name="SID" value="<%= ids((DataTable)ViewData["D_Suppliers"], "SID") %>" /></p>
<% foreach (var f in new[] { "description", "Service", "Activity", "PriceReadMe", "Dinner" }) { %>
<p><%= f %><br /><textarea name="<%= f %>"><%= v(f) %></textarea></p>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
