<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<% Func<string, object> v = f => Model.Data1.Rows.Count == 0 ? "" : Model.Data1.Rows[0][f]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>邮轮品牌</title></head>
<body>
<form method="post" action="Brand.aspx?a=save">
<input type="hidden" name="brandID" value="<%: ViewData["brandID"] %>" />
<% foreach (string f in new[] { "BrandName", "LogoUrl", "minLogoUrl", "BannerLogoUrl", "OrderID", "Description" }) { %><p><%: f %> <input name="<%: f %>" value="<%: v(f) %>" /></p>
<% } %>
<p><input type="submit" value="保存" /> <a href="Brand.aspx?a=list">返回</a></p>
</form>
</body>
</html>
