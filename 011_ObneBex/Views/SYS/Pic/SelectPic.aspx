<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable,object,object>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>图片库</title></head>
<body>
<h1>图片库</h1>
<form method="get" action="SelectPic.aspx">
<input type="hidden" name="a" value="selectpicshow" />
<input type="hidden" name="lineID" value="<%= Html.Encode(ViewData["lineID"]) %>" />
<p>关键词 <input name="keyWord" /> 尺寸(宽*高) <input name="picSize" /> <input type="submit" value="查询" /></p>
</form>
</body>
</html>
