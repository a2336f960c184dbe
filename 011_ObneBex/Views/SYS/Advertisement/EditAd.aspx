<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, System.Data.DataTable, object>>" %>
<% Func<string, object> v = f => Model.Data1.Rows.Count == 0 ? "" : Model.Data1.Rows[0][f];
   bool items = Model.Data2.Rows.Count > 0 && Model.Data2.Rows[0]["TypeID"].ToString() == "1";
   System.Data.DataTable it = items && Model.Data1.Rows.Count > 0 ? Model.AdvertisementBLL.ListItem(v("ADID").ToString()) : null;
   Func<string, string> col = f => it == null ? "" : string.Join(",", System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<System.Data.DataRow>(it.Rows), r => r[f].ToString())); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>广告</title></head>
<body>
<h1><%: Model.Data2.Rows.Count > 0 ? Model.Data2.Rows[0]["PlaceName"] : "" %> <%: v("tagName") %></h1>
<form method="post" action="SaveAd.aspx">
<input type="hidden" name="shopID" value="<%: ViewData["shopID"] %>" />
<input type="hidden" name="placeID" value="<%: ViewData["placeID"] %>" />
<input type="hidden" name="tagID" value="<%: ViewData["tagID"] %>" />
<p>内容 <textarea name="Content"><%: v("Content") %></textarea></p>
<% if (items) { %>
<p>名称 <input name="ItemName" value="<%: col("ItemName") %>" /> 链接 <input name="URL" value="<%: col("URL") %>" /> 图片 <input name="PicUrl" value="<%: col("PicUrl") %>" /> (逗号分隔)</p>
<% } %>
<p>排序 <input name="OrderID" value="<%: v("OrderID") %>" /> 锁定 <input type="checkbox" name="IsLock" value="1"<%= v("IsLock").ToString() == "True" || v("IsLock").ToString() == "1" ? " checked=\"checked\"" : "" %> /></p>
<p><input type="submit" value="保存" /> <a href="DelAd.aspx?placeID=<%: ViewData["placeID"] %>&amp;shopID=<%: ViewData["shopID"] %>&amp;tagID=<%: ViewData["tagID"] %>">删除</a> <%: v("UpdateUser") %> <%: v("UpdateTime") %></p>
</form>
</body>
</html>
