<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataRow[], object, object>>" %>
<% System.Data.DataRow dr = Model.Data1.Length > 0 ? Model.Data1[0] : null;
   Func<string, object> v = f => dr == null ? "" : dr[f]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户</title></head>
<body>
<form method="post" action="Show.aspx?a=save">
<input type="hidden" name="UserID" value="<%: ViewData["UserID"] %>" />
<p>用户名 <input name="UserName" value="<%: v("UserName") %>" /></p>
<p>密码 <input name="PassWord" type="password" /> (空则不改)</p>
<p>姓名 <input name="TrueName" value="<%: v("TrueName") %>" /></p>
<p>组ID <input name="GroupID" value="<%: v("GroupID") %>" /></p>
<p>锁定 <input name="IsLock" value="<%: v("IsLock") %>" /> (1锁定)</p>
<p><input type="submit" value="保存" /> <a href="List.aspx">返回</a></p>
</form>
</body>
</html>
