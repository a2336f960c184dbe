<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>游船时刻表_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>游船时刻表 <%= ViewData["month"] %></h1>
<form action="<%= Model.ShopUrl.YatchTimetable() %>" method="get">
<input name="date" value="<%= ViewData["month"] %>" /><input name="isDown" value="1" /><input name="port0id" value="1" /><input name="port1id" value="2" /><input type="submit" value="查询" />
</form>
<ul><%= ViewData["Timetable"] %></ul>
</body>
</html>
