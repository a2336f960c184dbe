<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f));
   var ids = Model.VisaBLL.IdentityList((string)ViewData["VisaID"]); if (ids.Rows.Count == 0) ids.Rows.Add(ids.NewRow()); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>签证</title></head>
<body>
<h1>签证 <%= ViewData["VisaID"] %></h1>
<form method="post" action="Show.aspx?a=save">
<input type="hidden" name="VisaID" value="<%= ViewData["VisaID"] %>" />
<p>国家 <select name="CountryID"><%= Model.VisaBLL.Country.GetCountryOption(v("CountryID")) %></select> 类别 <select name="TypeID"><%= Model.VisaBLL.GetTypeOption(v("TypeID")) %></select>
 面试 <select name="AuditionID"><%= Model.VisaBLL.GetAuditionOption(v("AuditionID")) %></select> 状态 <select name="StateID"><%= Model.VisaBLL.GetStateOption(v("StateID")) %></select></p>
<% foreach (var f in new[] { "VisaName", "ProcessTime", "Range", "Validity", "Stay", "Frequency", "Price", "OrderID", "ModelPicUrl", "SeoTitle", "Keywords" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<% foreach (var f in new[] { "BasicDocument", "PropertyDocument", "OtherDocument" }) { %>
<p><%= f %><br /><textarea name="<%= f %>_d"><%= v(f) %></textarea></p>
<% } %>
<p>Remind<br /><textarea name="Remind"><%= v("Remind") %></textarea></p>
<p>Description<br /><textarea name="Description"><%= v("Description") %></textarea></p>
<% foreach (DataRow r in ids.Rows) { %>
<fieldset><% foreach (var f in new[] { "IdentityName", "BasicDocument", "IdentityDocument", "PropertyDocument", "OtherDocument" }) { %>
<p><%= f %><br /><textarea name="<%= f %>"><%= Html.Encode(r[f]) %></textarea></p><% } %></fieldset>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
