CREATE TABLE A_Article(
 ArticleID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 AddTime datetime DEFAULT (datetime('now','localtime')),
 ArticleScore float DEFAULT 0,
 ATitle nvarchar(500) COLLATE NOCASE,
 Author nvarchar(100) COLLATE NOCASE,
 ClassID int,
 Content ntext COLLATE NOCASE,
 description ntext COLLATE NOCASE,
 Editor nvarchar(100) COLLATE NOCASE,
 GoToUrl nvarchar(500) COLLATE NOCASE,
 Hits int DEFAULT 0,
 InfoFrom nvarchar(100) COLLATE NOCASE,
 keywords nvarchar(500) COLLATE NOCASE,
 OrderID int DEFAULT 0,
 PicUrl nvarchar(500) COLLATE NOCASE,
 remark1 nvarchar(500) COLLATE NOCASE,
 remark2 nvarchar(500) COLLATE NOCASE,
 remark3 nvarchar(500) COLLATE NOCASE,
 SimHash bigint,
 Similarity float,
 StateID int,
 TagID int,
 Template nvarchar(100) COLLATE NOCASE,
 title nvarchar(500) COLLATE NOCASE,
 TitleColor nvarchar(50) COLLATE NOCASE,
 UpdateTime datetime DEFAULT (datetime('now','localtime')),
 UrlTypeID int);
CREATE TABLE A_ArticleKey(
 ArticleID int,
 wordCode bigint,
 wordLength int);
CREATE TABLE A_AToT(
 ArticleID int,
 TagID int);
CREATE TABLE A_Class(
 ClassID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 ClassTemplate nvarchar(100) COLLATE NOCASE,
 CName nvarchar(100) COLLATE NOCASE,
 ContentTemplate nvarchar(500) COLLATE NOCASE,
 description ntext COLLATE NOCASE,
 keywords nvarchar(500) COLLATE NOCASE,
 mainClassID int,
 OrderID int DEFAULT 0,
 PinYin nvarchar(100) COLLATE NOCASE,
 ShopID int,
 title nvarchar(500) COLLATE NOCASE,
 TopClassID int);
CREATE TABLE A_Comment(
 CommentID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 ArticleID int,
 CommentDate datetime DEFAULT (datetime('now','localtime')),
 IP nvarchar(50) COLLATE NOCASE,
 IsPraise int,
 remark ntext COLLATE NOCASE);
CREATE TABLE A_State(
 StateID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 StateName nvarchar(100) COLLATE NOCASE);
CREATE TABLE AD_Advertisement(
 ADID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 AdName nvarchar(100) COLLATE NOCASE,
 AdState int DEFAULT 0,
 Content ntext COLLATE NOCASE,
 IsLock bit DEFAULT 0,
 OrderID int DEFAULT 0,
 PlaceID int,
 ShopID int,
 TagID int,
 UpdateTime datetime DEFAULT (datetime('now','localtime')),
 UpdateUser nvarchar(200) COLLATE NOCASE);
CREATE TABLE AD_Group(
 GroupID int NOT NULL PRIMARY KEY,
 GroupName nvarchar(100) COLLATE NOCASE,
 ViewID int);
CREATE TABLE AD_Item(
 ADID int,
 ItemName nvarchar(100) COLLATE NOCASE,
 OrderID int DEFAULT 0,
 PicUrl nvarchar(500) COLLATE NOCASE,
 URL nvarchar(500) COLLATE NOCASE);
CREATE TABLE AD_Place(
 PlaceID int NOT NULL PRIMARY KEY,
 GroupID int,
 IsTagID bit,
 PlaceName nvarchar(100) COLLATE NOCASE,
 TypeID int);
CREATE TABLE AS_Analysis(
 ADate date,
 CategoryCode nvarchar(10) COLLATE NOCASE,
 Num int DEFAULT 0,
 SiteID int,
 TypeCode nvarchar(10) COLLATE NOCASE);
CREATE TABLE AS_Category(
 CategoryCode nvarchar(10) COLLATE NOCASE NOT NULL PRIMARY KEY,
 CategoryName nvarchar(100) COLLATE NOCASE,
 OrderID int DEFAULT 0);
CREATE TABLE AS_Hash(
 HashKey nvarchar(100) COLLATE NOCASE NOT NULL PRIMARY KEY);
CREATE TABLE AS_Product(
 ADate datetime DEFAULT (datetime('now','localtime')),
 CategoryCode nvarchar(10) COLLATE NOCASE,
 ip nvarchar(50) COLLATE NOCASE,
 ProductID int);
