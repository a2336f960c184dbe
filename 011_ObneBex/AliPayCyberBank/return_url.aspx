<%@ Page Language="C#" Inherits="Com.AliPayCyberBank.return_url" %>
