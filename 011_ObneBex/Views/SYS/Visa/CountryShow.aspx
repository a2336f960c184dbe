<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f));
   var tags = new List<string>(); foreach (DataRow r in Model.VisaBLL.Country.ListTag((string)ViewData["CountryID"]).Rows) tags.Add(r["TagID"].ToString()); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>签证国家</title></head>
<body>
<h1>签证国家 <%= ViewData["CountryID"] %></h1>
<form method="post" action="CountryShow.aspx?a=save">
<input type="hidden" name="CountryID" value="<%= ViewData["CountryID"] %>" />
<p>地区 <select name="AreaID"><%= Model.VisaBLL.GetAreaOption(v("AreaID")) %></select></p>
<% foreach (var f in new[] { "CountryName", "PinYin", "EName", "Depth", "OrderID", "PicUrl", "SeoTitle", "Keywords" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<p>subTagID <input name="subTagID" value="<%= string.Join(",", tags.ToArray()) %>" /></p>
<p>Intro<br /><textarea name="Intro"><%= v("Intro") %></textarea></p>
<p>Description<br /><textarea name="Description"><%= v("Description") %></textarea></p>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