CREATE TABLE AS_Search(
 SearchID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 IP nvarchar(50) COLLATE NOCASE,
 Referer nvarchar(500) COLLATE NOCASE,
 SearchDate datetime DEFAULT (datetime('now','localtime')),
 SearchKey nvarchar(100) COLLATE NOCASE,
 ShopID int);
CREATE TABLE AS_SearchNum(
 SearchKeyID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 GoToUrl nvarchar(500) COLLATE NOCASE,
 Num int DEFAULT 0,
 SearchKey nvarchar(100) COLLATE NOCASE);
CREATE TABLE AS_Type(
 TypeCode nvarchar(10) COLLATE NOCASE NOT NULL PRIMARY KEY,
 TypeName nvarchar(100) COLLATE NOCASE,
 OrderID int DEFAULT 0);
CREATE TABLE C_Area(
 AreaID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 area nvarchar(100) COLLATE NOCASE,
 AreaName nvarchar(100) COLLATE NOCASE,
 father int,
 OrderID int DEFAULT 0);
CREATE TABLE C_Brand(
 BrandID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 BannerLogoUrl nvarchar(500) COLLATE NOCASE,
 BrandName nvarchar(100) COLLATE NOCASE,
 Description ntext COLLATE NOCASE,
 LogoUrl nvarchar(500) COLLATE NOCASE,
 minLogoUrl nvarchar(500) COLLATE NOCASE,
 OrderID int DEFAULT 0,
 ShopID int);
CREATE TABLE C_CarRental(
 CarRentalID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 CarRentalName nvarchar(100) COLLATE NOCASE,
 RegionID int,
 ShopID int,
 OrderID int DEFAULT 0);
CREATE TABLE C_City(
 CityID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 city nvarchar(100) COLLATE NOCASE,
 CityName nvarchar(100) COLLATE NOCASE,
 father int,
 OrderID int DEFAULT 0,
 TagID int);
CREATE TABLE C_Country(
 CountryID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 CnName nvarchar(100) COLLATE NOCASE,
 ShortName nvarchar(100) COLLATE NOCASE);
CREATE TABLE C_Cruise(
 CruiseID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 Banner nvarchar(500) COLLATE NOCASE,
 BrandID int,
 Capacity int,
 CatenaID int,
 CruiseName nvarchar(100) COLLATE NOCASE,
 Decks int,
 DecorationT nvarchar(100) COLLATE NOCASE,
 Description ntext COLLATE NOCASE,
 EName nvarchar(100) COLLATE NOCASE,
 FirstDate nvarchar(50) COLLATE NOCASE,
 Length nvarchar(100) COLLATE NOCASE,
 OrderID int DEFAULT 0,
 PicUrl nvarchar(500) COLLATE NOCASE,
 RoomNum int,
 Speed nvarchar(100) COLLATE NOCASE,
 Tonnage nvarchar(100) COLLATE NOCASE,
 Voltage nvarchar(100) COLLATE NOCASE,
 Width nvarchar(100) COLLATE NOCASE);
CREATE TABLE C_DatePrice(
 Cost money,
 GoOffDate datetime,
 IsSpecials bit,
 LineID int,
 MarketPrice money,
 Price money,
 RemainNum int,
 RoomID int);
CREATE TABLE C_Extended(
 ExtendedID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 CruiseID int,
 Description ntext COLLATE NOCASE,
 EName nvarchar(100) COLLATE NOCASE,
 ExtendedName nvarchar(100) COLLATE NOCASE,
 OrderID int DEFAULT 0,
 PicUrl nvarchar(500) COLLATE NOCASE);
CREATE TABLE C_Line(
 LineID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 AreaID int,
 CityID int,
 CruiseID int,
 Description ntext COLLATE NOCASE,
 Include ntext COLLATE NOCASE,
 LineName nvarchar(100) COLLATE NOCASE,
 NoInclude ntext COLLATE NOCASE,
 Note ntext COLLATE NOCASE,
 OrderID int DEFAULT 0,
 PicUrl nvarchar(500) COLLATE NOCASE,
 Sales nvarchar(100) COLLATE NOCASE,
 Visa nvarchar(100) COLLATE NOCASE);
CREATE TABLE C_Pic(
 PicID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 CruiseID int,
 OrderID int DEFAULT 0,
 PicName nvarchar(500) COLLATE NOCASE,
 Url nvarchar(500) COLLATE NOCASE);
CREATE TABLE C_Province(
 provinceID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 province nvarchar(100) COLLATE NOCASE);
