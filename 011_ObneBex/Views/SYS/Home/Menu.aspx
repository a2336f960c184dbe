<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewOpModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><base target="main" /><title>菜单</title></head>
<body>
<ul>
<li><a href="/sys/Home/Main.aspx">系统主页</a></li>
<li><a href="/sys/Article/List.aspx">文章</a> <a href="/sys/Article/ClassList.aspx">分类</a> <a href="/sys/Article/Comment.aspx">评论</a></li>
<li><a href="/sys/Tag/List.aspx">标签</a></li>
<li><a href="/sys/Hotel/List.aspx">酒店</a></li>
<li><a href="/sys/Cruise/List.aspx">邮轮</a> <a href="/sys/Cruise/Brand.aspx?a=list">品牌</a></li>
<li><a href="/sys/Yacht/List.aspx">游船</a> <a href="/sys/Yacht/Catena.aspx?a=list">系列</a></li>
<li><a href="/sys/Visa/List.aspx">签证</a> <a href="/sys/Visa/CountryList.aspx">国家</a></li>
<li><a href="/sys/Flight/List.aspx">机票</a> <a href="/sys/Flight/PackageList.aspx">套餐</a></li>
<li><a href="/sys/Pic/List.aspx">图片</a></li>
<li><a href="/sys/Advertisement/Group.aspx?a=listgroup">广告组</a> <a href="/sys/Advertisement/Place.aspx?a=listplace">广告位</a></li>
<li><a href="/sys/GuestBook/List.aspx">留言</a></li>
<li><a href="/sys/Map/List.aspx">地图</a></li>
<li><a href="/sys/SEO/List.aspx">SEO</a></li>
<li><a href="/sys/Weather/List.aspx">天气</a></li>
<li><a href="/sys/Analysis/List.aspx">统计</a></li>
<li><a href="/sys/Mail/Send.aspx">邮件</a></li>
<li><a href="/sys/Shop/Index.aspx">站点</a> <a href="/sys/Shop/ViewList.aspx">模板</a> <a href="/sys/Shop/ContactList.aspx">联系</a> <a href="/sys/Shop/FileList.aspx">文件</a></li>
<li><a href="/sys/User/List.aspx">用户</a></li>
<li><a href="/sys/Home/LogsList.aspx">操作日志</a> <a href="/sys/Home/OneRecord.aspx?tb=D_Config">配置</a></li>
<li><form action="/sys/Item/List.aspx">数据表 <input name="tb" size="8" /> <input type="submit" value="打开" /></form></li>
</ul>
</body>
</html>
