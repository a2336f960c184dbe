<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>储值卡_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>我的储值卡</h1>
<ul>
<% foreach (DataRow dr in Model.BusinessService.CardListPage(Model.ShopEntity.GroupID.ToString(), (string)ViewData["clientID"]).Rows) { %><li><%= dr["CardID"] %> 余额 <%= dr["Balance"] %></li>
<% } %>
</ul>
<p><a href="/Card/Index.aspx">查询储值卡</a> <a href="/Card/SetPassword.aspx">设置卡密码</a></p>
</body>
</html>
