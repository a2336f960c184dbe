<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel<DataSet>>" %>
<% Html.RenderPartial("~/Views/Front/" + Model.ShopEntity.ViewDir + "/Line/Print.aspx"); %>
