<%@ WebHandler Language="C#" Class="ObneBex.SYS.Web.Platform.OPJS" %>
