<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<ObneBex.SYS.ViewModel.ViewOpModel>" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>更新采购部商品价格</title></head>
<body>
<h1>更新采购部商品价格</h1>
<p><a href="PriceControl.aspx?a=pricecontrol">更新全部有变动的商品</a></p>
<form method="get" action="PriceControl.aspx">
<input type="hidden" name="a" value="pricecontrol" />
<p>商品类型 <select name="ProductTypeID"><option value="1">线路</option><option value="2">邮轮</option></select>
 商品ID <input name="WProductID" /> <input type="submit" value="更新此商品" /></p>
</form>
</body>
</html>