CREATE TABLE C_Room(
 RoomID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 CabinSize nvarchar(100) COLLATE NOCASE,
 CruiseID int,
 Description ntext COLLATE NOCASE,
 EName nvarchar(100) COLLATE NOCASE,
 Floor nvarchar(100) COLLATE NOCASE,
 OrderID int DEFAULT 0,
 PEffect nvarchar(100) COLLATE NOCASE,
 PeopleNum int,
 PFlat nvarchar(100) COLLATE NOCASE,
 RFacility nvarchar(100) COLLATE NOCASE,
 RoomName nvarchar(100) COLLATE NOCASE);
CREATE TABLE C_Route(
 RouteID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 Arrive nvarchar(100) COLLATE NOCASE,
 Days int,
 Description ntext COLLATE NOCASE,
 LineID int,
 OrderID int DEFAULT 0,
 RouteName nvarchar(100) COLLATE NOCASE,
 Sail nvarchar(100) COLLATE NOCASE,
 TagID int);
CREATE TABLE D_Config(
 senderMail nvarchar(100) COLLATE NOCASE,
 SenderPassword nvarchar(100) COLLATE NOCASE,
 senderUser nvarchar(200) COLLATE NOCASE,
 SiteUrl nvarchar(500) COLLATE NOCASE,
 SmtpServer nvarchar(200) COLLATE NOCASE,
 Version nvarchar(200) COLLATE NOCASE,
 WebName nvarchar(100) COLLATE NOCASE);
CREATE TABLE D_Contact(
 ContactID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 Content ntext COLLATE NOCASE,
 CType nvarchar(100) COLLATE NOCASE,
 OrderID int DEFAULT 0,
 Readme ntext COLLATE NOCASE);
CREATE TABLE D_Suppliers(
 SID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 ABCIndex nvarchar(100) COLLATE NOCASE,
 Address nvarchar(500) COLLATE NOCASE,
 SName nvarchar(100) COLLATE NOCASE);
CREATE TABLE D_Tag(
 TagID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 ABCIndex nvarchar(100) COLLATE NOCASE,
 ChildCount int DEFAULT 0,
 Depth int DEFAULT 0,
 EName nvarchar(100) COLLATE NOCASE,
 OrderID int DEFAULT 0,
 PinYin nvarchar(100) COLLATE NOCASE,
 TagName nvarchar(100) COLLATE NOCASE,
 TFID int DEFAULT 0,
 TopTagID int DEFAULT 0);
CREATE TABLE D_Tag_Map(
 TagID int NOT NULL PRIMARY KEY,
 Longitude float,
 WeiDegree float,
 Zoom int);
CREATE TABLE D_TagFlag(
 TFID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 TFName nvarchar(100) COLLATE NOCASE,
 OrderID int DEFAULT 0);
CREATE TABLE D_TaskLog(
 LogTime datetime DEFAULT (datetime('now','localtime')),
 TaskKey nvarchar(100) COLLATE NOCASE);
CREATE TABLE D_TToT(
 OrderID int DEFAULT 0,
 SubTagID int,
 TagID int);
CREATE TABLE D_Update(
 UpdateTime datetime DEFAULT (datetime('now','localtime')));
CREATE TABLE F_Airways(
 AirwaysID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 AirwaysName nvarchar(100) COLLATE NOCASE);
CREATE TABLE F_Flight(
 FlightID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 AircraftType nvarchar(100) COLLATE NOCASE,
 AirwaysID int,
 ArrivalAirport nvarchar(100) COLLATE NOCASE,
 ArrivalTagID int,
 ArrivalTime nvarchar(100) COLLATE NOCASE,
 DepartureAirport nvarchar(100) COLLATE NOCASE,
 DepartureTagID int,
 DepartureTime nvarchar(100) COLLATE NOCASE,
 FlightCode nvarchar(100) COLLATE NOCASE,
 Schedule nvarchar(100) COLLATE NOCASE);
CREATE TABLE F_Package(
 PackageID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 ArrivalTagID int,
 defaultprice money,
 DepartureTagID int,
 OrderID int DEFAULT 0,
 PackageName nvarchar(100) COLLATE NOCASE,
 PackageTypeID int,
 ShopID int,
 Tax money);
CREATE TABLE F_PackageType(
 PackageTypeID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 PackageTypeName nvarchar(100) COLLATE NOCASE);
CREATE TABLE F_PF(
 DayNum int,
 FlightID int,
 OrderID int DEFAULT 0,
 PackageID int);
