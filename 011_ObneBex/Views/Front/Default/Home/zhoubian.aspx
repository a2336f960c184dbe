<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>周边游 - <%= Model.ShopEntity.ShopName %></title></head>
<body>
<h1><%= Model.ShopEntity.ShopName %> 周边游</h1>
<ul><% foreach (int id in TagEntity.Get(458).ChildTagIDArray) { %><li><a href="<%= Model.ShopUrl.LineList(TagEntity.Get(id).PinYin, 0, 0, "", 1) %>"><%= TagEntity.Get(id).TagName %></a></li><% } %></ul>
<p><a href="<%= Model.ShopUrl.LineList("zhoubian", 0, 0, "", 1) %>">周边线路</a> <a href="/">首页</a></p>
</body>
</html>
