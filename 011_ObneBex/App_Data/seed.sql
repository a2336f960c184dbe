INSERT INTO S_View(ViewID,ViewName,ViewDir,AdViewID,ViewTypeID,Remark) VALUES(1,'电脑版','Default',NULL,1,NULL);
INSERT INTO S_View(ViewID,ViewName,ViewDir,AdViewID,ViewTypeID,Remark) VALUES(2,'手机版','Mobile',NULL,2,NULL);
INSERT INTO S_Shop(ShopID,ShopName,ShopDomain,ViewID,MobileDomain,MobileViewID,GroupID,TitleName,Mobile,Mail,CityID,UrlTypeID,TopShopID,BrandName,DefaultPhone,CJPhone,VisaPhone,FullName,HotelPageSize,ArticlePageSize,LinePageSize,UrlCityTypeID,LineSiteMap,YachtSiteMap,HotelSiteMap,ArticleSiteMap,VisaSiteMap,FlightSiteMap,OrderID,ICOUrl)
 VALUES(1,'旅游网','localhost',1,'m.localhost',2,1,'旅游网','','site@localhost',0,1,0,'旅游网','400-000-0000','400-000-0000','400-000-0000','旅游网',10,10,10,0,0,0,0,0,0,0,0,'favicon.ico');
INSERT INTO D_Config(SiteUrl,WebName,Version,SmtpServer,senderMail,senderUser,SenderPassword) VALUES('http://localhost:8080/','旅游网','1','127.0.0.1:2525','site@localhost','site@localhost','password');
INSERT INTO D_TagFlag(TFID,TFName,OrderID) VALUES(1,'目的地',1),(6,'景点',6),(7,'主题',7),(8,'景区',8),(12,'专题',12);
INSERT INTO D_Tag(TagID,PinYin,TagName,TopTagID,OrderID,Depth,TFID,ABCIndex,ChildCount) VALUES
 (2,'guonei','国内',432,0,1,1,'gn',1),
 (38,'zhuti','主题',0,0,1,7,'zt',0),
 (432,'mudidi','目的地',0,0,1,1,'mdd',2),
 (433,'chujing','出境',432,0,1,1,'cj',1),
 (434,'yazhou','亚洲',433,0,1,1,'yz',0),
 (458,'zhoubian','周边',2,0,1,1,'zb',0),
 (710,'shifadi','始发地',0,0,1,1,'sfd',0),
 (718,'jiaotong','交通工具',0,0,1,1,'jtgj',0);
INSERT INTO A_State(StateID,StateName) VALUES(1,'正常'),(5,'删除');
INSERT INTO L_State(StateID,StateName) VALUES(1,'正常'),(2,'下线'),(5,'待审核'),(6,'删除');
INSERT INTO G_State(StateID,StateName) VALUES(1,'已处理'),(2,'已回复'),(3,'未处理');
INSERT INTO P_State(StateID,StateName) VALUES(1,'正常'),(2,'隐藏');
INSERT INTO V_State(StateID,StateName,OrderID) VALUES(0,'过期',0),(1,'正常',1);
INSERT INTO H_Star(StarID,StarName) VALUES(1,'一星级'),(2,'二星级'),(3,'三星级'),(4,'四星级'),(5,'五星级');
INSERT INTO Y_Star(StarID,StarName) VALUES(1,'一星级'),(2,'二星级'),(3,'三星级'),(4,'四星级'),(5,'五星级');
INSERT INTO H_PayType(PayTypeID,PTName) VALUES(1,'前台现付'),(2,'预付');
INSERT INTO L_ShowView(ShowView,ViewName) VALUES('Show','默认');
INSERT INTO S_ContactType(CTypeID,CTypeName) VALUES(1,'客服'),(2,'销售');
INSERT INTO S_SEOType(TypeID,TypeName,IsTag,OrderID,URLRule) VALUES(2,'线路列表',1,0,'^/xianlu/');
INSERT INTO AS_Type(TypeCode,TypeName,OrderID) VALUES('zc','在线',7),('sd','下线',6),('yf','有房',5),('yx','有效',4),('df','得分',3),('ll','浏览',2),('sc','删除',1);
INSERT INTO AS_Category(CategoryCode,CategoryName,OrderID) VALUES('gn','国内',5),('cj','出境',4),('sx','三峡游船',3),('yl','邮轮',2),('ly','留言',1);
