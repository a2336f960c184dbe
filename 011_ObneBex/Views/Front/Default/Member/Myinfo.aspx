<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel<DataTable>>" %>
<% DataRow dr = Model.Data.Rows[0]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我的资料_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>我的资料 <%= Html.Encode(dr["Mobile"]) %></h1>
<form method="post" action="/member/Myinfo">
<p>姓名 <input name="name" value="<%= Html.Encode(dr["name"]) %>" /> 性别 <select name="sex"><%= Model.GetSexOption(dr["sex"]) %></select> 生日 <input name="birthDay" value="<%= Html.Encode(dr["birthDay"]) %>" /></p>
<p>证件 <select name="CardID"><%= Model.CardTypeOption(dr["CardID"]) %></select> <input name="CardTxt" value="<%= Html.Encode(dr["CardTxt"]) %>" /></p>
<% foreach (string f in new[] { "Phone", "Fax", "QQ", "Email", "MSN", "Address", "PostCode" }) { %>
<p><%= f %> <input name="<%= f %>" value="<%= Html.Encode(dr[f]) %>" /></p>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
<form method="get" action="/member/Myinfo"><input type="hidden" name="a" value="SendValidate" />新手机 <input name="newMobile" /> <input type="submit" value="发送验证码" /></form>
<form method="get" action="/member/Myinfo"><input type="hidden" name="a" value="CheckValidate" />验证码 <input name="validate" /> <input type="submit" value="更换手机" /></form>
</body>
</html>
