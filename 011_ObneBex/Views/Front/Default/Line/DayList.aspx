<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel<DataTable>>" %>
<% Html.RenderPartial("~/Views/Front/" + Model.ShopEntity.ViewDir + "/Line/list.aspx"); %>
