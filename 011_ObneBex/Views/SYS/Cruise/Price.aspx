<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewPageModel<System.Data.DataTable, object, object>>" %>
<% string ids = string.Join(",", System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<System.Data.DataRow>(Model.Data1.Rows), r => r["RoomID"].ToString())); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>价格</title></head>
<body>
<p><a href="Price.aspx?a=listdateprice&amp;lineID=<%: ViewData["lineID"] %>&amp;month=<%: ViewData["month"] %>"><%: ViewData["month"] %> 价格日历</a></p>
<form method="post" action="Price.aspx?a=saveprice">
<input type="hidden" name="LineID" value="<%: ViewData["lineID"] %>" /><input type="hidden" name="RoomIDs" value="<%: ids %>" />
<p>日期 <input name="date" /> (逗号分隔，如 2030-1-1,2030-1-2)</p>
<table border="1">
<tr><th>房型</th><th>价格</th><th>成本</th><th>市场价</th><th>余位</th><th>特价</th></tr>
<% foreach (System.Data.DataRow dr in Model.Data1.Rows) { string id = dr["RoomID"].ToString(); %>
<tr><td><%: dr["RoomName"] %></td><td><input name="Price_<%: id %>" /></td><td><input name="Cost_<%: id %>" /></td><td><input name="MarketPrice_<%: id %>" /></td><td><input name="RemainNum_<%: id %>" /></td><td><input type="checkbox" name="IsSpecials_<%: id %>" value="1" /></td></tr>
<% } %>
</table>
<p><input type="submit" value="保存价格" /></p>
</form>
<form method="post" action="Price.aspx?a=delprice">
<input type="hidden" name="LineID" value="<%: ViewData["lineID"] %>" />
<p>删除日期 <input name="date" /> <input type="submit" value="删除价格" /></p>
</form>
</body>
</html>
