/*
 * Drives whole pages and handlers of the site, and some BLL classes directly, against the services
 * they call. Helpers make a unique line row, write a changed product into the price-control
 * service's JSON data file, and read back a line's prices, so each price test has its own data.
 * One test hosts its own HttpListener for the car API, switching the answer body between calls to
 * see which answers get cached. Tests that change shared files, such as the settings file or a
 * Web.config copy, restore or delete them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using ObneBex.Front.BLL.Car;
using Xunit;

namespace ObneBex.Tests
{
    /// <summary>
    /// 与外部系统相关的工作：F17 租车、B21 控价、B22 平台处理程序、B18 天气、B10 邮件、B23 文件管理、安装配置页
    /// </summary>
    public class OutsideTests
    {
        /// <summary>
        /// The static constructor runs before any test of this class, so the car log folder is set
        /// to a temp folder before any car request writes to it.
        /// </summary>
        static OutsideTests()
        {
            ObneBex.Front.COM.WebConfig.AlamoLogsDir = Path.Combine(Path.GetTempPath(), "obnebex-alamo-logs");
        }

        /// <summary>
        /// The first eight hex digits of a new GUID, used to make names unique per run.
        /// </summary>
        static string Uid() { return Guid.NewGuid().ToString("N").Substring(0, 8); }
        /// <summary>
        /// A date n days after today in yyyy-MM-dd form, so the car search dates stay in the
        /// future.
        /// </summary>
        static string Day(int n) { return DateTime.Today.AddDays(n).ToString("yyyy-MM-dd"); }
        /// <summary>
        /// Run-time folders, such as the service data and the mail drop, sit in a .run folder
        /// beside the web root.
        /// </summary>
        static string RunPath(string name) { return Path.Combine(Path.GetDirectoryName(TestDb.WebRoot), ".run", name); }
        /// <summary>
        /// A browser session logged in as a system user, needed by the admin pages and handlers.
        /// </summary>
        static Site Sys() { var site = new Site(); site.SysLogin(); return site; }
        /// <summary>
        /// Inserts a line with a unique title under shop 1 and returns its new LineID.
        /// </summary>
        static string NewLine() { return SiteDb.Sql("insert into L_Line(title, ShopID) values('外部" + Uid() + "', 1); select last_insert_rowid();"); }

        /// <summary>控价替代服务的数据里加一个有变动的线路商品</summary>
        static void PriceProduct(string lineID, string degrees, string prices)
        {
            string path = RunPath("outside/pricecontrol-data.json");
            // The file is read, appended to and written back, so each call adds one product to
            // whatever earlier tests left there.
            var data = JObject.Parse(File.ReadAllText(path));
            ((JArray)data["products"]).Add(JObject.Parse("{ProductTypeID:1,WProductID:'" + lineID + "',productID:'7" + lineID + "',UpdateDate:'2026-12-01 10:00:00',Profit:10,Percentage:15,State:0,Degrees:" + degrees + ",Prices:" + prices + "}"));
            File.WriteAllText(path, data.ToString());
        }

        static string Prices(string lineID)
        {
            // Gives one DName:Cost/Price/MarketPrice entry per price row of the line, ordered by
            // degree name, with rows joined by commas instead of newlines.
            return SiteDb.Sql("select d.DName||':'||p.Cost||'/'||p.Price||'/'||p.MarketPrice from L_DatePrice p join L_Degree d on d.DegreeID=p.DegreeID where p.LineID=" + lineID + " order by d.DName;").Replace("\n", ",");
        }

        [Fact]
        public void CarRentalSearchChooseAndOrder()
        {
            var site = new Site();
            // With no choice made, the page lists countries with the default one, AU, selected.
            Assert.Contains("<option value=\"AU\" desc=\"AU,61,9\" selected=\"selected\">澳大利亚</option>", site.Get("/Car/SearchCar").Body);
            // The address action returns the pickup locations of one area of a country.
            Assert.Contains("<option value=\"SYDC02\"", site.Get("/Car/SearchCar?a=address&country=AU&area=SYD").Body);
            string[] search = { "country", "AU", "contractName", "全险套餐", "typeName", "", "pickup_area", "SYD", "pickup_address", "SYDT01", "pickupdate", Day(30), "pickuptime", "09:00",
                "dropoff_area", "MEL", "dropoff_address", "MELT01", "dropoffdate", Day(34), "dropofftime", "12:00", "driverAge", "25" };
            string list = site.Post("/Car/SearchCar?a=searchcar", search).Body;
            // Picks the link of one car from the result list and HTML-decodes it, since &amp; in
            // the href must become & before it is requested.
            string href = WebUtility.HtmlDecode(Regex.Match(list, "href=\"([^\"]*carid=IFAR[^\"]*)\"").Groups[1].Value);
            Assert.Contains("price=550", href); // 4 天 3 小时算 5 天 x (90 + 套餐 20)
            // The choose step is posted with the same search fields, and its page shows the pickup
            // place.
            string chosen = site.Post(href, search).Body;
            Assert.Contains("取车：悉尼机场", chosen);
            var order = new List<string>();
            // The chosen page carries the booking state as hidden inputs, which are copied as name
            // and value pairs into the order form.
            foreach (Match m in Regex.Matches(chosen, "<input type=\"hidden\" name=\"(\\w+)\" value=\"([^\"]*)\""))
            {
                order.Add(m.Groups[1].Value);
                order.Add(WebUtility.HtmlDecode(m.Groups[2].Value));
            }
            string who = "租" + Uid();
            // Driver details are added; sname and lname are stored together as the booking's
            // CName, which the query below looks up.
            order.AddRange(new[] { "equipId", "GPS", "sname", who, "lname", "先生", "email", "a@b.example", "CPhone", "13800000000", "age", "30" });
            Assert.Equal("True", site.Post("/Car/SearchCar?a=ordercar", order.ToArray()).Body);
            // The booking is expected to record the product name, the price of 550 and the pickup
            // day.
            Assert.Equal("澳大利亚Alamo租车|550|" + Day(30), SiteDb.Sql("select Product||'|'||PriceCount||'|'||StartOff from S_Book where CName='" + who + "先生';"));
        }

        [Fact]
        public void CarApiAnswersAreParsedIntoOptionsAndHtml()
        {
            string cond = "{\"status\":\"1\",\"val\":{\"country\":[{\"sVal\":\"AU\",\"sTxt\":\"澳\",\"desc\":\"d\",\"isDefault\":\"1\"},{\"sVal\":\"US\",\"sTxt\":\"美\",\"desc\":\"e\",\"isDefault\":\"0\"}]}}";
            // 没有选定时选中 isDefault 为 "0" 的一项
            Assert.Equal("<option value=\"AU\" desc=\"d\" >澳</option><option value=\"US\" desc=\"e\" selected=\"selected\">美</option>", Country.GetOptionStr(cond));
            Assert.StartsWith("<option value=\"AU\" desc=\"d\" selected=\"selected\">", Country.GetOptionStr(cond, "AU"));
            Assert.Equal("", Country.GetOptionStr("{\"status\":\"-12\"}"));
            Assert.Equal("", Country.GetOptionStr("busy"));
            // The BLL is made without running its constructor, so these calls check parsing that
            // needs none of its constructed state.
            var bll = (AlamoBLL)FormatterServices.GetUninitializedObject(typeof(AlamoBLL));
            string html = bll.ParseSearchCarToHtml("{\"status\":\"1\",\"val\":{\"batchid\":\"b&1\",\"car\":[{\"carid\":\"C1\",\"pic\":\"/p.jpg\",\"price\":\"99\",\"agent_price\":\"90\",\"currency\":\"AUD\",\"name\":\"<车>\",\"desc\":\"d\"}]}}");
            // The car name is HTML-encoded in the output.
            Assert.Contains("<span>&lt;车&gt;</span>", html);
            // batchid b&1 is URL-encoded to b%261 inside the link, and the link's own separators
            // are HTML-encoded as &amp;.
            Assert.Contains("href=\"/Car/SearchCar?a=choosecar&amp;batchid=b%261&amp;carid=C1&amp;", html);
            Assert.Equal("没有符合条件的车辆", bll.ParseSearchCarToHtml("{\"status\":\"1\",\"val\":{\"batchid\":\"b\",\"car\":[]}}"));
            // A failing status gives the same no-cars message as an empty car list.
            Assert.Equal("没有符合条件的车辆", bll.ParseSearchCarToHtml("{\"status\":\"-42\"}"));
            Assert.Equal("选择车辆失败！", bll.ParseChooseCarToHtml("{\"status\":\"-42\"}"));
            // An answer with refNum and bookingId counts as a success; the next one, with no
            // bookingId and a refNum one character shorter, does not.
            Assert.True(bll.IsOrderSuccess("{\"status\":\"1\",\"val\":{\"refNum\":\"C20270301123456\",\"bookingId\":\"7\"}}"));
            Assert.False(bll.IsOrderSuccess("{\"status\":\"1\",\"val\":{\"refNum\":\"C2027030112345\"}}"));
            // A failing status gives the timeout message instead of the field value.
            Assert.Equal("数据超时，请重新查询", bll.GetOrderRefNum("{\"status\":\"-42\"}", "refNum"));
        }

        [Fact]
        public void CarConditionsAndLocationsAreCachedOnlyWhenTheApiSucceeds()
        {
            int hits = 0;
            string body = "";
            // The listener runs on a background thread and answers each request with the current
            // body, counting hits, so the test can change the answer between calls.
            var api = new HttpListener(); // 测试用的租车接口：AlamoDomain 在测试的 App.config 中指向它
            api.Prefixes.Add("http://127.0.0.1:18093/");
            api.Start();
            new Thread(() =>
            {
                while (api.IsListening)
                {
                    try
                    {
                        var c = api.GetContext();
                        Interlocked.Increment(ref hits);
                        byte[] b = Encoding.UTF8.GetBytes(body);
                        c.Response.OutputStream.Write(b, 0, b.Length);
                        c.Response.Close();
                    }
                    catch { }
                }
            }) { IsBackground = true }.Start();
            try
            {
                string ok = "{\"status\":\"1\",\"val\":{}}", fail = "{\"status\":\"-41\"}";
                body = "<html>busy</html>";
                // A body that is not JSON gives an empty string.
                Assert.Equal("", QueryParameters.CondList());
                body = fail;
                // A failing status is handed back but not kept.
                Assert.Equal(fail, QueryParameters.CondList());
                body = ok;
                Assert.Equal(ok, QueryParameters.CondList());
                body = fail;
                // After a good answer, the cached one is returned even though the service now
                // fails, and no request is made.
                Assert.Equal(ok, QueryParameters.CondList());
                // The three hits are the busy, fail and ok calls; the last call was served from
                // the cache.
                Assert.Equal(3, hits);

                string loc = "{\"status\":\"1\",\"val\":[]}";
                body = loc;
                Assert.Equal(loc, Address.LocList("AU", "SYD"));
                body = fail;
                // Country and area are expected to be trimmed and matched ignoring case, so this
                // call hits the cache entry for AU and SYD.
                Assert.Equal(loc, Address.LocList(" au", "SYD "));
                Assert.Equal(fail, Address.LocList("AU", "MEL"));
                // A failing answer for MEL is not cached, so the repeat call asks the service
                // again.
                Assert.Equal(fail, Address.LocList("AU", "MEL"));
                // Hits 4 to 6 are the first SYD call and the two MEL calls.
                Assert.Equal(6, hits);
                // An empty area is refused with a message before any request.
                Assert.Equal("country|area不能为空", Address.LocList("AU", ""));
            }
            finally
            {
                api.Stop();
            }
        }

        [Fact]
        public void PriceControlTakesEveryChangedProduct()
        {
            var site = Sys();
            string line = NewLine();
            PriceProduct(line, "[{DegreeID:'d1',DName:'标准',Readme:'',OrderID:'1'}]", "[{GoOffDate:'2027-05-01',Cost:'1000',DegreeID:'d1',IsSpecials:'0'}]");
            // A result other than 0 means at least one changed product was taken in.
            Assert.NotEqual("0", site.Get("/sys/Home/PriceControl.aspx?a=pricecontrol").Body);
            // Price is cost plus 10 percent and market price is cost plus 15 percent: 1000 + 100 =
            // 1100 and 1000 + 150 = 1150.
            Assert.Equal("标准:1000/1100/1150", Prices(line));
            // The line records the service's product ID and the product's update time.
            Assert.Equal("7" + line + "|2026-12-01 10:00:00", SiteDb.Sql("select SELRABEXProductID||'|'||SELRABEXUpdateTime from L_Line where LineID=" + line + ";"));
            Assert.Equal("0", site.Get("/sys/Home/PriceControl.aspx?a=pricecontrol").Body); // 已取过的商品不再给出
        }

        [Fact]
        public void PriceControlKeepsDegreesByNameAndDropsTheRest()
        {
            var site = Sys();
            string line = NewLine();
            // ids holds the DegreeID of the existing degree 标准; the second degree, 旧房型, has no
            // match in the service data.
            string ids = SiteDb.Sql("insert into L_Degree(LineID,DName,OrderID) values(" + line + ",'标准',1); select last_insert_rowid(); insert into L_Degree(LineID,DName,OrderID) values(" + line + ",'旧房型',2);");
            PriceProduct(line, "[{DegreeID:'a',DName:'标准',Readme:'',OrderID:'5'},{DegreeID:'b',DName:'豪华',Readme:'海景',OrderID:'6'}]",
                "[{GoOffDate:'2027-05-01',Cost:'999',DegreeID:'a',IsSpecials:'0'},{GoOffDate:'2027-05-01',Cost:'1999',DegreeID:'b',IsSpecials:'1'}]");
            // The action for a single product is named by ProductTypeID and WProductID.
            Assert.Equal("True", site.Get("/sys/Home/PriceControl.aspx?a=pricecontrol&ProductTypeID=1&WProductID=" + line).Body);
            // 标准 keeps its DegreeID and takes the service's OrderID 5, 豪华 is added with 6, and 旧房型
            // is gone.
            Assert.Equal(ids + "|标准|5\n" + "豪华|6", SiteDb.Sql("select case when DName='标准' then DegreeID||'|' else '' end||DName||'|'||OrderID from L_Degree where LineID=" + line + " order by OrderID;"));
            // The market prices follow the same integer rule with 15 percent: 999 * 15 / 100 = 149
            // gives 1148, and 1999 gives 2198 and 2298.
            Assert.Equal("标准:999/1098/1148,豪华:1999/2198/2298", Prices(line)); // 整数运算：999 + 999*10/100
        }

        [Fact]
        public void SelrabexNoticeUpdatesOrCancelsTheLine()
        {
            var site = new Site();
            string line = NewLine(), gone = NewLine();
            PriceProduct(line, "[{DegreeID:'d',DName:'标准',Readme:'',OrderID:'1'}]", "[{GoOffDate:'2027-06-01',Cost:'200',DegreeID:'d',IsSpecials:'0'}]");
            // The notice handler works without a login and applies the service's prices for the
            // named line: 200 gives 220 and 230.
            Assert.Equal("True", site.Get("/Platform/selrabex.ashx?a=updateproduct&ProductTypeID=1&WProductID=" + line).Body);
            Assert.Equal("标准:200/220/230", Prices(line));
            // This line has a product ID set but no product in the service data.
            SiteDb.Sql("update L_Line set SELRABEXProductID=5 where LineID=" + gone + ";");
            Assert.Equal("True", site.Get("/Platform/selrabex.ashx?a=updateproduct&ProductTypeID=1&WProductID=" + gone).Body);
            // For a product the service no longer gives, the line's product ID is reset to 0.
            Assert.Equal("0", SiteDb.Sql("select SELRABEXProductID from L_Line where LineID=" + gone + ";"));
        }

        [Fact]
        public void ConvertTobjectSwapsSupplierCodesForNames()
        {
            string line = NewLine();
            SiteDb.Sql("insert into L_Journey(LineID,DateOrderID,Content) values(" + line + ",1,'住H.1003，乘B.1002，再住h.1003；X.9999');");
            // Without a login, the handler answers with a no-permission message.
            Assert.Equal("无权限", new Site().Get("/Platform/ConvertTobject.ashx?lineID=" + line).Body);
            string page = Sys().Get("/Platform/ConvertTobject.ashx?lineID=" + line).Body;
            // 同一编号只替换第一次出现的写法；OA 列表里没有的编号换成空
            Assert.Contains("住滨海大酒店，乘金桥旅游巴士，再住h.1003；<br/>", page);
            Assert.Contains("，替换次数：3，替换个数4", page);
        }

        [Fact]
        public void OpjsWritesTheSupplierPanelOfALine()
        {
            string line = NewLine();
            // The suppliers are inserted out of order so the output shows they are listed by
            // OrderID.
            SiteDb.Sql("insert into L_SToL(LineID,SID,OrderID) values(" + line + ",1002,2),(" + line + ",1001,1);");
            // Without a login, the script writes nothing.
            Assert.Equal("document.write('')", new Site().Get("/Platform/OPJS.ashx?lineID=" + line).Body);
            string js = Sys().Get("/Platform/OPJS.ashx?lineID=" + line).Body;
            Assert.StartsWith("document.write(\"<style", js);
            // The panel is written inside a JavaScript string, so its quotes come out escaped
            // twice.
            Assert.Contains("tobjectAPI.Init(\\\"ListSuppliersID\\\",\\\"1001,1002\\\",true)", js);
            Assert.Contains("/Platform/ConvertTobject.ashx?lineid=" + line + "\\\"", js);
        }

        [Fact]
        public void WeatherIsSavedListedAndShown()
        {
            var site = Sys();
            string name = "天气" + Uid();
            // The form is posted with weatherID 0, and the saved row is found again by its unique
            // name.
            Assert.Equal("True", site.Post("/sys/Weather/Show.aspx?a=save", "weatherID", "0", "WeatherName", name, "IP138Url", "http://127.0.0.1:8095/ip138/sanya.htm", "CentralID", "101310201", "TagIDs", "").Body);
            string id = SiteDb.Sql("select WeatherID from W_Weather where WeatherName='" + name + "';");
            Assert.Contains(name, site.Get("/sys/Weather/List.aspx?keyWord=" + Uri.EscapeDataString(name)).Body);
            Assert.Contains("value=\"101310201\"", site.Get("/sys/Weather/Show.aspx?a=show&weatherID=" + id).Body);
        }

        [Fact]
        public void WeatherOfATagIsFetchedFromTheWeatherPages()
        {
            // This test uses the BLL without any page, so it prepares the database itself.
            TestDb.Ensure();
            var bll = new ObneBex.SYS.BLL.Weather.WeatherBLL();
            string id = "0", other = "0";
            // Save takes the ID by ref; the row is bound to tag 9901 and its pages come from the
            // local weather pages.
            bll.Save(ref id, new NameValueCollection { { "weatherID", "0" }, { "WeatherName", "三亚" }, { "IP138Url", "http://127.0.0.1:8095/ip138/sanya.htm" }, { "CentralID", "101310201" }, { "TagIDs", "9901" } });
            // A second row, bound to tag 9902, points at a page that cannot be fetched.
            bll.Save(ref other, new NameValueCollection { { "weatherID", "0" }, { "WeatherName", "无" }, { "IP138Url", "http://127.0.0.1:8095/ip138/nowhere.htm" }, { "CentralID", "101310201" }, { "TagIDs", "9902" } });
            var dt = bll.ReadByTag("9901");
            string ip138 = (string)dt.Rows[0]["IP138Content"], central = (string)dt.Rows[0]["CentralContent"];
            // The dated heading is built from today's date, so the weather is expected to be read
            // at request time.
            Assert.StartsWith("<table><tr><th>日期</th><td>" + DateTime.Today.ToString("M月d日") + " 周", ip138);
            Assert.Contains("<th>气温</th><td>28℃～21℃</td>", ip138);
            // Only the first <dl> block of the central content is compared.
            Assert.Equal("<dl><dt><h4>穿衣指数</h4></dt><dd><span>舒适</span><p>舒适，建议穿T恤、薄外套</p></dd></dl>", Regex.Match(central, "^<dl>.*?</dl>").Value);
            Assert.Equal(DateTime.Today, Convert.ToDateTime(dt.Rows[0]["UpDateTime"]).Date);
            // 有一个页面取不到时不写入
            Assert.Equal(DBNull.Value, bll.ReadByTag("9902").Rows[0]["UpDateTime"]);
        }

        [Fact]
        public void MailSendGoesOutThroughSmtp()
        {
            string title = "mail-" + Uid();
            Assert.Equal("True", Sys().Post("/sys/Mail/Send.aspx?a=Send", "EmailAddress", "guest@example.com", "EmailTitle", title, "emailContent", "你好").Body);
            // Each sent mail is expected as an .eml file in the mail drop folder, found by its
            // unique title and the address.
            Assert.Contains(Directory.GetFiles(RunPath("mailpush/mail"), "*.eml").Select(File.ReadAllText), m => m.Contains(title) && m.Contains("guest@example.com"));
        }

        [Fact]
        public void FilesManagerShowsFilesAndSavesOnlyTheSettingsFile()
        {
            // Without a login, the file manager refuses access.
            Assert.Contains("没有权限", new Site().Get("/FilesManager.aspx").Body);
            var site = Sys();
            string dir = Path.Combine(TestDb.WebRoot, "App_Data", "config"), settings = Path.Combine(dir, "settings.config"), other = Path.Combine(dir, "other" + Uid() + ".txt");
            // The shipped settings file is kept here and written back in finally, so a failed test
            // does not leave it changed.
            string shipped = File.ReadAllText(settings);
            File.WriteAllText(other, "keep");
            try
            {
                // The directory view links each subfolder with its path URL-encoded.
                Assert.Contains("Path=App_Data%2fconfig%2f\"><img  border=\"0\" src=\"/Themes/sys/themes1/dir.jpg\" />config</a>", site.Get("/FilesManager.aspx?ViewType=dir&Path=App_Data/").Body);
                foreach (var f in new[] { settings, other })
                {
                    string url = "/FilesManager.aspx?ViewType=file&Path=App_Data/config/" + Path.GetFileName(f);
                    string page = site.Get(url).Body;
                    // The file content is shown HTML-encoded inside the textarea.
                    Assert.Contains(WebUtility.HtmlEncode(File.ReadAllText(f)) + "</textarea>", page);
                    var post = new List<string> { "HiddenFieldContent", "changed", "ButtonSaveTxt", "保存" };
                    // The hidden __ postback fields of the page are copied, so the save button's
                    // postback is accepted.
                    foreach (Match m in Regex.Matches(page, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
                        post.AddRange(new[] { m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value) });
                    // Only the settings file may be saved; any other file is refused with a
                    // message.
                    Assert.Contains(f == settings ? "保存成功" : "不能修改本文件", site.Post(url, post.ToArray()).Body);
                }
                Assert.Equal("changed", File.ReadAllText(settings));
                Assert.Equal("keep", File.ReadAllText(other));
            }
            finally
            {
                File.WriteAllText(settings, shipped);
                File.Delete(other);
            }
        }

        [Fact]
        public void SetupPageWritesTheAppSettingsAndLeavesSetupMode()
        {
            // Outside setup mode the setup page answers 404.
            Assert.Equal(404, new Site().Get("/Config.aspx").Status);
            string copy = Path.Combine(Path.GetTempPath(), "web-" + Uid() + ".config");
            // A temp copy of Web.config is switched into setup mode, so the real file is not
            // touched.
            File.WriteAllText(copy, File.ReadAllText(Path.Combine(TestDb.WebRoot, "Web.config")).Replace("<add key=\"Config\" value=\"false\" />", "<add key=\"Config\" value=\"true\" />"));
            // Save writes the given values into that config file.
            ObneBex.Web.Extend.ConfigPage.Save(copy, new NameValueCollection { { "SiteTitleName", "新站名" }, { "Config", "true" } });
            var settings = XDocument.Load(copy).Root.Element("appSettings").Elements("add").ToDictionary(a => (string)a.Attribute("key"), a => (string)a.Attribute("value"));
            // Although Config is posted as true, saving sets it to false, which ends setup mode.
            Assert.Equal("false", settings["Config"]);
            Assert.Equal("新站名", settings["SiteTitleName"]);
            // Keys that were not posted keep their values from the file.
            Assert.Equal("ObneBex", settings["SiteShortName"]);
            File.Delete(copy);
        }
    }
}