CREATE TABLE G_GuestBook(
 GBID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 BookDate datetime DEFAULT (datetime('now','localtime')),
 BookIP nvarchar(50) COLLATE NOCASE,
 Content ntext COLLATE NOCASE,
 FromUrl nvarchar(500) COLLATE NOCASE,
 Mail nvarchar(100) COLLATE NOCASE,
 Moble nvarchar(100) COLLATE NOCASE,
 Name nvarchar(100) COLLATE NOCASE,
 ReBookDate datetime,
 ReContent ntext COLLATE NOCASE,
 ShopID int,
 StateID int,
 TagID int DEFAULT 0,
 UpdateDate datetime,
 url nvarchar(500) COLLATE NOCASE);
CREATE TABLE G_Guide(
 GuideID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 GuideName nvarchar(100) COLLATE NOCASE,
 OrderID int DEFAULT 0,
 SiteID int);
CREATE TABLE G_Price(
 PriceID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 GuideID int,
 Price money);
CREATE TABLE G_Sights(
 GuideID int,
 SightsID int);
CREATE TABLE G_State(
 StateID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 StateName nvarchar(100) COLLATE NOCASE);
CREATE TABLE H_Area(
 AreaID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 AreaName nvarchar(100) COLLATE NOCASE,
 PinYin nvarchar(100) COLLATE NOCASE);
CREATE TABLE H_Hotel(
 HotelID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 AddDate datetime DEFAULT (datetime('now','localtime')),
 Address nvarchar(500) COLLATE NOCASE,
 AreaID int,
 Breakfast nvarchar(100) COLLATE NOCASE,
 Broadband nvarchar(100) COLLATE NOCASE,
 Content ntext COLLATE NOCASE,
 description ntext COLLATE NOCASE,
 Detail ntext COLLATE NOCASE,
 EName nvarchar(100) COLLATE NOCASE,
 Facility ntext COLLATE NOCASE,
 HotelName nvarchar(100) COLLATE NOCASE,
 Hits int DEFAULT 0,
 IsHangUp bit,
 keywords nvarchar(500) COLLATE NOCASE,
 Longitude float,
 OrderID int DEFAULT 0,
 PayTypeID int,
 PicUrl nvarchar(500) COLLATE NOCASE,
 Price money,
 RoomNum int,
 Service ntext COLLATE NOCASE,
 ShopID int,
 StarID int,
 StateID int,
 TagID int,
 title nvarchar(500) COLLATE NOCASE,
 Traffic ntext COLLATE NOCASE,
 WeiDegree float);
CREATE TABLE H_PayType(
 PayTypeID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 PTName nvarchar(100) COLLATE NOCASE);
CREATE TABLE H_Pic(
 PicID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 HotelID int,
 OrderID int DEFAULT 0,
 PicName nvarchar(500) COLLATE NOCASE,
 RoomID int,
 Url nvarchar(500) COLLATE NOCASE);
CREATE TABLE H_Room(
 RoomID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 BedType nvarchar(100) COLLATE NOCASE,
 Breakfast nvarchar(100) COLLATE NOCASE,
 Broadband nvarchar(100) COLLATE NOCASE,
 Cost money,
 HotelID int,
 ListingPrice money,
 OrderID int DEFAULT 0,
 Price money,
 PriceInto money,
 RoomName nvarchar(100) COLLATE NOCASE);
CREATE TABLE H_Star(
 StarID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 StarName nvarchar(100) COLLATE NOCASE);
CREATE TABLE invokeuser(
 InvokeUserID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 UserName nvarchar(100) COLLATE NOCASE,
 UserPwd nvarchar(200) COLLATE NOCASE);
CREATE TABLE L_Comment(
 CommentID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 CommentDate datetime DEFAULT (datetime('now','localtime')),
 IP nvarchar(50) COLLATE NOCASE,
 IsPraise int,
 LineID int,
 remark ntext COLLATE NOCASE);
CREATE TABLE L_DatePrice(
 Cost money,
 DegreeID int,
 GoOffDate datetime,
 IsSpecials bit,
 LineID int,
 MarketPrice money,
 Price money,
 RemainNum int);
CREATE TABLE L_Degree(
 DegreeID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 DName nvarchar(100) COLLATE NOCASE,
 LineID int,
 OrderID int DEFAULT 0,
 Readme ntext COLLATE NOCASE,
 RoomID int);
