<%@ Application Inherits="ObneBex.Front.Web.MvcApplication" Language="C#" %>
