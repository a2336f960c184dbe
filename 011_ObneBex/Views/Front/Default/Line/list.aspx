<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel<DataTable>>" %>
<%
    int tagID = (int)ViewData["tagID"], ztTagID = (int)ViewData["ztTagID"], day = (int)ViewData["day"], price = (int)ViewData["price"], page = (int)ViewData["page"];
    bool cj = ViewData["toptagid"].ToString() == "433";
    string dayStr = day <= 0 ? "" : cj ? (day == 4 ? "4z" : day == 9 ? "9a" : day.ToString()) : (day == 8 ? "8a" : day.ToString());
    int[] prices = cj ? new[] { 0, 1000, 2000, 3000, 5000, 10000, 1000000 } : new[] { 0, 500, 1000, 2000, 3000, 5000, 1000000 };
    bool p = price > 0 && price < prices.Length;
    DataSet ds = Model.serviceBLL.LineBLL.ListPage(Model.ShopEntity.LinePageSize.ToString(), page.ToString(), (string)ViewData["cityID"], "", tagID > 0 ? tagID.ToString() : "",
        ztTagID > 0 && ztTagID != tagID ? ztTagID.ToString() : "", dayStr, "", "", p ? prices[price - 1].ToString() : "", p ? prices[price].ToString() : "", "", (string)ViewData["goGoOffDate"], (string)ViewData["toGoOffDate"]);
    string city = (string)ViewData["startCity"], pinyin = tagID > 0 ? TagEntity.Get(tagID).PinYin : "all", zt = ztTagID > 0 && ztTagID != tagID ? TagEntity.Get(ztTagID).PinYin : "";
    string firstUrl = Model.ShopUrl.Index() + (city == "" ? "" : city + "/") + "xianlu/" + ViewData["parameter"];
%>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= ViewData["webTitle"] %></title><meta name="keywords" content="<%= ViewData["webKeyWord"] %>" /><meta name="description" content="<%= ViewData["webDescription"] %>" /></head>
<body>
<h1><%= ViewData["h1"] %></h1>
<p>天数：<% for (int d = 1; d <= 9; d++) { %><a href="<%= Model.ShopUrl.LineList(city, pinyin, d, price, zt, 1, (string)ViewData["GoOffDate"]) %>">d<%= d %></a> <% } %></p>
<p>价格：<% for (int i = 1; i < prices.Length; i++) { %><a href="<%= Model.ShopUrl.LineList(city, pinyin, day, i, zt, 1, (string)ViewData["GoOffDate"]) %>"><%= prices[i - 1] %>-<%= prices[i] %></a> <% } %></p>
<ul>
<% foreach (DataRow dr in ds.Tables[1].Rows) { %>
<li><a href="<%= Model.ShopUrl.LineShow(dr["UrlTypeID"], dr["LineID"]) %>"><%= dr["LTitle"] %></a> <%= dr["Days"] %>天 <%= dr["DefaultPrice"] %>元 <%= dr["GoOffDateStr"] %></li>
<% } %>
</ul>
<%= ObneBex.Front.Web.Controllers.Help.WebUI.Pagination(firstUrl + "/{0}", firstUrl, page, Model.ShopEntity.LinePageSize, Convert.ToInt32(ds.Tables[0].Rows[0][1]), 3) %>
</body>
</html>