CREATE TABLE L_Journey(
 Content ntext COLLATE NOCASE,
 DateOrderID int,
 Dinner ntext COLLATE NOCASE,
 Hotel nvarchar(100) COLLATE NOCASE,
 LineID int,
 Summary ntext COLLATE NOCASE);
CREATE TABLE L_JourneyPic(
 DateOrderID int,
 LineID int,
 OrderID int DEFAULT 0,
 PicTitle nvarchar(500) COLLATE NOCASE,
 PicUrl nvarchar(500) COLLATE NOCASE);
CREATE TABLE L_Line(
 LineID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 Additional ntext COLLATE NOCASE,
 AddTime datetime DEFAULT (datetime('now','localtime')),
 CityID int,
 Days int,
 DaysOrderID int DEFAULT 0,
 DefaultPrice money DEFAULT 0,
 DefaultPrice2 money DEFAULT 0,
 description ntext COLLATE NOCASE,
 ExtPrice nvarchar(100) COLLATE NOCASE,
 GoOffDateStr nvarchar(1000) COLLATE NOCASE,
 Hits int DEFAULT 0,
 Include ntext COLLATE NOCASE,
 IsConfirm bit,
 IsSpecials bit DEFAULT 0,
 IsTour bit,
 jtTagIDs nvarchar(1000) COLLATE NOCASE,
 keywords nvarchar(500) COLLATE NOCASE,
 LineScore int DEFAULT 0,
 LTitle nvarchar(500) COLLATE NOCASE,
 MainTagID int,
 MyRemark ntext COLLATE NOCASE,
 NoInclude ntext COLLATE NOCASE,
 Note ntext COLLATE NOCASE,
 PicUrl nvarchar(500) COLLATE NOCASE,
 PicUrl2 nvarchar(500) COLLATE NOCASE,
 PresetDay int,
 RegionID int DEFAULT 0,
 Remark ntext COLLATE NOCASE,
 SELRABEXProductID int DEFAULT 0,
 SELRABEXUpdateTime datetime,
 SeoText ntext COLLATE NOCASE,
 ShopID int,
 ShowView nvarchar(50) COLLATE NOCASE,
 SimpleJourney bit,
 StateID int,
 Subhead nvarchar(500) COLLATE NOCASE,
 Subhead2 nvarchar(500) COLLATE NOCASE,
 sxTagIDs nvarchar(1000) COLLATE NOCASE,
 title nvarchar(500) COLLATE NOCASE,
 TopTagID int DEFAULT 0,
 UpDateTime datetime DEFAULT (datetime('now','localtime')),
 UpDateUserName nvarchar(100) COLLATE NOCASE,
 UrlTypeID int,
 UserName nvarchar(100) COLLATE NOCASE,
 WebDescription ntext COLLATE NOCASE,
 ztTagIDs nvarchar(1000) COLLATE NOCASE);
CREATE TABLE L_LToP(
 LineID int,
 OrderID int DEFAULT 0,
 PicID int);
CREATE TABLE L_LToT(
 LineID int,
 MainOrderID int,
 OrderID int DEFAULT 0,
 TagID int);
CREATE TABLE L_Seller(
 SellerID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 SellerName nvarchar(100) COLLATE NOCASE);
CREATE TABLE L_ShowView(
 ShowView nvarchar(50) COLLATE NOCASE NOT NULL PRIMARY KEY,
 ViewName nvarchar(100) COLLATE NOCASE);
CREATE TABLE L_State(
 StateID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 StateName nvarchar(100) COLLATE NOCASE);
CREATE TABLE L_SToL(
 LineID int,
 OrderID int DEFAULT 0,
 SID int);
CREATE TABLE M_Map(
 MID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 Longitude float,
 MName nvarchar(100) COLLATE NOCASE,
 WeiDegree float,
 Zoom int);
CREATE TABLE M_MToT(
 MID int,
 TagID int);
CREATE TABLE P_GPic(
 GPID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 AddTime datetime DEFAULT (datetime('now','localtime')),
 Author nvarchar(100) COLLATE NOCASE,
 description ntext COLLATE NOCASE,
 Editor nvarchar(100) COLLATE NOCASE,
 GPName nvarchar(100) COLLATE NOCASE,
 Hits int DEFAULT 0,
 InfoFrom nvarchar(100) COLLATE NOCASE,
 keywords nvarchar(500) COLLATE NOCASE,
 PicUrl nvarchar(500) COLLATE NOCASE,
 SightsID int DEFAULT 0,
 SiteID int DEFAULT 1,
 StateID int,
 TagID int,
 title nvarchar(500) COLLATE NOCASE,
 UpdateTime datetime,
 UserName nvarchar(100) COLLATE NOCASE);
