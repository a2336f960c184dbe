<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>景点_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>景点</h1>
<form action="<%= Model.ShopUrl.SightsIndex() %>" method="get"><input type="hidden" name="a" value="selectcity" /><input name="tagID" /><input type="submit" value="选择城市" /></form>
<ul>
<% foreach (DataRow dr in Model.Data.Rows) { var te = TagEntity.Get(Convert.ToInt32(dr["TagID"])); %>
<li><a href="<%= Model.ShopUrl.SightsShow(te.PinYin) %>"><%= te.TagName %></a> <%= dr["Content"] %></li>
<% } %>
</ul>
<div><%= ViewData["pagestr"] %></div>
</body>
</html>
