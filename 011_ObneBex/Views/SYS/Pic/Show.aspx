<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,System.Data.DataTable,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f));
   var pics = Model.Data2; if (pics.Rows.Count == 0) pics.Rows.Add(pics.NewRow()); var gpID = (string)ViewData["gpID"]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>图片组</title></head>
<body>
<h1>图片组 <%= gpID %></h1>
<form method="post" action="Show.aspx?a=save">
<input type="hidden" name="gpID" value="<%= gpID %>" />
<p>状态 <select name="StateID"><%= Model.PicBLL.GetStateOption(v("StateID")) %></select></p>
<% foreach (var f in new[] { "GPName", "TagID", "title", "keywords", "PicUrl", "InfoFrom", "Author" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<p>description<br /><textarea name="description"><%= v("description") %></textarea></p>
<% foreach (DataRow r in pics.Rows) { %>
<p><input type="hidden" name="PicID" value="<%= r["PicID"] is DBNull ? "0" : r["PicID"] %>" />PName <input name="PName" value="<%= Html.Encode(r["PName"]) %>" /> Url <input name="Url" value="<%= Html.Encode(r["Url"]) %>" /> Pdescription <input name="Pdescription" value="<%= Html.Encode(r["Pdescription"]) %>" />
<% if (!(r["PicID"] is DBNull)) { %><a href="Show.aspx?a=editpic&amp;picID=<%= r["PicID"] %>">编辑</a> <a href="Show.aspx?a=minpic&amp;gpID=<%= gpID %>&amp;picurl=<%= Url.Encode(r["Url"].ToString()) %>">缩略图</a><% } %></p>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
