<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<% var d = Model.Data1; Func<string, string> v = f => Html.Encode(Obrobex.DBUtility.ReadTableField.GetStringT1Row(d, f)); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>回复留言</title></head>
<body>
<h1>回复留言 <%= ViewData["gbID"] %></h1>
<p><%= v("Name") %> <%= v("Moble") %> <%= v("Mail") %> <%= v("BookDate") %> <%= v("BookIP") %> <%= v("FromUrl") %></p>
<form method="post" action="Show.aspx?a=save">
<input type="hidden" name="gbID" value="<%= ViewData["gbID"] %>" />
<p>内容<br /><textarea name="Content"><%= v("Content") %></textarea></p>
<p>回复<br /><textarea name="ReContent"><%= v("ReContent") %></textarea></p>
<p>回复时间 <input name="ReBookDate" value="<%= Obrobex.DBUtility.ReadTableField.GetDateTimeT1Row(d, "ReBookDate", DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss") %>" /></p>
<p>状态 <select name="StateID"><%= Model.GuestBookBLL.GetStateOption(v("StateID")) %></select></p>
<p>TagID <input name="TagID" value="<%= v("TagID") %>" /></p>
<p>url <input name="url" value="<%= v("url") %>" /></p>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
