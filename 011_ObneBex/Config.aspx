<%@ Page Language="C#" Inherits="ObneBex.Web.Extend.ConfigPage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>网站配置</title></head>
<body>
<h1>网站配置</h1>
<form method="post" action="Config.aspx">
<table>
<% foreach (string key in System.Configuration.ConfigurationManager.AppSettings.AllKeys) { if (key == "Config") continue; %>
<tr><td><%: key %></td><td><input name="<%: key %>" value="<%: System.Configuration.ConfigurationManager.AppSettings[key] %>" size="60" /></td></tr>
<% } %>
</table>
<p><input type="submit" value="保存并完成配置" /></p>
</form>
</body>
</html>
