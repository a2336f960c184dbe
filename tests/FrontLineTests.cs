/*
 * Front-site line pages are checked over HTTP: navigation, tag lists with day, price and date
 * filters, search, detail, print, plan, JSON actions and the Inc handlers. Line() writes a
 * complete live line straight into the database, and Day() gives each test its own far-future
 * departure date. Because of that, date-filtered lists show only that test's lines, and totals
 * such as 共11条 can be asserted exactly.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace ObneBex.Tests
{
    /// <summary>
    /// F2/F6-F12/F26 前台线路：导航、列表、主题与周边、搜索、详情（含发送邮件）、打印、行程计划、AJAX、Inc 处理程序
    /// 线路由测试直接写入网站库；出发日期取各测试独有的远期日期，免受其他数据影响
    /// </summary>
    public class FrontLineTests
    {
        /// <summary>
        /// Eight hex characters from a GUID, used as a unique marker inside titles and keywords.
        /// </summary>
        static string Uid() { return Guid.NewGuid().ToString("n").Substring(0, 8); }

        /// <summary>各测试独有的远期出发日</summary>
        static DateTime Day() { var r = new Random(Guid.NewGuid().GetHashCode()); return new DateTime(r.Next(2100, 9000), r.Next(1, 13), r.Next(1, 28)); }

        /// <summary>
        /// The yyyyMMdd form is the one the list URLs take in their "from_to" date segment.
        /// </summary>
        static string D(DateTime d) { return d.ToString("yyyyMMdd"); }

        /// <summary>写入一条上线线路（标签、班期、一个出发日价格、一天行程），返回 LineID</summary>
        static string Line(string title, int days, int price, int tagID, DateTime goOff)
        {
            // After the L_Line insert, the new id is kept in a temp table t, because later inserts
            // replace last_insert_rowid(). The DatePrice insert uses last_insert_rowid() to pick
            // up the degree just added. It stores cost at price minus 100 and 9 seats, and the
            // batch ends by returning the line id.
            return SiteDb.Sql("insert into L_Line(LTitle,title,description,Days,DefaultPrice,StateID,ShopID,UrlTypeID,MainTagID,Subhead) values('" + title + "','" + title + "','说明" + title + "'," + days + "," + price + ",1,1,0," + tagID + ",'');" +
                "create temp table t as select last_insert_rowid() id; insert into L_LToT(LineID,TagID,OrderID) select id," + tagID + ",0 from t;" +
                "insert into L_Degree(DName,LineID,OrderID) select '成人',id,0 from t;" +
                "insert into L_DatePrice(DegreeID,LineID,GoOffDate,Price,Cost,RemainNum,IsSpecials) select last_insert_rowid(),id,'" + goOff.ToString("yyyy-MM-dd") + " 00:00:00'," + price + "," + (price - 100) + ",9,0 from t;" +
                "insert into L_Journey(LineID,DateOrderID,Summary,Hotel,Dinner,Content) select id,1,'第一天" + title + "','酒店','早餐','游览' from t; select id from t;");
        }

        static string Get200(Site site, string path)
        {
            var r = site.Get(path);
            Assert.True(r.Status == 200, path + " -> " + r.Status + "\n" + r.Body);
            return r.Body;
        }

        static void Is404(Site site, string path)
        {
            // Unlike the browse tests, only "404" is required in the body here.
            var r = site.Get(path);
            Assert.Equal(404, r.Status);
            Assert.Contains("404", r.Body);
        }

        /// <summary>
        /// Counts links whose text starts with the given prefix. Each listed line shows up as one
        /// such anchor.
        /// </summary>
        static int Rows(string html, string t) { return Regex.Matches(html, ">" + t + "[^<]*</a>").Count; }

        [Fact]
        public void NavigationPicksOneDestinationAndOneTheme()
        {
            var site = new Site();
            string page = Get200(site, "/navigation/zhoubian-zhuti.html");
            Assert.Contains("<h1>周边主题旅游导航</h1>", page);
            Assert.Contains("/xianlu/zhoubian-zhuti\"", page);
            Assert.Contains("/navigation/guonei-zhuti.html\"", page);
            Get200(site, "/navigation.html");
            // A page that names two destinations is rejected, so navigation pairs one destination
            // with one theme.
            Is404(site, "/navigation/guonei-zhoubian.html");
            Is404(site, "/navigation/nosuchtag.html");
        }

        [Fact]
        public void LineListPagesTheTagsLinesWithTheirTotal()
        {
            var site = new Site();
            string t = Uid(); DateTime d = Day(); string p = D(d) + "_" + D(d);
            // Eleven tag-458 lines share this test's date, so the list gives 10 on page 1 and 1 on
            // page 2 with a total of 11. The tag-2 line appears only under "all".
            for (int i = 0; i < 11; i++) Line("列" + t + "_" + i, 2, 300, 458, d);
            Line("列" + t + "_国内", 2, 300, 2, d);
            string p1 = Get200(site, "/xianlu/zhoubian-" + p);
            Assert.Equal(10, Rows(p1, "列" + t));
            Assert.Contains("共11条", p1);
            Assert.Contains("/xianlu/zhoubian-" + p + "/2\"", p1);
            // The city prefix is kept in the page links, including the link back to page 1.
            string p2 = Get200(site, "/chongqing/xianlu/zhoubian-" + p + "/2");
            Assert.Equal(1, Rows(p2, "列" + t));
            Assert.Contains("/chongqing/xianlu/zhoubian-" + p + "\"", p2);
            Assert.Contains("列" + t + "_国内", Get200(site, "/xianlu/all-" + p));
            Is404(site, "/xianlu/nosuchtag");
        }

        [Fact]
        public void ListParameterFiltersByDaysPriceRangeAndDepartureDates()
        {
            var site = new Site();
            string t = Uid(); DateTime d = Day();
            Line("甲" + t, 3, 800, 458, d);
            Line("乙" + t, 2, 800, 458, d);
            Line("丙" + t, 3, 1200, 458, d);
            Line("丁" + t, 3, 800, 458, d.AddDays(40));
            Line("戊" + t, 12, 6000, 458, d);
            Line("己" + t, 3, 400, 434, d);
            // With "d3" and the date range, 甲, 丙 and 己 match (三条), while 丁 departs 40 days later.
            // Adding "p2" leaves only 甲 at 800, so 丙 at 1200 and 己 at 400 drop out.
            string range = D(d.AddDays(-1)) + "_" + D(d.AddDays(1)), reversed = D(d.AddDays(1)) + "_" + D(d.AddDays(-1));
            string all = Get200(site, "/xianlu/all-d3-p2-" + range);
            Assert.Contains("甲" + t, all);
            Assert.Contains("共1条", all);
            // The reversed range is expected to give the same single result.
            Assert.Contains("共1条", Get200(site, "/xianlu/zhoubian-d3-p2-" + reversed));
            Assert.Contains("共3条", Get200(site, "/xianlu/all-d3-" + range));
            // 国内：d8 为 8 天以上，p6 为 5000 元以上；出境：d4 为 4 天以下，p1 为 1000 元以下
            Assert.Contains("戊" + t, Get200(site, "/xianlu/zhoubian-d8-p6-" + range));
            Assert.Contains("己" + t, Get200(site, "/xianlu/yazhou-d4-p1-" + range));
            Assert.Contains("共0条", Get200(site, "/xianlu/zhoubian-d4-p1-" + range));
            // A zero day filter and an unknown theme segment must both 404.
            Is404(site, "/xianlu/zhoubian-d0");
            Is404(site, "/xianlu/zhoubian-nosuchtheme");
        }

        [Fact]
        public void ThemeAndNearbyHubsAnswerForTheMainSiteCityOnly()
        {
            var site = new Site();
            Assert.Contains("<h1>主题旅游</h1>", Get200(site, "/chongqing/zhuti"));
            Assert.Contains("/plan/zhoubian\"", Get200(site, "/chongqing/zhoubian"));
            // The city hubs answer only under the main site city; the same paths under another
            // city 404.
            Is404(site, "/beijing/zhoubian");
            Is404(site, "/beijing/zhuti");
        }

        [Fact]
        public void SearchListsMatchingLinesPageByPage()
        {
            var site = new Site();
            string t = Uid();
            // Each line gets its own random date, so only the keyword ties them together. Ten rows
            // appear on page 1 and one on page 2.
            for (int i = 0; i < 11; i++) Line("搜" + t + "_" + i, 2, 300, 458, Day());
            string p1 = Get200(site, "/xianlu?kw=" + t);
            Assert.Equal(10, Rows(p1, "搜" + t));
            Assert.Contains("找到 11 条线路", p1);
            Assert.Equal(1, Rows(Get200(site, "/xianlu?kw=" + t + "&page=2"), "搜" + t));
            Is404(site, "/xianlu?kw=" + t + "&page=x");
        }

        [Fact]
        public void SearchTakesTraditionalWordsAndRedirectsTagAndRankedWords()
        {
            var site = new Site();
            string t = Uid();
            Line("简体游览" + t, 2, 300, 458, Day());
            // The keyword is in traditional characters, and the match against the simplified title
            // is expected to succeed.
            string found = Get200(site, "/xianlu?kw=" + Uri.EscapeDataString("簡體遊覽" + t));
            Assert.Contains(">简体游览" + t + "</a>", found);
            // A keyword that names a tag, in traditional form, gets a 301 to that tag's list.
            var tag = site.Send(new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, Site.Root + "/xianlu?kw=" + Uri.EscapeDataString("國內旅遊")));
            Assert.Equal(301, (int)tag.StatusCode);
            Assert.EndsWith("/xianlu/guonei", tag.Headers.Location.ToString());
            // A ranked search word with a GoToUrl redirects there. The traditional "熱" is expected
            // to match the stored simplified "热".
            SiteDb.Sql("insert into AS_SearchNum(SearchKey,Num,GoToUrl) values('热" + t + "',1,'http://localhost/xianlu/zhoubian');");
            var ranked = site.Send(new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, Site.Root + "/xianlu?kw=" + Uri.EscapeDataString("熱" + t)));
            Assert.Equal(301, (int)ranked.StatusCode);
            Assert.Equal("http://localhost/xianlu/zhoubian", ranked.Headers.Location.ToString());
        }

        [Fact]
        public void LineDetailShowsTheLineAndItsDatePricesAsJson()
        {
            var site = new Site();
            string t = Uid(); DateTime d = Day();
            string id = Line("详" + t, 4, 1500, 458, d);
            string page = Get200(site, "/xianlu/" + id);
            Assert.Contains("<h1>详" + t + "</h1>", page);
            // The price table shows the date in yyyy-M-d form, without leading zeros, followed by
            // the degree and the price.
            Assert.Contains("<td>" + d.ToString("yyyy-M-d") + "</td><td>成人</td><td>1500</td>", page);
            Assert.Contains("第一天详" + t, page);
            Assert.Contains("/yuding/6_" + id + "?StartOff=" + d.ToString("yyyy-M-d"), page);
            string month = d.ToString("yyyy-M");
            Assert.Contains("\"Price\":1500,\"RemainNum\":9", Get200(site, "/xianlu/" + id + "?action=dataprice&month=" + month));
            // A month value that does not parse yields an empty body with status 200.
            Assert.Equal("", Get200(site, "/xianlu/" + id + "?action=dataprice&month=x"));
            Assert.Contains("{\"GoOffDate\":\"" + d.ToString("yyyy-MM-dd") + " 00:00:00\",\"Price\":1500}", Get200(site, "/xianlu/" + id + "?action=ListMonthMinPrice&month=" + month));
            Is404(site, "/xianlu/987654321");
        }

        [Fact]
        public void LineDetailMailsThePrintPageToAFriend()
        {
            var site = new Site();
            string t = Uid();
            string id = Line("寄" + t, 2, 300, 458, Day());
            string to = "friend" + t + "@example.com";
            // The request's title parameter is ignored: the subject is the line title, encoded as
            // UTF-8 quoted-printable. That is why "寄" appears as "=XX" bytes and the ASCII marker
            // appears as is.
            Assert.Equal("True", Get200(site, "/xianlu/" + id + "?action=SendMain&title=Trip" + t + "&email=" + to));
            string mail = Directory.GetFiles(Path.Combine(TestDb.WebRoot, "..", ".run", "mailpush", "mail"), "*.eml").Select(File.ReadAllText).Single(m => m.Contains("To: " + to));
            // 标题是线路名称，不是请求里的 title
            Assert.Contains("Subject: =?utf-8?Q?" + string.Concat(Encoding.UTF8.GetBytes("寄").Select(b => "=" + b.ToString("X2"))) + t + "?=", mail);
            string body = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(Regex.Split(mail, "\r?\n\r?\n")[1], "\\s", "")));
            Assert.Contains("<h1>寄" + t + "</h1>", body);
            // The mailed body is the print content without a full HTML document wrapper.
            Assert.DoesNotContain("<body>", body);
        }

        [Fact]
        public void LinePrintPageShowsTheJourney()
        {
            var site = new Site();
            string t = Uid();
            string id = Line("印" + t, 2, 300, 458, Day());
            string page = Get200(site, "/xianlu/print/" + id);
            Assert.Matches("<!--printbegine-->\\s*<h1>印" + t + "</h1>", page);
            Assert.Contains("第一天印" + t, page);
            // The template query value appears in the printed page.
            Assert.Contains("zx" + t, Get200(site, "/xianlu/print/" + id + "?template=zx" + t));
            Is404(site, "/xianlu/print/987654321");
        }

        [Fact]
        public void PlanPageTablesTheTagsLinesWithTheirDates()
        {
            var site = new Site();
            string t = Uid(); DateTime d = Day();
            string id = Line("计" + t, 2, 700, 2, d);
            string page = Get200(site, "/plan/guonei");
            Assert.Contains("<h1>国内行程计划</h1>", page);
            // The plan table shows the line id in a cell that spans one row, and the title
            // followed by "()".
            Assert.Contains("<td class=\"n2\" rowspan=\"1\">" + id + "</td>", page);
            Assert.Contains(">计" + t + "()</a>", page);
            // The date cell uses month and day without zero padding, followed by the price in 元.
            Assert.Contains("<td class=\"brq\">" + d.Month + "月" + d.Day + "日</td><td class=\"jh_jg\">700元", page);
            Is404(site, "/plan/nosuchtag");
        }

        [Fact]
        public void LineAjaxListsLinesAndKeepsOnePraiseAndCommentPerVisitor()
        {
            var site = new Site();
            string t = Uid(); DateTime d = Day();
            string id = Line("评" + t, 2, 300, 458, d);
            string list = Get200(site, "/xianlu/getjson?action=linelist&tagID=458&goGoOffDate=" + d.ToString("yyyy-MM-dd") + "&toGoOffDate=" + d.ToString("yyyy-MM-dd"));
            // Tag and an exact one-day range match only this test's line, so exactly one list item
            // comes back.
            Assert.Single(Regex.Matches(list, "<li>"));
            Assert.Contains("<div class=\"name\">评" + t + "</div>", list);
            string url = "/xianlu/getjson?action=comment&LineID=" + id;
            string commentID = site.Post(url + "&IsPraise=1").Body;
            Assert.Matches("^\\d+$", commentID);
            // A remark after a praise from the same client returns the same comment id. A later
            // post, even with IsPraise=-1, is refused, and the stored row stays "1|好…".
            Assert.Equal(commentID, site.Post(url, "remark", "好" + t).Body);
            Assert.Equal("已点赞或评论", site.Post(url + "&IsPraise=-1", "remark", "改").Body);
            Assert.Equal("1|好" + t, SiteDb.Sql("select IsPraise||'|'||remark from L_Comment where LineID=" + id + ";"));
            Assert.Equal("请点赞", site.Post(url + "&IsPraise=2").Body);
            Assert.Equal("线路不存在", site.Post("/xianlu/getjson?action=comment&LineID=987654321&IsPraise=1").Body);
        }

        [Fact]
        public void IncHandlersAnswerAtTheirUrls()
        {
            var site = new Site();
            var clue = (HttpWebRequest)WebRequest.Create(Site.Root + "/Inc/SearchClue.ashx?keyword=zhou");
            // The handler is asked for gzip, and the body is decompressed before the JSON is read.
            clue.Headers["Accept-Encoding"] = "gzip";
            using (var resp = clue.GetResponse())
            {
                Assert.Equal("gzip", resp.Headers["Content-Encoding"]);
                Assert.Contains("{\"pinyin\":\"zhoubian\",\"tagname\":\"周边\",\"TFID\":1}", new StreamReader(new GZipStream(resp.GetResponseStream(), CompressionMode.Decompress)).ReadToEnd());
            }
            string t = Uid();
            // OrderID 2000000000 is meant to place this hotel among the top rows of the tag-434
            // list.
            SiteDb.Sql("insert into H_Hotel(HotelName,ShopID,OrderID,TagID,Price,StateID) values('店" + t + "',1,2000000000,434,321,1);");
            string hotels = Get200(site, "/Inc/GetHotelTopList.ashx?t=yazhou");
            // The handler answers with script text that calls document.write, not plain HTML.
            Assert.StartsWith("document.write('", hotels);
            Assert.Contains(">店" + t + "</a> <span class=\"price\">321元</span>", hotels);
            Assert.Contains(">会员登录</a>", Get200(site, "/Inc/GetMenberInfo.ashx"));
            // Without the member cookie the handler shows the login link. With a MenberIdentifier
            // cookie holding a URL-encoded name, it greets that name.
            site.Cookies.Add(new Cookie("MenberIdentifier", "MemberID=5&name=" + Uri.EscapeDataString("张" + t), "/", "localhost"));
            Assert.Contains("欢迎您：张" + t, Get200(site, "/Inc/GetMenberInfo.ashx"));
        }
    }
}
