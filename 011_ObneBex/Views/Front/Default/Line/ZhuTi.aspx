<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>主题旅游 - <%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>主题旅游</h1>
<ul><% foreach (int id in TagEntity.Get(38).ChildTagIDArray) { %><li><a href="<%= Model.ShopUrl.ZhuTi(TagEntity.Get(id).PinYin) %>"><%= TagEntity.Get(id).TagName %></a></li><% } %></ul>
</body>
</html>
