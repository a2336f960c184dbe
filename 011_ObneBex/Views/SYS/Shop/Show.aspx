<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,System.Data.DataTable,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f)); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>分站</title></head>
<body>
<h1>分站 <%= v("ShopName") %></h1>
<form method="post" action="Index.aspx?a=save">
<input type="hidden" name="ShopID" value="<%= v("ShopID") == "" ? "0" : v("ShopID") %>" />
<% foreach (var f in new[] { "ShopName", "ShopDomain", "ViewID", "MobileDomain", "MobileViewID", "GroupID", "TitleName", "Mobile", "Mail", "CityID", "UrlTypeID", "TopShopID", "BrandName", "DefaultPhone", "CJPhone", "VisaPhone", "AreaCode", "FullName", "LicensePic", "PermitPic", "Address", "LYMsgUser", "HotelPageSize", "ArticlePageSize", "LinePageSize", "UrlCityTypeID", "ViewTagIDs", "LineSiteMap", "YachtSiteMap", "HotelSiteMap", "ArticleSiteMap", "VisaSiteMap", "FlightSiteMap", "ICOUrl", "OrderID" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<% foreach (var f in new[] { "SeoText", "HeadWord", "License", "Advantage", "ATiTles" }) { %>
<p><%= f %><br /><textarea name="<%= f %>"><%= v(f) %></textarea></p>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
