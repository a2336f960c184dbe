<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataRow>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= Model.Data["VisaName"] %>_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<p><a href="<%= Model.ShopUrl.VisaCountry(Model.Data["VCPinYin"]) %>"><%= Model.Data["CountryName"] %></a></p>
<h1><%= Model.Data["VisaName"] %></h1>
<p><%= Model.Data["TypeName"] %> <%= Model.Data["Price"] %> 有效期：<%= Model.Data["Validity"] %> 停留：<%= Model.Data["Stay"] %> 办理：<%= Model.Data["ProcessTime"] %></p>
<div><%= Model.Data["BasicDocument"] %></div>
<div><%= Model.Data["Remind"] %></div>
<p><a href="/yuding/25_<%= Model.Data["VisaID"] %>">预订</a></p>
</body>
</html>
