<%@ Page Language="C#" Inherits="ObneBex.Front.Web.TenPayWap.payNotifyUrl" %>
