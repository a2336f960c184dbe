<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ViewModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员中心_<%= Model.ShopEntity.TitleName %></title></head>
<body>
<h1>会员中心</h1>
<p><a href="/member/orderList">我的订单</a> <a href="/member/Myinfo">我的资料</a> <a href="/member/SetPassword">修改密码</a> <a href="/member/PrepaidCard">储值卡</a> <a href="/member/ZiXun">咨询</a> <a href="/member/login?a=loginOut">退出</a></p>
</body>
</html>
