<%@ Page Language="C#" Inherits="ObneBex.Web.Extend.FilesManager" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>文件管理</title></head>
<body>
<form id="form1" runat="server">
<p><%= CurrenPath() %> <a href="<%= parentPath %>">上一级</a></p>
<div id="showDiv" runat="server"></div>
<% if (ViewType == "FILE") { %>
<p><asp:TextBox ID="HiddenFieldContent" runat="server" TextMode="MultiLine" Rows="25" Columns="100" /></p>
<p><asp:Button ID="ButtonSaveTxt" runat="server" Text="保存" OnClick="ButtonSaveTxt_Click" /></p>
<% } %>
</form>
</body>
</html>
