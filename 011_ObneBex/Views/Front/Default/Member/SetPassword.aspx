<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel<DataTable>>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改密码_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>修改密码</h1>
<form method="post" action="/member/SetPassword">
<p>旧密码 <input type="password" name="oldPW" /></p>
<p>新密码 <input type="password" name="MemberPW" /></p>
<p><input type="submit" value="修改" /></p>
</form>
</body>
</html>
