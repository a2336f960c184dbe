<%@ Page Language="C#" Inherits="ICCCallback" %>
