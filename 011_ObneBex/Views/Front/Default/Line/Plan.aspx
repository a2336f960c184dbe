<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel<DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= ViewData["name"] %>行程计划 - <%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1><%= ViewData["name"] %>行程计划</h1>
<%= ObneBex.Front.Web.Controllers.Help.WebUI.PlanTable(this) %>
</body>
</html>
