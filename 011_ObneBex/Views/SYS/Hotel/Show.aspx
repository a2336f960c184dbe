<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f)); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>酒店</title></head>
<body>
<h1>酒店 <%= ViewData["hotelID"] %></h1>
<form method="post" action="Show.aspx?a=save">
<input type="hidden" name="hotelID" value="<%= ViewData["hotelID"] %>" />
<p>区域 <select name="AreaID"><%= Model.HotelBLL.GetAreaOption(v("AreaID")) %></select> 星级 <select name="StarID"><%= Model.HotelBLL.GetStarOption(v("StarID")) %></select> 支付 <select name="PayTypeID"><%= Model.HotelBLL.GetPayTypeOption(v("PayTypeID")) %></select></p>
<% foreach (var f in new[] { "HotelName", "EName", "title", "keywords", "PicUrl", "Price", "OrderID", "Address", "IsHangUp", "Breakfast", "Broadband", "RoomNum", "Longitude", "WeiDegree", "TagID", "stateID" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= v(f) %>" /></p>
<% } %>
<% foreach (var f in new[] { "description", "Content", "Traffic", "Facility", "Service", "Detail" }) { %>
<p><%= f %><br /><textarea name="<%= f %>"><%= v(f) %></textarea></p>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