CREATE TABLE P_Pic(
 PicID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 GPID int,
 OrderID int DEFAULT 0,
 Pdescription nvarchar(500) COLLATE NOCASE,
 PicHeight int DEFAULT 0,
 picwidth int DEFAULT 0,
 PName nvarchar(100) COLLATE NOCASE,
 UpdateDate datetime,
 UploadDate datetime DEFAULT (datetime('now','localtime')),
 UploadUserName nvarchar(100) COLLATE NOCASE,
 Url nvarchar(500) COLLATE NOCASE,
 UserName nvarchar(100) COLLATE NOCASE);
CREATE TABLE P_State(
 StateID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 StateName nvarchar(100) COLLATE NOCASE);
CREATE TABLE S_Book(
 SessionID nvarchar(50) COLLATE NOCASE NOT NULL PRIMARY KEY,
 BookDate datetime DEFAULT (datetime('now','localtime')),
 BsnID int,
 CName nvarchar(100) COLLATE NOCASE,
 CPhone nvarchar(100) COLLATE NOCASE,
 IP nvarchar(50) COLLATE NOCASE,
 Number int,
 PriceCount money,
 Product nvarchar(500) COLLATE NOCASE,
 ProductUrl nvarchar(500) COLLATE NOCASE,
 ShopID int,
 StartOff nvarchar(100) COLLATE NOCASE);
CREATE TABLE S_Contact(
 ContactID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 CTypeID int,
 Name nvarchar(100) COLLATE NOCASE,
 OrderID int DEFAULT 0,
 Phone nvarchar(100) COLLATE NOCASE,
 QQ nvarchar(100) COLLATE NOCASE,
 ShopID int);
CREATE TABLE S_ContactType(
 CTypeID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 CTypeName nvarchar(100) COLLATE NOCASE);
CREATE TABLE S_SEO(
 SEOID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 Description ntext COLLATE NOCASE,
 H1 nvarchar(100) COLLATE NOCASE,
 KeyWord nvarchar(500) COLLATE NOCASE,
 ShopID int,
 TagID int,
 Title nvarchar(500) COLLATE NOCASE,
 TypeID int);
CREATE TABLE S_SEOTag(
 SEOID int,
 TagID int);
CREATE TABLE S_SEOType(
 TypeID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 IsTag bit,
 OrderID int DEFAULT 0,
 TypeName nvarchar(100) COLLATE NOCASE,
 URLRule nvarchar(500) COLLATE NOCASE);
CREATE TABLE S_Shop(
 ShopID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 Address nvarchar(500) COLLATE NOCASE,
 Advantage ntext COLLATE NOCASE,
 AreaCode nvarchar(100) COLLATE NOCASE,
 ArticlePageSize int,
 ArticleSiteMap bit,
 ATiTles ntext COLLATE NOCASE,
 BrandName nvarchar(100) COLLATE NOCASE,
 CityID int,
 CJPhone nvarchar(100) COLLATE NOCASE,
 DefaultPhone nvarchar(100) COLLATE NOCASE,
 FlightSiteMap bit,
 FullName nvarchar(100) COLLATE NOCASE,
 GroupID int,
 HeadWord ntext COLLATE NOCASE,
 HotelPageSize int,
 HotelSiteMap bit,
 ICOUrl nvarchar(500) COLLATE NOCASE,
 License ntext COLLATE NOCASE,
 LicensePic nvarchar(500) COLLATE NOCASE,
 LinePageSize int,
 LineSiteMap bit,
 LYMsgUser nvarchar(200) COLLATE NOCASE,
 Mail nvarchar(100) COLLATE NOCASE,
 Mobile nvarchar(100) COLLATE NOCASE,
 MobileDomain nvarchar(500) COLLATE NOCASE,
 MobileViewID int,
 OrderID int DEFAULT 0,
 PermitPic nvarchar(500) COLLATE NOCASE,
 SeoText ntext COLLATE NOCASE,
 ShopDomain nvarchar(500) COLLATE NOCASE,
 ShopName nvarchar(100) COLLATE NOCASE,
 TitleName nvarchar(500) COLLATE NOCASE,
 TopShopID int,
 UrlCityTypeID int,
 UrlTypeID int,
 ViewID int,
 ViewTagIDs nvarchar(1000) COLLATE NOCASE,
 VisaPhone nvarchar(100) COLLATE NOCASE,
 VisaSiteMap bit,
 YachtSiteMap bit);
