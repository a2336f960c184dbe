<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel>" %>
<% string[] p = ViewData["parameter"].ToString().Split('-');
   var te = TagEntity.Get(p[0]);
   var ds = Model.serviceBLL.HotelBLL.ListPage(Model.ShopEntity.HotelPageSize.ToString(), ViewData["page"].ToString(), te == null ? "" : te.TagID.ToString(), p.Length > 1 ? p[1].TrimStart('s') : "", ""); %>
<ul>
<% foreach (DataRow dr in ds.Tables[1].Rows) { %>
<li><a href="<%= Model.ShopUrl.HotelShow(dr["HotelID"].ToString()) %>"><%= dr["HotelName"] %></a> <%= dr["StarName"] %> <%= dr["Price"] %></li>
<% } %>
</ul>
