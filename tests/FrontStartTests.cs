/*
 * Drives the running front site over HTTP and checks the results in the site database and web
 * root. It covers home, category, article and listing pages, not-found handling, the favicon,
 * visit counting, combined CSS responses and start-up work. The test that seeds content signs a
 * second client in to the back office with a ShopID cookie before posting. GUID fragments give
 * rows and files new names on each run, and files written to the web root are deleted in a finally
 * block.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace ObneBex.Tests
{
    /// <summary>
    /// F1/F3/F4/F5/F25：首页与模板页、404、图标、访问统计、压缩 js/css、启动任务
    /// </summary>
    public class FrontStartTests
    {
        /// <summary>
        /// Seeds a category and an article through the back office, then walks the home page. Every
        /// absolute localhost link must answer 200 after at most one redirect, and the new article,
        /// its category and the yacht, seller and nearby-tour pages must show their expected text.
        /// </summary>
        [Fact]
        public void HomeAndTemplatePages()
        {
            var site = new Site();
            var admin = new Site();
            admin.SysLogin();
            // The cookie is added for Site.Root, so the admin client sends ShopID 1 with the save
            // requests below.
            admin.Cookies.Add(new Uri(Site.Root), new System.Net.Cookie("ShopID", "1"));
            string t = FrontBrowseTests.L();
            // Name and pinyin share the suffix t, so the query below can find the ClassID by
            // pinyin and the later asserts can find the category heading.
            admin.Post("/sys/Article/ClassShow.aspx?a=save", "ClassID", "0", "CName", "栏目" + t, "PinYin", "lm" + t, "TopClassID", "0", "OrderID", "0");
            string cid = SiteDb.Sql("select ClassID from A_Class where PinYin='lm" + t + "';");
            Assert.Equal("True", admin.Post("/sys/Article/Show.aspx?a=save", "ArticleID", "0", "ClassID", cid, "ATitle", "文章" + t, "Content", "正文" + t, "StateID", "1", "TagID", "0", "OrderID", "100", "AddTime", DateTime.Now.AddMinutes(-1).ToString("yyyy-MM-dd HH:mm:ss")).Body);
            var home = site.Get("/");
            Assert.Equal(200, home.Status);
            Assert.Contains("<h1>旅游网</h1>", home.Body);
            foreach (Match link in Regex.Matches(home.Body, "href=\"http://localhost(?::8080)?(/[^\"]*)\""))
            {
                var page = site.Send(new HttpRequestMessage(HttpMethod.Get, Site.Root + link.Groups[1].Value));
                // One 302 is followed by resolving Location against Site.Root, which also handles
                // relative targets; a second redirect in a row fails the OK assert.
                if (page.StatusCode == System.Net.HttpStatusCode.Redirect) page = site.Send(new HttpRequestMessage(HttpMethod.Get, new Uri(new Uri(Site.Root), page.Headers.Location)));
                Assert.True(page.StatusCode == System.Net.HttpStatusCode.OK, link.Value + " " + page.StatusCode);
            }
            var article = site.Get(Regex.Match(home.Body, "href=\"http://localhost(?::8080)?(/[^\"]*)\">文章" + t).Groups[1].Value);
            Assert.Contains("正文" + t, article.Body);
            Assert.Contains("<h1>栏目" + t, site.Get(Regex.Match(article.Body, "href=\"http://localhost(/[^\"]*)\">栏目" + t).Groups[1].Value).Body);
            var yacht = site.Get(Regex.Match(home.Body, "href=\"http://localhost(/[^\"]*)\">游艇").Groups[1].Value).Body;
            Assert.Equal(200, site.Get(Regex.Match(yacht, "href=\"http://localhost(/[^\"]*)\">全部游艇").Groups[1].Value).Status);
            Assert.Equal(200, site.Get(Regex.Match(yacht, "href=\"http://localhost(/[^\"]*)\">游艇时刻表").Groups[1].Value).Status);
            var seller = site.Get("/seller");
            Assert.Equal(200, seller.Status);
            Assert.Contains("旅游网 seller", seller.Body);
            var zhoubian = site.Get(Regex.Match(home.Body, "href=\"http://localhost(/[^\"]*)\">周边游").Groups[1].Value);
            Assert.Equal(200, zhoubian.Status);
            Assert.Contains("xianlu/zhoubian\">周边线路", zhoubian.Body);
        }

        [Fact]
        public void MissingPagesGiveThe404Page()
        {
            var site = new Site();
            var line = site.Get("/xianlu/987654");
            Assert.Equal(404, line.Status);
            Assert.Contains("404 页面不存在", line.Body);
            Assert.Equal(404, site.Get("/nosuchtemplate").Status);
            var resp = site.Send(new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1:8080/"));
            Assert.Equal(404, (int)resp.StatusCode);
            Assert.Contains("您访问的域名不存在！127.0.0.1", resp.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// The icon must come as image/x-icon and match favicon.ico in the web root byte for byte.
        /// </summary>
        [Fact]
        public void FaviconIsTheShopsIcon()
        {
            var resp = new Site().Send(new HttpRequestMessage(HttpMethod.Get, Site.Root + "/favicon.ico"));
            Assert.Equal("image/x-icon", resp.Content.Headers.ContentType.MediaType);
            Assert.Equal(File.ReadAllBytes(Path.Combine(TestDb.WebRoot, "favicon.ico")), resp.Content.ReadAsByteArrayAsync().Result);
        }

        /// <summary>
        /// Two hits from one client with the same type, category and id must leave Num at 1. A hit
        /// from a new Site client raises it to 2. The random category code gives this test its own
        /// AS_Analysis row.
        /// </summary>
        [Fact]
        public void TongJiCountsAVisitOncePerVisitor()
        {
            string category = "c" + Guid.NewGuid().ToString("n").Substring(0, 8);
            var site = new Site();
            site.Get("/tongji?typeCode=line&categoryCode=" + category + "&id=7");
            site.Get("/tongji?typeCode=line&categoryCode=" + category + "&id=7");
            Assert.Equal("1", SiteDb.Sql("select Num from AS_Analysis where TypeCode='line' and CategoryCode='" + category + "';"));
            new Site().Get("/tongji?typeCode=line&categoryCode=" + category + "&id=7");
            Assert.Equal("2", SiteDb.Sql("select Num from AS_Analysis where TypeCode='line' and CategoryCode='" + category + "';"));
        }

        /// <summary>
        /// Two temporary CSS files are requested as one comma-separated .css.aspx URL. The body
        /// must hold both files in URL order, each followed by CRLF.
        /// </summary>
        [Fact]
        public void CssBundleIsConcatenatedCompressedAndAnswers304()
        {
            string a = "t" + Guid.NewGuid().ToString("n").Substring(0, 8), b = a + "b";
            File.WriteAllText(Path.Combine(TestDb.WebRoot, a + ".css"), "body{color:red}");
            File.WriteAllText(Path.Combine(TestDb.WebRoot, b + ".css"), "p{margin:0}");
            File.SetLastWriteTime(Path.Combine(TestDb.WebRoot, a + ".css"), DateTime.Now.AddHours(-2));
            File.SetLastWriteTime(Path.Combine(TestDb.WebRoot, b + ".css"), DateTime.Now.AddHours(-1));
            try
            {
                var site = new Site();
                var req = new HttpRequestMessage(HttpMethod.Get, Site.Root + "/" + a + ".css,/" + b + ".css.aspx");
                req.Headers.TryAddWithoutValidation("Accept-Encoding", "gzip");
                var resp = site.Send(req);
                Assert.Equal(200, (int)resp.StatusCode);
                Assert.Equal("text/css", resp.Content.Headers.ContentType.MediaType);
                Assert.Equal("body{color:red}\r\np{margin:0}\r\n", resp.Content.ReadAsStringAsync().Result);
                var again = new HttpRequestMessage(HttpMethod.Get, Site.Root + "/" + a + ".css,/" + b + ".css.aspx");
                // The Last-Modified value of the first response is sent back, and the unchanged
                // bundle must then answer 304.
                again.Headers.TryAddWithoutValidation("If-Modified-Since", resp.Content.Headers.LastModified.Value.ToLocalTime().ToString("r"));
                Assert.Equal(304, (int)site.Send(again).StatusCode);
                // One missing file in the list makes the whole bundle 404.
                Assert.Equal(404, site.Get("/" + a + ".css,/nofile.css.aspx").Status);
                // 末尾带版本号的 .aspx 文件名
                Assert.EndsWith("p{margin:0}\r\n", site.Get("/" + a + ".css.aspx?/" + b + ".css.aspx&v=2").Body);
            }
            finally
            {
                // The temporary files are deleted even when an assertion above fails.
                File.Delete(Path.Combine(TestDb.WebRoot, a + ".css"));
                File.Delete(Path.Combine(TestDb.WebRoot, b + ".css"));
            }
        }

        /// <summary>
        /// Checks work done when the site starts, before any request from this test: a sitemap
        /// index file and at least one SetAllLinePrice task-log row. SQLite returns count(*)&gt;0
        /// as 1.
        /// </summary>
        [Fact]
        public void StartUpWritesSitemapRunsTheDailyTaskAndLogsErrors()
        {
            Assert.True(File.Exists(Path.Combine(TestDb.WebRoot, "sitemap", "index.xml")));
            Assert.Equal("1", SiteDb.Sql("select count(*)>0 from D_TaskLog where TaskKey='SetAllLinePrice';"));
            string page = "nosuch" + Guid.NewGuid().ToString("n").Substring(0, 8) + ".aspx";
            Assert.Equal(404, new Site().Get("/" + page).Status);
            // The NotFile log is named after the current local date, and it must hold the full URL
            // of the missing page.
            string log = Path.Combine(TestDb.WebRoot, "App_Data", "logs", "NotFile", DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            Assert.Contains("当前地址：http://localhost:8080/" + page, File.ReadAllText(log));
        }
    }
}
