<%@ WebHandler Language="C#" Class="ObneBex.Front.Web.Inc.SearchClue" %>
