<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewOpModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>复制签证</title></head>
<body>
<h1>复制签证</h1>
<form method="post" action="Copy.aspx?a=copysave">
<p>VisaID <input name="VisaID" value="<%= Html.Encode(Request.QueryString["VisaID"]) %>" /> <input type="submit" value="复制" /></p>
</form>
</body>
</html>
