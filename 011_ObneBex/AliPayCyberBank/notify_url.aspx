<%@ Page Language="C#" Inherits="Com.AliPayCyberBank.notify_url" %>
