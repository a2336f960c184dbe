<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel<DataSet>>" %>
<% DataRow l = Model.Data.Tables["L_Line"].Rows[0]; string id = l["LineID"].ToString(); int mainTagID = Obrobex.DBUtility.ReadTableField.GetInt(l["mainTagID"]); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= l["title"] %> - <%= Model.ShopEntity.TitleName %></title><meta name="keywords" content="<%= l["keywords"] %>" /><meta name="description" content="<%= l["description"] %>" /></head>
<body>
<h1><%= l["LTitle"] %></h1>
<p><%= l["Subhead"] %> <%= l["Days"] %>天 <%= l["DefaultPrice"] %>元起 最近出发：<%= ViewData["GoOffDate"] %></p>
<p><%= l["description"] %></p>
<p>标签：<% foreach (DataRow t in Model.Data.Tables["L_LToT"].Rows) { %><%= TagEntity.GetTagName(Convert.ToInt32(t["TagID"])) %> <% } %></p>
<table><tr><th>出发日期</th><th>班期</th><th>价格</th></tr>
<% foreach (DataRow p in Model.Data.Tables["L_DatePrice"].Rows) { %><tr><td><%= Convert.ToDateTime(p["GoOffDate"]).ToString("yyyy-M-d") %></td><td><%= p["DName"] %></td><td><%= p["price"] %></td></tr><% } %>
</table>
<ol><% foreach (DataRow j in Model.Data.Tables["L_Journey"].Rows) { %><li><%= j["Summary"] %> <%= j["Content"] %> 住：<%= j["Hotel"] %> 餐：<%= j["Dinner"] %></li><% } %></ol>
<p>费用包含：<%= l["Include"] %></p><p>费用不含：<%= l["NoInclude"] %></p><p>注意事项：<%= l["Note"] %></p>
<p><a href="/yuding/<%= mainTagID > 0 && TagEntity.ISChuJing(TagEntity.Get(mainTagID)) ? 18 : 6 %>_<%= id %>?StartOff=<%= ViewData["GoOffDate"] %>">预订</a>
<a href="<%= Model.ShopUrl.LinePrint(l["UrlTypeID"], id) %>">打印行程</a>
<a href="?action=dataprice&amp;month=<%= ViewData["GoOffDate"].ToString().Substring(0, ViewData["GoOffDate"].ToString().LastIndexOf('-')) %>">班期价格</a></p>
<form action="" method="get"><input type="hidden" name="action" value="SendMain" />邮箱<input name="email" /><input type="submit" value="发送给朋友" /></form>
<form action="/xianlu/getjson?action=comment&amp;LineID=<%= id %>&amp;IsPraise=1" method="post"><input name="remark" /><input type="submit" value="点赞评论" /></form>
</body>
</html>
