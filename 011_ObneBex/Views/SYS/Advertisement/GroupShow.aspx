<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<% Func<string, object> v = f => Model.Data1.Rows.Count == 0 ? "" : Model.Data1.Rows[0][f]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>广告组</title></head>
<body>
<form method="post" action="Group.aspx?a=savegroup&amp;GroupID=<%: ViewData["GroupID"] %>">
<input type="hidden" name="oldGroupID" value="<%: ViewData["GroupID"] %>" />
<p>编号 <input name="GroupID" value="<%: v("GroupID") %>" /></p>
<p>名称 <input name="GroupName" value="<%: v("GroupName") %>" /></p>
<p>模板ID <input name="viewID" value="<%: v("ViewID") %>" /></p>
<p><input type="submit" value="保存" /> <a href="Group.aspx?a=listgroup">返回</a></p>
</form>
</body>
</html>