CREATE TABLE S_Sights(
 SightsID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 JianPin nvarchar(100) COLLATE NOCASE,
 PinYin nvarchar(100) COLLATE NOCASE,
 SightsName nvarchar(100) COLLATE NOCASE);
CREATE TABLE S_View(
 ViewID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 AdViewID int,
 Remark ntext COLLATE NOCASE,
 ViewDir nvarchar(200) COLLATE NOCASE,
 ViewName nvarchar(100) COLLATE NOCASE,
 ViewTypeID int);
CREATE TABLE T_Tickets(
 TicketsID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 ListingPrice money,
 OrderID int DEFAULT 0,
 Price money,
 Remarks nvarchar(500) COLLATE NOCASE,
 SightsID int,
 SiteID int,
 TicketsName nvarchar(100) COLLATE NOCASE);
CREATE TABLE U_Logs(
 LogID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 classid nvarchar(200) COLLATE NOCASE,
 log_ip nvarchar(50) COLLATE NOCASE,
 LogIntro ntext COLLATE NOCASE,
 UserID int,
 LogTime datetime DEFAULT (datetime('now','localtime')));
CREATE TABLE V_Area(
 AreaID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 AreaName nvarchar(100) COLLATE NOCASE,
 OrderID int DEFAULT 0,
 PinYin nvarchar(100) COLLATE NOCASE);
CREATE TABLE V_Audition(
 AuditionID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 AuditionName nvarchar(100) COLLATE NOCASE,
 OrderID int DEFAULT 0);
CREATE TABLE V_Country(
 CountryID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 AreaID int,
 Country nvarchar(100) COLLATE NOCASE,
 CountryName nvarchar(100) COLLATE NOCASE,
 Depth int,
 Description ntext COLLATE NOCASE,
 EName nvarchar(100) COLLATE NOCASE,
 Intro ntext COLLATE NOCASE,
 Keywords nvarchar(500) COLLATE NOCASE,
 OrderID int DEFAULT 0,
 PicUrl nvarchar(500) COLLATE NOCASE,
 PinYin nvarchar(100) COLLATE NOCASE,
 SeoTitle nvarchar(500) COLLATE NOCASE);
CREATE TABLE V_CountryTag(
 CountryID int,
 TagID int);
CREATE TABLE V_Identity(
 BasicDocument ntext COLLATE NOCASE,
 IdentityDocument ntext COLLATE NOCASE,
 IdentityName nvarchar(100) COLLATE NOCASE,
 OrderID int DEFAULT 0,
 OtherDocument ntext COLLATE NOCASE,
 PropertyDocument ntext COLLATE NOCASE,
 VisaID int);
CREATE TABLE V_State(
 StateID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 OrderID int DEFAULT 0,
 StateName nvarchar(100) COLLATE NOCASE);
CREATE TABLE V_Type(
 TypeID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 OrderID int DEFAULT 0,
 PinYin nvarchar(100) COLLATE NOCASE,
 TypeName nvarchar(100) COLLATE NOCASE);
CREATE TABLE V_Visa(
 VisaID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 AuditionID int,
 BasicDocument ntext COLLATE NOCASE,
 CountryID int,
 Description ntext COLLATE NOCASE,
 Frequency nvarchar(100) COLLATE NOCASE,
 Keywords nvarchar(500) COLLATE NOCASE,
 ModelPicUrl nvarchar(500) COLLATE NOCASE,
 OrderID int DEFAULT 0,
 OtherDocument ntext COLLATE NOCASE,
 Price money,
 ProcessTime nvarchar(100) COLLATE NOCASE,
 PropertyDocument ntext COLLATE NOCASE,
 [Range] nvarchar(100) COLLATE NOCASE,
 Remind ntext COLLATE NOCASE,
 SeoTitle nvarchar(500) COLLATE NOCASE,
 StateID int,
 Stay nvarchar(100) COLLATE NOCASE,
 TypeID int,
 Validity nvarchar(100) COLLATE NOCASE,
 VisaName nvarchar(100) COLLATE NOCASE);
CREATE TABLE W_Weather(
 WeatherID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 CentralContent ntext COLLATE NOCASE,
 CentralID nvarchar(200) COLLATE NOCASE,
 IP138Content ntext COLLATE NOCASE,
 IP138Url nvarchar(500) COLLATE NOCASE,
 UpDateTime datetime,
 WeatherName nvarchar(100) COLLATE NOCASE);
CREATE TABLE W_WToT(
 TagID int,
 WeatherID int);
