<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.Front.Web.Controllers.ViewModel<System.Data.DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>游船_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>游船 <%= ViewData["catenaPinYin"] %> <%= ViewData["goGoOffDate"] %> <%= ViewData["toGoOffDate"] %></h1>
<p><a href="<%= Model.ShopUrl.YatchTimetable() %>">时刻表</a></p>
<iframe src="/yacht/getjson?action=yachtlist&amp;pageIndex=<%= ViewData["page"] %>&amp;catenaID=<%= (int)ViewData["catenaID"] > 0 ? ViewData["catenaID"] : "" %>&amp;goGoOffDate=<%= ViewData["goGoOffDate"] %>&amp;toGoOffDate=<%= ViewData["toGoOffDate"] %>"></iframe>
</body>
</html>
