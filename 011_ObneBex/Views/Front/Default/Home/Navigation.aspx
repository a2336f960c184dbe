<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<% ViewModel m = Model as ViewModel; if (m == null) { Response.StatusCode = 404; %><!DOCTYPE html><html><head><meta charset="utf-8" /><title>404</title></head><body><h1>404 页面不存在</h1><p><a href="/">首页</a></p></body></html><% return; }
   TagEntity jd = ViewBag.jingDianTagEntity, zt = ViewBag.zhuTiTagEntity; string jdPinYin = jd == null ? "" : jd.PinYin, ztPinYin = zt == null ? "" : zt.PinYin; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= jd == null ? "" : jd.TagName %><%= zt == null ? "" : zt.TagName %>旅游导航 - <%= m.ShopEntity.TitleName %></title></head>
<body>
<h1><%= jd == null ? "" : jd.TagName %><%= zt == null ? "" : zt.TagName %>旅游导航</h1>
<p>目的地：<% foreach (int id in TagEntity.Get(432).ChildTagIDArray.Concat(TagEntity.Get(2).ChildTagIDArray).Concat(TagEntity.Get(433).ChildTagIDArray)) { %><a href="<%= m.ShopUrl.Navigation(TagEntity.Get(id).PinYin, ztPinYin) %>"><%= TagEntity.Get(id).TagName %></a> <% } %></p>
<p>主题：<% foreach (int id in TagEntity.Get(38).ChildTagIDArray) { %><a href="<%= m.ShopUrl.Navigation(jdPinYin, TagEntity.Get(id).PinYin) %>"><%= TagEntity.Get(id).TagName %></a> <% } %></p>
<% if (jd != null || zt != null) { %><p><a href="<%= m.ShopUrl.LineList(jd == null ? "all" : jdPinYin, 0, 0, ztPinYin, 1) %>">查看线路</a></p><% } %>
</body>
</html>
