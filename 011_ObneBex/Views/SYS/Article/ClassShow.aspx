<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<% Func<string, object> v = f => Model.Data1.Rows.Count == 0 ? "" : Model.Data1.Rows[0][f]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>文章栏目</title></head>
<body>
<form method="post" action="ClassShow.aspx?a=save">
<input type="hidden" name="ClassID" value="<%: ViewData["classID"] %>" />
<p>名称 <input name="CName" value="<%: v("CName") %>" /> 拼音 <input name="PinYin" value="<%: v("PinYin") %>" /></p>
<p>上级ID <input name="TopClassID" value="<%: ViewData["topClassID"] %>" /> 主栏目ID <input name="MainClassID" value="<%: v("mainClassID") %>" /> 排序 <input name="OrderID" value="<%: v("OrderID") %>" /></p>
<p>网页标题 <input name="title" value="<%: v("title") %>" /> 关键词 <input name="keywords" value="<%: v("keywords") %>" /> 描述 <input name="description" value="<%: v("description") %>" /></p>
<p>列表模板 <input name="ClassTemplate" value="<%: v("ClassTemplate") %>" /> 内容模板 <input name="ContentTemplate" value="<%: v("ContentTemplate") %>" /></p>
<p><input type="submit" value="保存" /> <a href="ClassList.aspx">返回</a></p>
</form>
</body>
</html>
