<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<% Func<string, object> v = f => Model.Data1.Rows.Count == 0 ? "" : Model.Data1.Rows[0][f]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>文章</title></head>
<body>
<form method="post" action="Show.aspx?a=save">
<input type="hidden" name="ArticleID" value="<%: ViewData["articleID"] %>" />
<p>栏目 <select name="ClassID"><%= Model.ArticleBLL.Class.GetClassOption((string)ViewData["ClassID"]) %></select> 状态 <input name="StateID" size="2" value="<%: Model.Data1.Rows.Count == 0 ? "1" : v("StateID") %>" /> Tag <input name="TagID" value="<%: v("tagID") %>" /></p>
<p>标题 <input name="ATitle" value="<%: v("ATitle") %>" /> 网页标题 <input name="title" value="<%: v("title") %>" /></p>
<p>关键词 <input name="keywords" value="<%: v("keywords") %>" /> 描述 <input name="description" value="<%: v("description") %>" /></p>
<p>内容 <textarea name="Content"><%: v("Content") %></textarea></p>
<p>图片 <input name="PicUrl" value="<%: v("PicUrl") %>" /> 转向地址 <input name="GoToUrl" value="<%: v("GoToUrl") %>" /></p>
<p>作者 <input name="Author" value="<%: v("Author") %>" /> 来源 <input name="InfoFrom" value="<%: v("InfoFrom") %>" /> 时间 <input name="AddTime" value="<%: v("AddTime") %>" /> 排序 <input name="OrderID" value="<%: v("OrderID") %>" /></p>
<p>备注 <input name="remark1" value="<%: v("remark1") %>" /> <input name="remark2" value="<%: v("remark2") %>" /> <input name="remark3" value="<%: v("remark3") %>" /></p>
<p><input type="submit" value="保存" /> <a href="List.aspx">返回</a></p>
</form>
</body>
</html>
