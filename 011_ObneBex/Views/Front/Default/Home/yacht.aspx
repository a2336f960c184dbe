<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>游艇 - <%= Model.ShopEntity.ShopName %></title></head>
<body>
<h1><%= Model.ShopEntity.ShopName %> 游艇</h1>
<p><a href="<%= Model.ShopUrl.YachtList("", 0, 0, 1) %>">全部游艇</a> <a href="<%= Model.ShopUrl.YatchTimetable() %>">游艇时刻表</a> <a href="/">首页</a></p>
</body>
</html>
