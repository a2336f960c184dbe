<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewOpModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>后台管理</title></head>
<body>
<p>后台管理 · <%: Model.WebSafe.UserLoginCookes.UserName %>
 · <a href="/sys/Home/Login.aspx?action=exit" onclick="var x=new XMLHttpRequest();x.open('GET',this.href,false);x.send();location='/sys/Home/Login.aspx';return false;">退出</a></p>
<% System.Data.DataTable shops = Model.ShopBLL.ListPage("100", "1").Tables[1]; %>
<script>if (document.cookie.indexOf('ShopID=') < 0) document.cookie = 'ShopID=<%: shops.Rows.Count > 0 ? shops.Rows[0]["ShopID"] : "" %>;path=/';</script>
<p>分站：<select onchange="document.cookie='ShopID='+this.value+';path=/';frames['main'].location.reload();">
<% foreach (System.Data.DataRow r in shops.Rows) { %><option value="<%: r["ShopID"] %>"<%= r["ShopID"].ToString() == Model.ShopBLL.ShopID ? " selected" : "" %>><%: r["ShopName"] %></option><% } %>
</select></p>
<iframe src="/sys/Home/Menu.aspx" width="200" height="600"></iframe>
<iframe name="main" src="/sys/Home/Main.aspx" width="900" height="600"></iframe>
</body>
</html>
