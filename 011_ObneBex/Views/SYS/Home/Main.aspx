<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewOpModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>系统主页</title></head>
<body>
<p>欢迎，<%: Model.WebSafe.UserLoginCookes.UserName %>。</p>
</body>
</html>
