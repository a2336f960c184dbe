/*
 * End-to-end checks of the front-site browse pages: each test writes its own rows into the site
 * database, requests pages through a Site client, and asserts on status codes and HTML or JSON
 * fragments. Unique letter-only names from L() keep one test's rows apart from the others' rows in
 * the same database, so assertions can look for a name instead of exact counts. Where a page shows
 * a total over all rows, the test reads the same count with SQL first. Id, Get200, Is404 and small
 * insert helpers are shared by every test.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace ObneBex.Tests
{
    /// <summary>
    /// F13/F14/F15/F16/F18/F19/F23 前台浏览：文章、景点、游船、酒店、签证、邮轮、留言板（数据由测试写入网站库）
    /// </summary>
    public class FrontBrowseTests
    {
        /// <summary>只含字母的唯一名（路由要求拼音为字母）</summary>
        internal static string L() { return new string(Guid.NewGuid().ToString("n").Substring(0, 10).Select(c => (char)('a' + Convert.ToInt32(c.ToString(), 16))).ToArray()); }

        /// <summary>
        /// The trailing select makes the SQL batch return the key of the row just inserted, and
        /// callers use that text as the new row's id in URLs and later inserts.
        /// </summary>
        static string Id(string insert) { return SiteDb.Sql(insert + ";select last_insert_rowid();"); }

        /// <summary>
        /// The failure message carries the path, status and body, so a failed request shows the
        /// page that came back.
        /// </summary>
        static string Get200(Site site, string path)
        {
            var r = site.Get(path);
            Assert.True(r.Status == 200, path + " -> " + r.Status + "\n" + r.Body);
            return r.Body;
        }

        /// <summary>
        /// Both the status and the site's own 404 page text are required, so a generic server error
        /// page does not pass.
        /// </summary>
        static void Is404(Site site, string path)
        {
            var r = site.Get(path);
            Assert.Equal(404, r.Status);
            Assert.Contains("404 页面不存在", r.Body);
        }

        /// <summary>
        /// Inserts a live article (StateID 1) dated one day back, with body text "正文" plus the
        /// title, and returns its id. OrderID sets the list position and tagID defaults to 2.
        /// </summary>
        static string Art(string classID, string title, int orderID, int tagID = 2)
        {
            return Id("insert into A_Article(ClassID,ATitle,StateID,TagID,UrlTypeID,OrderID,Content,AddTime) values(" + classID + ",'" + title + "',1," + tagID + ",0," + orderID + ",'正文" + title + "',datetime('now','localtime','-1 day'))");
        }

        /// <summary>
        /// The sub-class points at the parent through both TopClassID and mainClassID, which is how
        /// the class list picks up sub-class articles.
        /// </summary>
        [Fact]
        public void ArticleClassListPagesTheClassAndItsSubClassesAndSearches()
        {
            var site = new Site();
            string py = L(), t = L();
            string cid = Id("insert into A_Class(CName,PinYin,ShopID,OrderID,TopClassID,mainClassID) values('栏目" + t + "','" + py + "',1,0,0,0)");
            string sub = Id("insert into A_Class(CName,PinYin,ShopID,OrderID,TopClassID,mainClassID) values('子栏目','" + L() + "',1,0," + cid + "," + cid + ")");
            Art(sub, t + "子", 0);
            // Eleven articles in all: the sub-class one has OrderID 0 and ten have OrderID 1 to
            // 10. The test expects ten per page with higher OrderID first, so page 1 ("1/2") holds
            // 第1 to 第10 and page 2 holds only the sub-class article.
            for (int i = 1; i <= 10; i++) Art(cid, t + "第" + i, i);
            string p1 = Get200(site, "/info/" + py);
            Assert.Contains("栏目" + t, p1);
            Assert.Contains(t + "第10", p1);
            Assert.DoesNotContain(t + "子", p1);
            Assert.Contains("1/2", p1);
            string p2 = Get200(site, "/info/" + py + "/2");
            Assert.Contains(t + "子", p2);
            Assert.Contains("2/2", p2);
            // The keyword narrows the list to a single article, so paging shows "1/1".
            string found = Get200(site, "/info/" + py + "?kw=" + Uri.EscapeDataString(t + "第7"));
            Assert.Contains(t + "第7", found);
            Assert.DoesNotContain(t + "第6", found);
            Assert.Contains("1/1", found);
            string ajax = Get200(site, "/info/getjson?action=articlelist&classPinYin=" + py + "&pageIndex=2");
            Assert.Contains(t + "子", ajax);
            // The "<" after the title stops this check from also matching "第10".
            Assert.DoesNotContain(t + "第1<", ajax);
            // A random pinyin matches no class and must give the 404 page.
            Is404(site, "/info/" + L());
        }

        [Fact]
        public void ArticleTagListKeepsOnlyTheTagsArticles()
        {
            var site = new Site();
            string py = L(), t = L();
            string cid = Id("insert into A_Class(CName,PinYin,ShopID,OrderID,TopClassID,mainClassID) values('栏目" + t + "','" + py + "',1,0,0,0)");
            Art(cid, t + "亚洲", 0, 434);
            Art(cid, t + "国内", 0, 2);
            string body = Get200(site, "/yazhou/" + py);
            Assert.Contains(t + "亚洲", body);
            Assert.DoesNotContain(t + "国内", body);
            Assert.Contains("1/1", body);
            Is404(site, "/" + L() + "/" + py);
        }

        [Fact]
        public void ArticlePageLinksItsNeighboursAndTakesOnePraiseAndOneRemark()
        {
            var site = new Site();
            string py = L(), t = L();
            string cid = Id("insert into A_Class(CName,PinYin,ShopID,OrderID,TopClassID,mainClassID) values('栏目" + t + "','" + py + "',1,0,0,0)");
            // All three articles share OrderID 0, so the middle one's previous and next links
            // depend on insert order, and the test expects both neighbours as link text.
            Art(cid, t + "甲", 0);
            string mid = Art(cid, t + "乙", 0);
            Art(cid, t + "丙", 0);
            string body = Get200(site, "/info/" + mid);
            Assert.Contains("<h1>" + t + "乙</h1>", body);
            Assert.Contains("正文" + t + "乙", body);
            Assert.Contains(t + "甲</a>", body);
            Assert.Contains(t + "丙</a>", body);
            // The comment URL sits in HTML, so the ampersand is expected as "&amp;".
            Assert.Contains("action=comment&amp;ArticleID=" + mid, body);
            // Prefixing "99999" gives an id far above the rows just inserted, which is expected
            // not to exist.
            Is404(site, "/info/99999" + mid);

            // A praise and then a remark from the same Site client return the same comment id, so
            // the remark lands on the existing row. The SQL read-back then expects "1|好文…". A
            // third post is refused, IsPraise=2 is rejected, and an unknown article gets its own
            // message.
            string praised = site.Post("/info/getjson?action=comment&ArticleID=" + mid + "&IsPraise=1").Body;
            Assert.Equal(praised, site.Post("/info/getjson?action=comment&ArticleID=" + mid, "remark", "好文" + t).Body);
            Assert.Equal("1|好文" + t, SiteDb.Sql("select IsPraise||'|'||remark from A_Comment where CommentID=" + praised));
            Assert.Equal("已点赞或评论", site.Post("/info/getjson?action=comment&ArticleID=" + mid, "remark", "再评").Body);
            Assert.Equal("请点赞", site.Post("/info/getjson?action=comment&ArticleID=" + mid + "&IsPraise=2").Body);
            Assert.Equal("文章不存在", site.Post("/info/getjson?action=comment&ArticleID=99999" + mid + "&IsPraise=1").Body);
        }

        [Fact]
        public void ArticleTopListsTakeTheClassSubqueriesTheBllBuildsButNoOtherSql()
        {
            // This test calls the BLL and DAL directly, without HTTP. Rows go in through the
            // sqlite3 command-line tool so fixed ClassIDs can be set.
            TestDb.Ensure();
            string t = L(), db = Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "test.db");
            var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sqlite3", db) { RedirectStandardInput = true, UseShellExecute = false });
            // The first class's pinyin carries an apostrophe, doubled inside the SQL literal, so
            // the lookup by pinyin must handle a quote. Class 70002 hangs under 70001 through
            // mainClassID, and class 70003 has OrderID -1.
            p.StandardInput.Write("insert into A_Class(ClassID,CName,PinYin,ShopID,OrderID,mainClassID) values(70001,'c','" + t + "''s',1,0,0),(70002,'sub','" + L() + "',1,0,70001),(70003,'hidden','" + L() + "',1,-1,0);" +
                "insert into A_Article(ClassID,ATitle,StateID,AddTime) values(70001,'" + t + "top',1,'2000-01-01'),(70002,'" + t + "sub',1,'2000-01-01'),(70003,'" + t + "hidden',1,'2000-01-01');");
            p.StandardInput.Close();
            p.WaitForExit();
            var bll = new ObneBex.Front.BLL.ServiceBLL(new ObneBex.Front.COM.ShopEntity { ShopID = 1 }).ArticleBLL;
            // Keeps only this run's titles, joined in result order, so rows from other tests do
            // not affect the comparison.
            Func<System.Data.DataTable, string> titles = dt => string.Join(",", dt.Rows.Cast<System.Data.DataRow>().Select(r => r["ATitle"]).Where(o => o.ToString().StartsWith(t)));
            // A lookup by pinyin returns only that class's own article, while a lookup by id 70001
            // also brings in the sub-class article.
            Assert.Equal(t + "top", titles(bll.ListTopByPinYin(t + "'s", "10", "", "", "")));
            Assert.Equal(t + "sub," + t + "top", titles(bll.ListTop("70001", "10")));
            // With no class filter and a limit of 1000, the article of class 70003 (OrderID -1)
            // must still be missing.
            Assert.Equal(t + "sub," + t + "top", titles(bll.ListTop("", "1000", "", "", "")));
            // The DAL refuses a class id and a class subquery that carry extra SQL text, throwing
            // ArgumentException instead of running them.
            Assert.Throws<ArgumentException>(() => new ObneBex.Front.DAL.Article.ArticleDAL().ListTop("1) or (1=1", "10", "", ""));
            Assert.Throws<ArgumentException>(() => new ObneBex.Front.DAL.Article.ArticleDAL().ListPage("10", "1", "select classID from a_class where ShopID=1 and PinYin='x' or 1=1 and OrderID>=0"));
        }

        [Fact]
        public void SightsListShowsPlace68AdsAndTheCityFilterKeepsSubTags()
        {
            var site = new Site();
            string t = L();
            // The insert runs only when the link is absent, so repeated runs do not add duplicate
            // rows. The link makes tag 458 a sub-tag of tag 2, which the city filter below depends
            // on.
            SiteDb.Sql("insert into D_TToT(TagID,SubTagID,OrderID) select 2,458,0 where not exists(select 1 from D_TToT where TagID=2 and SubTagID=458);");
            string a1 = Id("insert into AD_Advertisement(ShopID,PlaceID,TagID,Content,IsLock) values(1,68,458,'周边" + t + "',0)");
            string a2 = Id("insert into AD_Advertisement(ShopID,PlaceID,TagID,Content,IsLock) values(1,68,434,'亚洲" + t + "',0)");
            try
            {
                // Other ads at place 68 may exist, so the expected page count comes from the live
                // total at 15 per page. (total + 14) / 15 rounds up: 16 ads give 30 / 15 = 2,
                // shown as "1/2".
                string total = SiteDb.Sql("select count(*) from AD_Advertisement a,D_Tag d where a.TagID=d.TagID and a.ShopID=1 and a.PlaceID=68;");
                string list = Get200(site, "/jingdian");
                Assert.Contains("周边" + t, list);
                Assert.Contains("亚洲" + t, list);
                Assert.Contains("1/" + (int.Parse(total) + 14) / 15, list);
                Assert.Contains("jingdian/zhoubian", list);
                // Filtering by tag 2 keeps the tag-458 ad because 458 is a sub-tag of 2, and drops
                // the tag-434 ad.
                string city = Get200(site, "/jingdian?a=selectcity&tagID=2");
                Assert.Contains("周边" + t, city);
                Assert.DoesNotContain("亚洲" + t, city);
                Assert.Contains("<h1>亚洲</h1>", Get200(site, "/jingdian/yazhou"));
            }
            finally { SiteDb.Sql("delete from AD_Advertisement where ADID in(" + a1 + "," + a2 + ");"); }
        }

        /// <summary>
        /// Inserts a yacht in the given series for shop 1 with StarID 5. The description and price
        /// note embed the name so pages can be checked for them.
        /// </summary>
        static string Yacht(string catena, string name, int orderID = 0)
        {
            return Id("insert into Y_Yacht(YachtName,CatenaID,ShopID,StarID,OrderID,Tonnage,description,PriceReadMe) values('" + name + "'," + catena + ",1,5," + orderID + ",'800吨','简介" + name + "','价格说明" + name + "')");
        }

        [Fact]
        public void YachtListHandsItsSeriesToTheAjaxListWhichFiltersIt()
        {
            var site = new Site();
            string dir = L(), t = L();
            string cat = Id("insert into Y_Catena(CatenaName,DirName,ShopID) values('系列" + t + "','" + dir + "',1)");
            string other = Id("insert into Y_Catena(CatenaName,DirName,ShopID) values('别系','" + L() + "',1)");
            Yacht(cat, t + "一号");
            Yacht(cat, t + "二号");
            Yacht(other, t + "他号");
            // The list URL carries the series folder name, a yyyyMMdd_yyyyMMdd date range and page
            // 2. The page is expected to show the start date and pass the series id and page to an
            // iframe that loads the list.
            string list = Get200(site, "/yacht/" + dir + "-20300101_20300201/2");
            Assert.Contains("2030-01-01", list);
            // The iframe URL is read from HTML, so "&amp;" is turned back into "&" before it is
            // requested.
            string src = Regex.Match(list, "<iframe src=\"([^\"]*)\"").Groups[1].Value.Replace("&amp;", "&");
            Assert.Contains("catenaID=" + cat + "&", src);
            Assert.Contains("pageIndex=2", src);
            // Asking for page 1 without the date range shows both yachts of the series but not the
            // one in the other series. The untouched URL (page 2, date range with no prices) shows
            // none of them.
            string ajax = Get200(site, src.Replace("pageIndex=2", "pageIndex=1").Replace("goGoOffDate=2030-01-01&toGoOffDate=2030-02-01", ""));
            Assert.Contains(t + "一号", ajax);
            Assert.Contains(t + "二号", ajax);
            Assert.DoesNotContain(t + "他号", ajax);
            Assert.DoesNotContain(t, Get200(site, src));
            // "-d0" is expected to be refused with the 404 page.
            Is404(site, "/yacht/" + dir + "-d0");
        }

        [Fact]
        public void YachtTimetableShowsThePricedSailingsOfTheMonth()
        {
            var site = new Site();
            string t = L();
            string cat = Id("insert into Y_Catena(CatenaName,DirName,ShopID) values('系列" + t + "','" + L() + "',1)");
            string y = Yacht(cat, t + "号");
            // The base room and the base nationality are what the single price row below refers
            // to, and the yacht is given ports 1 and 2.
            string room = Id("insert into Y_Room(YachtID,YRName,IsBase) values(" + y + ",'标间',1)");
            string nat = Id("insert into Y_Nationality(YachtID,YPNName,IsBase) values(" + y + ",'内宾',1)");
            SiteDb.Sql("insert into Y_YTYP(YachtID,YPID,IsDown) values(" + y + ",1,1),(" + y + ",2,1);" +
                "insert into Y_Price(YachtID,YRID,YNID,IsDown,Price,Recommend,YDate) values(" + y + "," + room + "," + nat + ",1,1234,0,'2030-03-05');");
            string body = Get200(site, "/yacht/timetable?date=2030-03-01");
            Assert.Contains("2030-3", body);
            // The March cell for the 5th must link to this yacht's page, with its name followed by
            // the ￥1234 price.
            Assert.Matches("3月05日[^<]*</span><span class=\"price\"><a href=\"[^\"]*yacht/" + y + "\"[^>]*>" + t + "号<span class=\"num\">￥1234", body);
            // The April timetable must not show the yacht, since its only price is dated in March.
            Assert.DoesNotContain(t + "号", Get200(site, "/yacht/timetable?date=2030-04-01"));
            // A non-numeric isDown gives a 404 status.
            Assert.Equal(404, site.Get("/yacht/timetable?isDown=x").Status);
        }

        [Fact]
        public void YachtPageShowsPortsPricesPrintAndMailsAFriend()
        {
            var site = new Site();
            string t = L();
            string cat = Id("insert into Y_Catena(CatenaName,DirName,ShopID) values('系列" + t + "','" + L() + "',1)");
            string y = Yacht(cat, t + "号");
            // Two ports with different OrderIDs are tied to the yacht, and a price of 2345 is set
            // for 2030-05-06 with room and nationality 0.
            string p1 = Id("insert into Y_Port(YPName,OrderID) values('朝天门" + t + "',2)");
            string p2 = Id("insert into Y_Port(YPName,OrderID) values('宜昌" + t + "',1)");
            SiteDb.Sql("insert into Y_YTYP(YachtID,YPID,IsDown) values(" + y + "," + p1 + ",1),(" + y + "," + p2 + ",1);" +
                "insert into Y_Price(YachtID,YRID,YNID,IsDown,Price,Recommend,YDate) values(" + y + ",0,0,1,2345,0,'2030-05-06');");
            string body = Get200(site, "/yacht/" + y);
            Assert.Contains("<h1>" + t + "号</h1>", body);
            Assert.Contains("朝天门" + t, body);
            Assert.Contains("yacht/print/" + y, body);
            Assert.Contains("href=\"/yuding/10_" + y + "\"", body);
            // dataprice answers per month: 2030-5 contains the 2345 price and 2030-6 does not.
            string json = Get200(site, "/yacht/" + y + "?action=dataprice&date=2030-5");
            Assert.Contains("2345", json);
            Assert.DoesNotContain("2345", Get200(site, "/yacht/" + y + "?action=dataprice&date=2030-6"));
            Assert.Contains("价格说明" + t + "号", Get200(site, "/yacht/print/" + y));
            Is404(site, "/yacht/99999" + y);

            string to = t + "@friend.example";
            // 浏览器不带 Referer 也能发；邮件里是本页地址与游轮名称
            Assert.Equal("True", Get200(site, "/yacht/" + y + "?action=SendMain&title=x&email=" + to));
            string mailDir = Path.Combine(TestDb.WebRoot, "..", ".run", "mailpush", "mail");
            // Finds the one .eml whose text holds this run's recipient address. Exactly one match
            // is required.
            string mail = Directory.GetFiles(mailDir, "*.eml").Select(File.ReadAllText).Single(m => m.Contains(to));
            // The body is the block after the first blank line. It is base64 with line breaks, so
            // whitespace is stripped before decoding it as UTF-8.
            string text = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(Regex.Split(mail, "\r?\n\r?\n")[1], "\\s", "")));
            // The decoded mail must link to the yacht page under Site.Root with the yacht name, in
            // this exact markup.
            Assert.Contains("<a href=\"" + Site.Root + "/yacht/" + y + "\"  target=\"_blank\">" + t + "号<a>", text);
        }

        /// <summary>
        /// Inserts a hotel for shop 1 with OrderID 0 and price 300, using the given tag and star.
        /// The address and description text embed the name.
        /// </summary>
        static string Hotel(string name, int tagID, int star)
        {
            return Id("insert into H_Hotel(HotelName,TagID,StarID,ShopID,OrderID,Price,Address,Content) values('" + name + "'," + tagID + "," + star + ",1,0,300,'地址" + name + "','介绍" + name + "')");
        }

        [Fact]
        public void HotelListFiltersByTagAndStarAndCountsTheRows()
        {
            var site = new Site();
            string t = L();
            Hotel(t + "三星", 458, 3);
            string h5 = Hotel(t + "五星", 458, 5);
            Hotel(t + "亚洲", 434, 3);
            // Other tests also add hotels, so the expected heading total is counted live with the
            // same filters as "zhoubian-s3": tag 458, star 3, OrderID >= 0.
            string total = SiteDb.Sql("select count(*) from H_Hotel where ShopID=1 and TagID=458 and StarID=3 and OrderID>=0;");
            string list = Get200(site, "/hotel/zhoubian-s3");
            Assert.Contains("<h1>周边酒店 共" + total + "家</h1>", list);
            Assert.Contains(t + "三星", list);
            Assert.DoesNotContain(t + "五星", list);
            Assert.DoesNotContain(t + "亚洲", list);
            // The star-3 page must still link to the star-5 filter of the same tag.
            Assert.Contains("hotel/zhoubian-s5", list);
            string all = Get200(site, "/hotel/all");
            // The "all" total counts only hotels whose StarID matches a row in H_Star.
            Assert.Contains("全部酒店 共" + SiteDb.Sql("select count(*) from H_Hotel h,H_Star s where h.StarID=s.StarID and h.ShopID=1 and h.OrderID>=0;") + "家", all);
            Assert.Contains("<form action=\"/hotel/\" method=\"get\"><input name=\"kw\" />", all);
            string found = Get200(site, "/hotel/?kw=" + Uri.EscapeDataString(t + "五星"));
            Assert.Contains("找到 1 家酒店", found);
            Assert.Contains("hotel/" + h5 + "\">" + t + "五星", found);
            // A keyword equal to a tag name redirects to that tag's list. Send is expected to
            // return the redirect itself, so the Location header can be checked.
            Assert.EndsWith("/hotel/zhoubian", site.Send(new HttpRequestMessage(HttpMethod.Get, Site.Root + "/hotel/?kw=" + Uri.EscapeDataString("周边"))).Headers.Location.ToString());
            // The list fragment route takes the same tag and star segment plus a page number.
            string part = Get200(site, "/hotel/listpart/zhoubian-s5/1");
            Assert.Contains(t + "五星", part);
            Assert.DoesNotContain(t + "三星", part);
            string show = Get200(site, "/hotel/" + h5);
            Assert.Contains("<h1>" + t + "五星", show);
            // The detail page shows the star level as text and links to booking type 9 with the
            // hotel id.
            Assert.Contains("五星级", show);
            Assert.Contains("href=\"/yuding/9_" + h5 + "\"", show);
            Is404(site, "/hotel/99999" + h5);
            Is404(site, "/hotel/" + L());
        }

        [Fact]
        public void VisaSearchAreaCountryAndVisaPagesFollowTheData()
        {
            var site = new Site();
            string t = L(), areaPy = L(), countryPy = L();
            string area = Id("insert into V_Area(AreaName,PinYin,OrderID) values('洲" + t + "','" + areaPy + "',0)");
            string country = Id("insert into V_Country(CountryName,PinYin,AreaID,EName,OrderID,Intro) values('国" + t + "','" + countryPy + "'," + area + ",'C" + t + "',0,'介绍" + t + "')");
            string type = Id("insert into V_Type(TypeName,PinYin) values('旅游签" + t + "','" + L() + "')");
            string visa = Id("insert into V_Visa(VisaName,CountryID,TypeID,StateID,Price,Validity) values('签" + t + "'," + country + "," + type + ",1,680,'90天')");

            // The visa home page links the new area through its pinyin with the .aspx suffix.
            Assert.Contains(areaPy + ".aspx", Get200(site, "/visa"));
            string search = Get200(site, "/visa?kw=" + Uri.EscapeDataString("签" + t));
            Assert.Contains("共1条", search);
            Assert.Contains("visa/" + visa + "\">签" + t, search);
            // A keyword of a country name plus "签证" is answered with a 302 to that country's page
            // instead of search results.
            var jump = site.Send(new HttpRequestMessage(HttpMethod.Get, Site.Root + "/visa?kw=" + Uri.EscapeDataString("国" + t + "签证")));
            Assert.Equal(302, (int)jump.StatusCode);
            Assert.EndsWith("/visa/" + countryPy, jump.Headers.Location.ToString());
            string areaPage = Get200(site, "/visa/" + areaPy + ".aspx");
            // The area page lists the country followed by the visa price, 680.
            Assert.Contains("国" + t + "</a> 680", areaPage);
            string countryPage = Get200(site, "/visa/" + countryPy);
            Assert.Contains("介绍" + t, countryPage);
            Assert.Contains("签" + t + "</a> 旅游签" + t, countryPage);
            string show = Get200(site, "/visa/" + visa);
            Assert.Contains("<h1>签" + t + "</h1>", show);
            Assert.Contains("90天", show);
            // The visa page links to booking type 25 with the visa id.
            Assert.Contains("href=\"/yuding/25_" + visa + "\"", show);
            Assert.Contains("国" + t, Get200(site, "/visa/getjson?action=visalist&AreaID=" + area));
            Assert.Contains("签" + t, Get200(site, "/visa/getjson?action=search&kw=" + Uri.EscapeDataString("签" + t)));
            Is404(site, "/visa/99999" + visa);
            // Unknown pinyin must 404 both as a country path and as an area path with .aspx.
            Is404(site, "/visa/" + L());
            Is404(site, "/visa/" + L() + ".aspx");
        }

        [Fact]
        public void CruisePagesAndTheRouteListFilters()
        {
            var site = new Site();
            string t = L();
            string brand = Id("insert into C_Brand(BrandName,ShopID,OrderID,Description) values('牌" + t + "',1,0,'品牌介绍" + t + "')");
            string cruise = Id("insert into C_Cruise(CruiseName,BrandID,EName,Description) values('轮" + t + "'," + brand + ",'S" + t + "','邮轮介绍" + t + "')");
            string a1 = Id("insert into C_Area(AreaName,OrderID) values('区" + t + "',0)");
            string a2 = Id("insert into C_Area(AreaName,OrderID) values('别区" + t + "',0)");
            string city = Id("insert into C_City(CityName,OrderID) values('城" + t + "',0)");
            // Two lines of the same cruise and city differ only in area. Only the first line gets
            // a port route.
            string line = Id("insert into C_Line(LineName,AreaID,CityID,CruiseID,OrderID) values('线" + t + "'," + a1 + "," + city + "," + cruise + ",0)");
            Id("insert into C_Line(LineName,AreaID,CityID,CruiseID,OrderID) values('他线" + t + "'," + a2 + "," + city + "," + cruise + ",0)");
            SiteDb.Sql("insert into C_Route(LineID,RouteName,OrderID) values(" + line + ",'港" + t + "',0);");

            string show = Get200(site, "/cruise/" + cruise);
            Assert.Contains("<h1>轮" + t, show);
            Assert.Contains("cruise/brand/" + brand, show);
            Assert.Contains("href=\"/yuding/33_" + cruise + "\"", show);
            // The route page shows every line of the cruise as a heading, along with the port
            // names.
            string route = Get200(site, "/cruise/route/" + cruise);
            Assert.Contains("<h2>他线" + t + "</h2>", route);
            Assert.Contains("港" + t, route);
            // Segments are "a" for area and "b" for brand. Area a1 with the brand gives one line,
            // a heading that names both, and a link that swaps in area a2 while keeping the brand.
            string filtered = Get200(site, "/cruise/route-a" + a1 + "-b" + brand);
            Assert.Contains("<h1>区" + t + "牌" + t + "邮轮航线 共1条</h1>", filtered);
            Assert.Contains("线" + t + "</a>", filtered);
            Assert.DoesNotContain("他线" + t, filtered);
            Assert.Contains("cruise/route-a" + a2 + "-b" + brand + "\"", filtered);
            // Brand plus city ("c") matches both lines, hence 共2条.
            Assert.Contains("共2条", Get200(site, "/cruise/route-b" + brand + "-c" + city));
            Assert.Contains("邮轮航线 共", Get200(site, "/cruise/route"));
            Assert.Contains("品牌介绍" + t, Get200(site, "/cruise/brand/" + brand));
            Assert.Contains("牌" + t + "</a>", Get200(site, "/cruise/brand"));
            Is404(site, "/cruise/99999" + cruise);
            Is404(site, "/cruise/route/99999" + cruise);
            Is404(site, "/cruise/brand/99999" + brand);
        }

        [Fact]
        public void CruiseRouteListReadsThePageOnlyAfterTheFilters()
        {
            var site = new Site();
            string t = L();
            string brand = Id("insert into C_Brand(BrandName,ShopID,OrderID) values('牌" + t + "',1,0)");
            string cruise = Id("insert into C_Cruise(CruiseName,BrandID) values('轮" + t + "'," + brand + ")");
            string area = Id("insert into C_Area(AreaName,OrderID) values('区" + t + "',0)");
            string city = Id("insert into C_City(CityName,OrderID) values('城" + t + "',0)");
            // Twenty-one lines with OrderID 0 to 20. The test expects higher OrderID first and 20
            // per page, so page 2 holds only "_0".
            for (int i = 0; i < 21; i++)
                SiteDb.Sql("insert into C_Line(LineName,AreaID,CityID,CruiseID,OrderID) values('线" + t + "_" + i + "'," + area + "," + city + "," + cruise + "," + i + ");");
            string p2 = Get200(site, "/cruise/route-b" + brand + "-p2");
            Assert.Contains("共21条", p2);
            Assert.Contains("线" + t + "_0<", p2);
            // The "<" after the title keeps this check from matching "_10" to "_19".
            Assert.DoesNotContain("线" + t + "_1<", p2);
            // With the page segment before the brand segment, the brand filter is not applied, so
            // the heading must not name this brand.
            string skipped = Get200(site, "/cruise/route-p2-b" + brand);
            Assert.DoesNotContain("牌" + t + "邮轮航线", skipped);
        }

        /// <summary>
        /// Inserts a guest book entry for shop 1 dated now, with a reply text of "回复" plus the
        /// content. The state and tag come from the caller.
        /// </summary>
        static string Gb(string content, int state, int tagID)
        {
            return Id("insert into G_GuestBook(Name,Content,ReContent,StateID,ShopID,TagID,BookDate) values('客人','" + content + "','回复" + content + "'," + state + ",1," + tagID + ",datetime('now','localtime'))");
        }

        [Fact]
        public void GuestBookListsRepliedEntriesByTagAndShowsOne()
        {
            var site = new Site();
            string t = L();
            // Entries in insert order: 甲 (state 2, tag 434), 乙 (state 2, tag 2), 丙 (state 3, tag
            // 434), 丁 (state 2, tag 434). Only state 2 is expected to show.
            string first = Gb(t + "甲", 2, 434);
            string mid = Gb(t + "乙", 2, 2);
            Gb(t + "丙", 3, 434);
            string last = Gb(t + "丁", 2, 434);
            // The page count is taken from all state-2 entries at 10 per page, rounded up: 11
            // entries give (11 + 9) / 10 = 2.
            string total = SiteDb.Sql("select count(*) from G_GuestBook where ShopID=1 and StateID=2;");
            string list = Get200(site, "/liuyan/p1");
            Assert.Contains(t + "丁", list);
            Assert.Contains(t + "乙", list);
            Assert.DoesNotContain(t + "丙", list);
            Assert.Contains("1/" + (int.Parse(total) + 9) / 10, list);
            // The tag route lists only state-2 entries of tag 434, which leaves out 乙 (tag 2) and
            // 丙 (state 3).
            string tag = Get200(site, "/yazhou/liuyan");
            Assert.Contains(t + "甲", tag);
            Assert.DoesNotContain(t + "乙", tag);
            Assert.DoesNotContain(t + "丙", tag);
            string show = Get200(site, "/liuyan/" + mid);
            Assert.Contains("<h1>" + t + "乙</h1>", show);
            Assert.Contains("回复" + t + "乙", show);
            // The neighbours of 乙 are 甲 and 丁. 丙 lies between 乙 and 丁 in insert order but has
            // state 3, so it is skipped.
            Assert.Contains("liuyan/" + first + "\">" + t + "甲", show);
            Assert.Contains("liuyan/" + last + "\">" + t + "丁", show);
            Assert.Contains(t + "丁", Get200(site, "/guestbook/getjson?action=guestbooklist"));
            Is404(site, "/liuyan/99999" + mid);
            Is404(site, "/" + L() + "/liuyan");
        }
    }
}
