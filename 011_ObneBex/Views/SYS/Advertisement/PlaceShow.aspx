<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<% Func<string, object> v = f => Model.Data1.Rows.Count == 0 ? "" : Model.Data1.Rows[0][f]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>广告位</title></head>
<body>
<form method="post" action="Place.aspx?a=saveplace&amp;PlaceID=<%: ViewData["PlaceID"] %>">
<input type="hidden" name="oldPlaceID" value="<%: ViewData["PlaceID"] %>" />
<p>编号 <input name="PlaceID" value="<%: v("PlaceID") %>" /></p>
<p>名称 <input name="PlaceName" value="<%: v("PlaceName") %>" /></p>
<p>组 <input name="GroupID" value="<%: Model.Data1.Rows.Count == 0 ? ViewData["GroupID"] : v("GroupID") %>" /></p>
<p>按Tag <input name="IsTagID" value="<%: v("IsTagID") %>" /> 类型 <input name="TypeID" value="<%: v("TypeID") %>" /> (1 分类广告)</p>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