CREATE TABLE Y_Catena(
 CatenaID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 CatenaName nvarchar(100) COLLATE NOCASE,
 Content ntext COLLATE NOCASE,
 description ntext COLLATE NOCASE,
 DirName nvarchar(100) COLLATE NOCASE,
 EName nvarchar(100) COLLATE NOCASE,
 keywords nvarchar(500) COLLATE NOCASE,
 OrderID int DEFAULT 0,
 PicUrl nvarchar(500) COLLATE NOCASE,
 ShopID int,
 title nvarchar(500) COLLATE NOCASE);
CREATE TABLE Y_DTravel(
 DayNo int,
 Dinner ntext COLLATE NOCASE,
 Doing ntext COLLATE NOCASE,
 IsDown bit,
 YachtID int);
CREATE TABLE Y_Facility(
 YFID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 OrderID int DEFAULT 0,
 YFName nvarchar(100) COLLATE NOCASE);
CREATE TABLE Y_Nationality(
 YNID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 IsBase bit,
 OrderID int DEFAULT 0,
 ReadMe ntext COLLATE NOCASE,
 YachtID int,
 YPNName nvarchar(100) COLLATE NOCASE);
CREATE TABLE Y_Pic(
 PicID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 OrderID int DEFAULT 0,
 PicName nvarchar(500) COLLATE NOCASE,
 Url nvarchar(500) COLLATE NOCASE,
 YachtID int);
CREATE TABLE Y_Port(
 YPID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 OrderID int DEFAULT 0,
 YPName nvarchar(100) COLLATE NOCASE);
CREATE TABLE Y_Price(
 IsDown bit,
 Price money,
 Recommend bit,
 YachtID int,
 YDate datetime,
 YNID int,
 YRID int);
CREATE TABLE Y_Room(
 YRID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 CabinSize nvarchar(100) COLLATE NOCASE,
 IsBase bit,
 OrderID int DEFAULT 0,
 PEffect nvarchar(100) COLLATE NOCASE,
 PFlat nvarchar(100) COLLATE NOCASE,
 Quantity int,
 RBed nvarchar(100) COLLATE NOCASE,
 RFacility nvarchar(100) COLLATE NOCASE,
 RStructure nvarchar(100) COLLATE NOCASE,
 SellUnit nvarchar(100) COLLATE NOCASE,
 YachtID int,
 YRName nvarchar(100) COLLATE NOCASE);
CREATE TABLE Y_Sights(
 IsDown bit,
 SightsID int,
 YachtID int,
 YSOrderID int);
CREATE TABLE Y_Star(
 StarID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 StarName nvarchar(100) COLLATE NOCASE);
CREATE TABLE Y_SToL(
 OrderID int DEFAULT 0,
 SID int,
 YachtID int);
CREATE TABLE Y_Suppliers(
 OrderID int DEFAULT 0,
 SID int,
 YachtID int);
CREATE TABLE Y_Yacht(
 YachtID integer NOT NULL PRIMARY KEY AUTOINCREMENT,
 Activity ntext COLLATE NOCASE,
 CatenaID int,
 Decks int,
 DecorationT nvarchar(100) COLLATE NOCASE,
 description ntext COLLATE NOCASE,
 Dinner ntext COLLATE NOCASE,
 DownstreamTime nvarchar(100) COLLATE NOCASE,
 FullSize nvarchar(100) COLLATE NOCASE,
 keywords nvarchar(500) COLLATE NOCASE,
 Length nvarchar(100) COLLATE NOCASE,
 OrderID int DEFAULT 0,
 PicUrl nvarchar(500) COLLATE NOCASE,
 PriceReadMe ntext COLLATE NOCASE,
 Recommend bit,
 Service ntext COLLATE NOCASE,
 ShopID int,
 SiteID int DEFAULT 1,
 StarID int,
 SubTitle1 nvarchar(500) COLLATE NOCASE,
 SubTitle2 nvarchar(500) COLLATE NOCASE,
 title nvarchar(500) COLLATE NOCASE,
 Tonnage nvarchar(100) COLLATE NOCASE,
 UpstreamTime nvarchar(100) COLLATE NOCASE,
 Width nvarchar(100) COLLATE NOCASE,
 YachtName nvarchar(100) COLLATE NOCASE);
CREATE TABLE Y_YToT(
 IsDown bit,
 TagID int,
 YachtID int);
CREATE TABLE Y_YTOYF(
 YachtID int,
 YFID int);
CREATE TABLE Y_YTYP(
 IsDown bit,
 YachtID int,
 YPID int);
