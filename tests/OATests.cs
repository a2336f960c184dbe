/*
 * Drives member, booking, payment, prepaid card, guest book and back-office SMS flows of the site
 * over HTTP. It then checks the outcome in the OA data file, which OA() parses afresh on each
 * call, and at times in the site database. Member registers through WithCaptcha, which reads
 * captcha images with ReadCaptcha and Ink, then fetches the activation code from the recorded SMS
 * and logs in. NewLine inserts a line, and Book orders it and returns the 16-digit order number
 * that Order looks up in OA data. Random mobiles and GUID fragments keep each test's records
 * apart.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ObneBex.Tests
{
    /// <summary>
    /// F20–F24、游客名单、B8：会员中心、预订、付款页、储值卡、留言转发、后台短信，经 OA 替代服务（stubs/OAServer）
    /// </summary>
    public class OATests
    {
        /// <summary>
        /// Random is not thread-safe, so NewMobile draws from this shared instance only while
        /// holding a lock on it.
        /// </summary>
        static readonly Random rnd = new Random();

        /// <summary>OA 替代服务的存储（每次改动后写入 .run/oa-data.json）</summary>
        static JObject OA()
        {
            // The file is read again on each call, so every query sees OA state after the latest
            // request. A returned JObject is a snapshot and does not follow later changes.
            return JObject.Parse(File.ReadAllText(Path.Combine(TestDb.WebRoot, "..", ".run", "oa-data.json")));
        }

        static string NewMobile()
        {
            // Next excludes its upper bound, so this gives 139 followed by 10000000 to 99999998,
            // always eleven digits.
            lock (rnd) return "139" + rnd.Next(10000000, 99999999);
        }

        static JToken Order(string bsnID)
        {
            // Single throws when the order number is missing or recorded twice, so each lookup
            // also checks that OA holds exactly one such order.
            return OA()["orders"].Single(o => (string)o["BsnID"] == bsnID);
        }

        /// <summary>读出验证码图片上的字：逐位用网站同一画法画出候选字，取与图片红色笔画最相合的</summary>
        static string ReadCaptcha(Site site, string path, float size)
        {
            // The served image becomes the target mask. Each of the four positions is chosen
            // greedily: every candidate character is appended to those already chosen, padded with
            // spaces to four, drawn by the site's own CreateCodeImg at the same size, and scored
            // against the target.
            bool[,] target = Ink(site.Send(new HttpRequestMessage(HttpMethod.Get, Site.Root + path)).Content.ReadAsStreamAsync().Result);
            string code = "";
            for (int i = 0; i < 4; i++)
                code += "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ".OrderByDescending(c =>
                {
                    // The candidate image must not be larger than the target, or target[x, y]
                    // indexes out of range.
                    bool[,] ink = Ink(Obrobex.Function.CheckCode.CreateCodeImg((code + c).PadRight(4), size));
                    // Each candidate ink pixel adds one if the target is also inked there and
                    // subtracts one if not. Extra strokes are penalised, and target ink the
                    // candidate lacks is ignored. For example, 30 matching and 5 extra pixels
                    // score 25.
                    int score = 0;
                    for (int x = 0; x < ink.GetLength(0); x++)
                        for (int y = 0; y < ink.GetLength(1); y++)
                            if (ink[x, y]) score += target[x, y] ? 1 : -1;
                    return score;
                }).First();
            return code;
        }

        static bool[,] Ink(Stream gif)
        {
            // Rewinding lets the Bitmap read from the start whatever the stream's position.
            // Loading the type by name and using dynamic means no compile-time reference to
            // System.Drawing is needed.
            gif.Position = 0;
            dynamic b = Activator.CreateInstance(Type.GetType("System.Drawing.Bitmap, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), gif);
            var ink = new bool[b.Width, b.Height];
            for (int x = 0; x < ink.GetLength(0); x++)
                for (int y = 0; y < ink.GetLength(1); y++)
                {
                    dynamic p = b.GetPixel(x, y);
                    // A pixel counts as ink only when clearly red: R above 100, G and B below 90.
                    // For example, (200,40,40) is ink and (200,120,40) is not.
                    ink[x, y] = p.R > 100 && p.G < 90 && p.B < 90;
                }
            return ink;
        }

        /// <summary>带验证码提交；读错了（网站答 bad）就换一张再试</summary>
        static (string Code, string Body) WithCaptcha(Site site, string imgPath, float size, string bad, Func<string, string> post)
        {
            // Tries at most five captchas. A body without the bad marker returns at once. After
            // the fifth try (i == 4) the last result is returned even if it still holds the
            // marker, so the caller's assertion fails.
            for (int i = 0; ; i++)
            {
                string code = ReadCaptcha(site, imgPath, size), body = post(code);
                if (!body.Contains(bad) || i == 4) return (code, body);
            }
        }

        /// <summary>注册（短信激活码从 OA 替代服务读回）并登录，返回手机号与 OA 客户号</summary>
        static (string Mobile, string ClientID) Member(Site site, string pw = "pw1")
        {
            string mobile = NewMobile();
            // Registration retries while the answer contains ccerr. The accepted captcha text,
            // reg.Code, is posted again with the login below.
            var reg = WithCaptcha(site, "/member/Reg?a=checkcode", 14, "ccerr", cc => site.Post("/member/Reg?a=checkregmobile", "mobile", mobile, "PW", pw, "CC", cc).Body);
            Assert.Equal("True", reg.Body);
            // The latest SMS to this mobile with template 7 holds the activation code: six digits
            // after 激活码是.
            string sms = (string)OA()["sms"].Last(s => (string)s["Mobile"] == mobile && (string)s["TemplateID"] == "7")["Content"];
            // One wrong code first; fewer than five wrong tries still leave the right code valid.
            Assert.Equal("验证码错误，请重新输入！", site.Get("/member/Reg2?a=CheckValidate&Validate=000000x").Body);
            Assert.Equal("True", site.Get("/member/Reg2?a=CheckValidate&Validate=" + Regex.Match(sms, @"激活码是(\d{6})").Groups[1].Value).Body);
            Assert.Equal("True", site.Post("/member/login", "loginName", mobile, "loginPW", pw, "CC", reg.Code).Body);
            // Single also asserts that OA holds exactly one client with this mobile.
            return (mobile, (string)OA()["clients"].Single(c => (string)c["Mobile"] == mobile)["ClientID"]);
        }

        /// <summary>新线路（站点库）</summary>
        static string NewLine(int price = 100)
        {
            // Inserts a line of 3 days with the given default price, IsTour 0 and ShopID,
            // UrlTypeID and StateID 1. The new row id from last_insert_rowid() comes back as text.
            return SiteDb.Sql("insert into L_Line(LTitle,Days,DefaultPrice,IsTour,ShopID,UrlTypeID,StateID) values('OA线路" + Guid.NewGuid().ToString("n").Substring(0, 8) + "',3," + price + ",0,1,1,1); select last_insert_rowid();");
        }

        /// <summary>预订线路，返回订单号（网站答付款地址）</summary>
        static string Book(Site site, string lineID, string phone, string amount)
        {
            // The answer must be exactly the pay URL ending in a 16-digit order number, so the
            // last 16 characters are that number: …bsnID=1234567890123456 gives 1234567890123456.
            var r = site.Post("/yuding/6_" + lineID + "?a=save", "CName", "王五", "CPhone", phone, "PeopleNum", "2", "StartOff", "2030-5-1", "Amount", amount);
            Assert.Matches(@"^http://localhost/pay/pay\?bsnID=\d{16}$", r.Body);
            return r.Body.Substring(r.Body.Length - 16);
        }

        /// <summary>
        /// Follows one member from registration to logout. It checks the stored password, links
        /// reached from the home page and GetMenberInfo.ashx, profile and password changes, the
        /// password-reminder SMS, and that the old password fails afterwards.
        /// </summary>
        [Fact]
        public void MemberRegistersLogsInAndKeepsHisProfileAndPassword()
        {
            var site = new Site();
            Assert.Contains("name=\"loginName\"", site.Get("/member/login").Body);
            var m = Member(site);
            Assert.Equal("pw1", (string)OA()["clients"].Single(c => (string)c["ClientID"] == m.ClientID)["MemberPW"]);
            // 首页的“会员中心”与 GetMenberInfo 的链接，大小写与视图文件名不同
            Assert.Contains("<h1>会员中心</h1>", site.Get(Regex.Match(site.Get("/").Body, "href=\"http://localhost(/[^\"]*)\">会员中心").Groups[1].Value).Body);
            // The GetMenberInfo answer is searched for the /Member/orderlist path without an href
            // prefix, and only that path is requested.
            Assert.Contains("<h1>我的订单</h1>", site.Get(Regex.Match(site.Get("/Inc/GetMenberInfo.ashx").Body, "http://localhost(/Member/orderlist)").Groups[1].Value).Body);
            Assert.Equal("True", site.Post("/member/Myinfo", "name", "赵六", "sex", "2", "CardID", "2", "CardTxt", "E123", "Email", "z@example.com").Body);
            Assert.Contains("value=\"赵六\"", site.Get("/member/Myinfo").Body);
            Assert.Equal("旧密码错误！", site.Post("/member/SetPassword", "oldPW", "nope", "MemberPW", "pw2").Body);
            Assert.Equal("True", site.Post("/member/SetPassword", "oldPW", "pw1", "MemberPW", "pw2").Body);
            Assert.Equal("True", site.Get("/member/GetPw?a=GetPw&mobile=" + m.Mobile).Body);
            Assert.Contains("您的密码是pw2", (string)OA()["sms"].Last(s => (string)s["Mobile"] == m.Mobile)["Content"]);
            site.Get("/member/login?a=loginOut");
            Assert.Contains("<h1>会员注册</h1>", site.Get(Regex.Match(site.Get("/Inc/GetMenberInfo.ashx").Body, "http://localhost(/Member/reg\\?a=ref)").Groups[1].Value).Body);
            var list = site.Get("/member/orderList");
            // Once logged out, the order list must redirect with 302 instead of showing orders.
            Assert.Equal(302, list.Status);
            // WithCaptcha only repeats on ccerr, so a final False means the captcha passed and the
            // old password pw1 was refused.
            Assert.Equal("False", WithCaptcha(site, "/member/Reg?a=checkcode", 14, "ccerr", cc => site.Post("/member/login", "loginName", m.Mobile, "loginPW", "pw1", "CC", cc).Body).Body);
        }

        /// <summary>
        /// After five wrong codes, the right code answers Null instead of True.
        /// </summary>
        [Fact]
        public void SmsCodeIsVoidAfterFiveWrongTries()
        {
            var site = new Site();
            string mobile = NewMobile();
            Assert.Equal("True", WithCaptcha(site, "/member/Reg?a=checkcode", 14, "ccerr", cc => site.Post("/member/Reg?a=checkregmobile", "mobile", mobile, "PW", "pw1", "CC", cc).Body).Body);
            string code = Regex.Match((string)OA()["sms"].Last(s => (string)s["Mobile"] == mobile)["Content"], @"激活码是(\d{6})").Groups[1].Value;
            for (int i = 0; i < 5; i++)
                Assert.Equal("验证码错误，请重新输入！", site.Get("/member/Reg2?a=CheckValidate&Validate=x" + i).Body);
            Assert.Equal("Null", site.Get("/member/Reg2?a=CheckValidate&Validate=" + code).Body);
        }

        [Fact]
        public void BookingSendsTheOrderToOAAndAnswersThePayUrl()
        {
            var site = new Site();
            string lineID = NewLine(), phone = NewMobile();
            Assert.Contains("?a=save", site.Get("/yuding/6_" + lineID).Body);
            string bsnID = Book(site, lineID, phone, "200");
            var order = Order(bsnID);
            Assert.Equal("王五", (string)order["CName"]);
            Assert.Equal(200m, (decimal)order["TotalMoney"]);
            Assert.Equal("ZD01" + lineID.PadLeft(6, '0'), (string)order["ProductID"]);
            // Booking must also record a template 12 SMS to the contact phone.
            Assert.Contains(OA()["sms"], s => (string)s["Mobile"] == phone && (string)s["TemplateID"] == "12");
            Assert.Contains("订单号 " + bsnID, site.Get("/yuding/Success?bsnID=" + bsnID).Body);
            Assert.Contains("联系人不能为空", site.Post("/yuding/6_" + lineID + "?a=save", "CPhone", phone).Body);
            // 酒店页的预订链接；表单经 /js/order.js 提交，答 16 位订单号时转到预订成功页
            string hotel = SiteDb.Sql("insert into H_Hotel(HotelName,TagID,StarID,ShopID,OrderID,Price) values('订房酒店',458,3,1,0,300); select last_insert_rowid();");
            // The hotel page must link to the booking form with a site-relative href, unlike the
            // absolute links matched elsewhere.
            string form = site.Get(Regex.Match(site.Get("/hotel/" + hotel).Body, "href=\"(/yuding/9_" + hotel + ")\"").Groups[1].Value).Body;
            Assert.Contains("?a=save\" onsubmit=\"return submitOrder(this)\"", form);
            Assert.Contains("\"/yuding/Success?bsnID=\" + text", site.Get("/js/order.js").Body);
            // The hotel save answers the bare 16-digit order number rather than a pay URL.
            string hotelBsnID = site.Post("/yuding/9_" + hotel + "?a=save", "CName", "王五", "CPhone", phone, "StartOff", "2030-5-1", "Amount", "300").Body;
            Assert.Matches(@"^\d{16}$", hotelBsnID);
            Assert.Contains("订单号 " + hotelBsnID + " 订房酒店", site.Get("/yuding/Success?bsnID=" + hotelBsnID).Body);
            // 同一会话的购物单改记酒店页
            Assert.Contains("/hotel/" + hotel, SiteDb.Sql("select ProductUrl from S_Book where CPhone='" + phone + "';"));
        }

        /// <summary>
        /// A member's booking carries his OA ClientID at once. A guest booking carries another id
        /// until the guest logs in as that member in the same client; then OA shows the member's id
        /// on it and his order list includes it.
        /// </summary>
        [Fact]
        public void GuestOrderGoesToTheMemberAtLoginAndAMembersOrderAtOnce()
        {
            var member = new Site();
            var m = Member(member);
            string lineID = NewLine();
            Assert.Equal(m.ClientID, (string)Order(Book(member, lineID, NewMobile(), "100"))["ClientID"]);
            member.Get("/member/login?a=loginOut");

            var guest = new Site();
            string bsnID = Book(guest, lineID, NewMobile(), "100");
            Assert.NotEqual(m.ClientID, (string)Order(bsnID)["ClientID"]);
            // A wrong password fails after the captcha is checked, so cc.Code holds a captcha the
            // server has already taken.
            var cc = WithCaptcha(guest, "/member/Reg?a=checkcode", 14, "ccerr", c => guest.Post("/member/login", "loginName", m.Mobile, "loginPW", "x", "CC", c).Body);
            // 验证码只能用一次
            Assert.Equal("ccerr", guest.Post("/member/login", "loginName", m.Mobile, "loginPW", "pw1", "CC", cc.Code).Body);
            // A fresh captcha with the right password logs in and moves the guest order to the
            // member.
            Assert.Equal("True", WithCaptcha(guest, "/member/Reg?a=checkcode", 14, "ccerr", c => guest.Post("/member/login", "loginName", m.Mobile, "loginPW", "pw1", "CC", c).Body).Body);
            Assert.Equal(m.ClientID, (string)Order(bsnID)["ClientID"]);
            Assert.Contains(bsnID, guest.Get("/member/orderList").Body);
        }

        [Fact]
        public void MemberCookieIsEncryptedAndTheOALoginLinkExpires()
        {
            var site = new Site();
            var m = Member(site);
            string bsnID = Book(site, NewLine(), m.Mobile, "100");
            Assert.Contains(bsnID, site.Get("/member/orderList").Body);
            var forged = new Site();
            // A plain MemberID value in MenberIdentifier must not identify the member, so this
            // client sees none of his orders.
            forged.Cookies.Add(new Uri(Site.Root), new Cookie("MenberIdentifier", "MemberID=" + m.ClientID));
            Assert.DoesNotContain(bsnID, forged.Get("/member/orderList").Body);

            // The key and IV come from the test's own app settings and must match the site's, or
            // the link below cannot be read.
            var wr = new Obrobex.Safe.Rijndael(ConfigurationManager.AppSettings["RijndaelKey"], ConfigurationManager.AppSettings["RijndaelVi"]);
            // The link holds the encrypted client id and an encrypted yyyy-MM-dd HH:mm:ss time,
            // both URL-encoded. A time one minute past sets no OAMenberIdentifier cookie; five
            // minutes ahead is accepted, so the time acts as an expiry.
            Func<DateTime, string> link = t => "/member/OALogin?c=" + WebUtility.UrlEncode(wr.Encrypto(m.ClientID)) + "&v=" + WebUtility.UrlEncode(wr.Encrypto(t.ToString("yyyy-MM-dd HH:mm:ss")));
            var oa = new Site();
            oa.Get(link(DateTime.Now.AddMinutes(-1)));
            Assert.Null(oa.Cookie("OAMenberIdentifier"));
            // Send returns the 302 itself, so its Location can be checked before the list is
            // fetched.
            var ok = oa.Send(new HttpRequestMessage(HttpMethod.Get, Site.Root + link(DateTime.Now.AddMinutes(5))));
            Assert.EndsWith("/Member/orderList", ok.Headers.Location.OriginalString);
            Assert.Contains(bsnID, oa.Get("/Member/orderList").Body);
        }

        [Fact]
        public void MemberSeesCancelsAndSignsOrders()
        {
            var site = new Site();
            var m = Member(site);
            // The second booking has amount 0. Signing its contract answers nopay, while the first
            // can be signed.
            string line = NewLine(), bsnID = Book(site, line, m.Mobile, "100"), other = Book(site, line, m.Mobile, "0");
            string view = site.Get("/member/OrderView?bsnID=" + bsnID).Body;
            Assert.Contains("王五", view);
            // 订单页的游客名单链接（会员较早的订单）
            Assert.Contains("name=\"Name\"", site.Get(WebUtility.HtmlDecode(Regex.Match(view, "href=\"(/Inc/VisitorsList.aspx[^\"]+)\"").Groups[1].Value)).Body);
            Assert.Contains("旅游合同", site.Get("/member/HtView?bsnID=" + bsnID).Body);
            Assert.Equal("True", site.Get("/member/Signed?a=AgreeContract&bsnID=" + bsnID).Body);
            Assert.Equal(1, (int)OA()["contracts"].Single(c => (string)c["BsnID"] == bsnID)["IsAgree"]);
            Assert.Equal("nopay", site.Get("/member/Signed?a=AgreeContract&bsnID=" + other).Body);
            // Cancelling answers the refreshed order list without the order, and OA marks it
            // IsDelete 1.
            Assert.DoesNotContain(other, site.Get("/member/orderList?a=cancel&bsnID=" + other).Body);
            Assert.Equal(1, (int)Order(other)["IsDelete"]);
            // 别人的订单看不到、取消不了、签不了
            string stranger = Book(new Site(), line, NewMobile(), "100");
            // Another visitor's order gives empty view pages and an order-not-found answer to
            // signing and cancelling, and OA keeps IsDelete and IsAgree at 0.
            Assert.Equal("", site.Get("/member/OrderView?bsnID=" + stranger).Body);
            Assert.Equal("", site.Get("/member/HtView?bsnID=" + stranger).Body);
            Assert.Equal("订单不存在", site.Get("/member/Signed?a=AgreeContract&bsnID=" + stranger).Body);
            Assert.Contains("取消失败：订单不存在", site.Get("/member/orderList?a=cancel&bsnID=" + stranger).Body);
            Assert.Equal(0, (int)Order(stranger)["IsDelete"]);
            Assert.Equal(0, (int)OA()["contracts"].Single(c => (string)c["BsnID"] == stranger)["IsAgree"]);
            Assert.Contains("储值卡", site.Get("/member/PrepaidCard").Body);
            Assert.Equal(200, site.Get("/member/ZiXun").Status);
        }

        [Fact]
        public void BadBsnIDsAreTurnedAwayBeforeOA()
        {
            var site = new Site();
            Member(site);
            // Malformed order numbers (five digits, 16 digits plus a letter, letters) get empty
            // answers.
            Assert.Equal("", site.Get("/member/orderList?a=cancel&bsnID=12345").Body);
            Assert.Equal("", site.Get("/member/Signed?a=AgreeContract&bsnID=1234567890123456a").Body);
            Assert.Equal("", site.Get("/member/OrderView?bsnID=abc").Body);
            // Pay/Succeed still shows the completion alert for a malformed id; a well-formed id
            // with no order points back to the order list.
            Assert.Contains("alert('支付完成！')", site.Get("/Pay/Succeed?bsnID=123").Body);
            Assert.Contains("location='/Member/orderlist'", site.Get("/Pay/Succeed?bsnID=1999010100000001").Body);
            Assert.Contains("<h1>我的订单</h1>", site.Get("/Member/orderlist").Body);
            // The card page must not write a malformed bsnID into its form.
            Assert.DoesNotContain("value=\"123\"", site.Get("/Card/Pay.aspx?bsnID=123&Amount=5").Body);
            Assert.Contains("取消失败：订单不存在", site.Get("/member/orderList?a=cancel&bsnID=1999010100000001").Body);
        }

        /// <summary>储值卡付款（验证码、卡号密码），返回结果页</summary>
        static string CardPost(Site site, string a, params string[] fields)
        {
            // Card captchas are drawn at size 12 and retried while the answer has the card captcha
            // error. CC is appended after the caller's name/value pairs, and a is the query
            // string, empty for a plain card lookup.
            return WithCaptcha(site, "/Card/Index.aspx?a=checkcode", 12, "验证码错误", cc => site.Post("/Card/ShowPart.aspx" + a, fields.Concat(new[] { "CC", cc }).ToArray()).Body).Body;
        }

        /// <summary>
        /// Pays a 300 order as 100 then 200 on one card; the success page shows 100 paid after the
        /// first payment and paid in full after the second.
        /// </summary>
        [Fact]
        public void PaymentPagesFollowTheOrdersTotals()
        {
            var site = new Site();
            string bsnID = Book(site, NewLine(), NewMobile(), "300");
            Assert.Contains("应付 300 元", site.Get("/pay/pay?bsnID=" + bsnID).Body);
            CardPost(site, "?a=zhifu", "bsnID", bsnID, "Amount", "100", "CardID", "8800000001", "CardPW", "123456");
            Assert.Contains("已付 100 元", site.Get("/Pay/Succeed?bsnID=" + bsnID + "&paytotal=100").Body);
            CardPost(site, "?a=zhifu", "bsnID", bsnID, "Amount", "200", "CardID", "8800000001", "CardPW", "123456");
            Assert.Contains("已付清", site.Get("/Pay/Succeed?bsnID=" + bsnID + "&paytotal=200").Body);
        }

        [Fact]
        public void PrepaidCardPaysAnOrderAndTakesANewPassword()
        {
            var site = new Site();
            string bsnID = Book(site, NewLine(), NewMobile(), "50");
            Assert.Contains("value=\"" + bsnID + "\"", site.Get("/Card/Pay.aspx?bsnID=" + bsnID + "&Amount=50").Body);
            // An empty CC answers the captcha error.
            Assert.Contains("验证码错误！", site.Post("/Card/ShowPart.aspx?a=zhifu", "bsnID", bsnID, "Amount", "50", "CardID", "8800000001", "CardPW", "123456", "CC", "").Body);
            // The balance is read before paying, so the page must show it less 50: 500 before
            // gives 450.
            decimal balance = (decimal)OA()["cards"].Single(c => (string)c["CardID"] == "8800000001")["Balance"];
            string paid = CardPost(site, "?a=zhifu", "bsnID", bsnID, "Amount", "50", "CardID", "8800000001", "CardPW", "123456");
            Assert.Equal(balance - 50, decimal.Parse(Regex.Match(paid, @"余额 ([\d.]+) 元").Groups[1].Value));
            Assert.Contains("<td>" + bsnID + "</td>", paid);
            Assert.Contains(OA()["payments"], p => (string)p["BsnID"] == bsnID && (decimal)p["Amount"] == 50m);
            // Paying 600 from card 8800000002 must fail with insufficient balance.
            Assert.Contains("卡余额不足", CardPost(site, "?a=zhifu", "bsnID", bsnID, "Amount", "600", "CardID", "8800000002", "CardPW", "123456"));

            // The new password 654321 must replace 123456 for lookups. It is then set back, so
            // later runs and the 123456 payment above find the card as before.
            Assert.Contains("密码设置成功！", CardPost(site, "?a=setpassword", "CardID", "8800000002", "CardPW", "123456", "NewCardPW", "654321"));
            Assert.Contains("卡号或密码错误！", CardPost(site, "", "CardID", "8800000002", "CardPW", "123456"));
            Assert.Contains("储值卡 8800000002", CardPost(site, "", "CardID", "8800000002", "CardPW", "654321"));
            Assert.Contains("密码设置成功！", CardPost(site, "?a=setpassword", "CardID", "8800000002", "CardPW", "654321", "NewCardPW", "123456"));
        }

        [Fact]
        public void GuestBookPostIsSavedPushedSentToOAAndMailed()
        {
            string token = "gb" + Guid.NewGuid().ToString("n").Substring(0, 10);
            var site = new Site();
            // 留言列表页链到留言表单 Inc/index.aspx，表单里的上传页把图片存进 upfiles/GuestBookImg，回传本站的地址
            string form = site.Get(Regex.Match(site.Get("/liuyan/p1").Body, "href=\"(/Inc/index.aspx)\"").Groups[1].Value).Body;
            Assert.Contains("<form method=\"post\" action=\"/liuyan/0\">", form);
            // Exactly five inputs must carry the names posted to /liuyan/0 below, including the
            // spelling Moble.
            Assert.Equal(5, Regex.Matches(form, "name=\"(Name|Moble|Mail|TagID|Content)\"").Count);
            Assert.Contains("name=\"Filedata\"", site.Get(Regex.Match(form, "<iframe src=\"([^\"]*)\"").Groups[1].Value).Body);
            // These bytes are uploaded twice and must come back unchanged from each returned URL.
            byte[] gif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");
            var up = new MultipartFormDataContent { { new ByteArrayContent(gif), "Filedata", token + ".gif" } };
            string answer = site.Send(new HttpRequestMessage(HttpMethod.Post, Site.Root + "/guestbook/getjson?action=upfile") { Content = up }).Content.ReadAsStringAsync().Result;
            // The upfile answer calls CallBack with the stored URL, a numeric .gif name under
            // upfiles/GuestBookImg, and the uploaded name, which carries the token.
            string url = Regex.Match(answer, @"CallBack\('(" + Site.Root + @"/upfiles/GuestBookImg/\d+\.gif)','" + token + @"\.gif'\)").Groups[1].Value;
            // A new HttpClient fetches the image without the Site client's cookies.
            Assert.Equal(gif, new HttpClient().GetByteArrayAsync(url).Result);
            var image = new ByteArrayContent(gif);
            image.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("image/gif");
            // The CKEditor upload must pass CKEditorFuncNum, 7 here, back as the first
            // callFunction argument with the stored URL.
            answer = site.Send(new HttpRequestMessage(HttpMethod.Post, Site.Root + "/guestbook/getjson?action=ckeditorupload&CKEditorFuncNum=7") { Content = new MultipartFormDataContent { { image, "upload", "b.gif" } } }).Content.ReadAsStringAsync().Result;
            Assert.Equal(gif, new HttpClient().GetByteArrayAsync(Regex.Match(answer, @"callFunction\(7,'(" + Site.Root + @"/upfiles/GuestBookImg/\d+\.gif)'").Groups[1].Value).Result);
            Assert.Equal("True", site.Post("/liuyan/0", "Name", "钱七", "Moble", NewMobile(), "Mail", "q@example.com", "TagID", "0", "Content", token).Body);
            Assert.Equal("1", SiteDb.Sql("select count(*) from G_GuestBook where Content='" + token + "';"));
            // The post must also reach OA as a WeChat message with GroupIDs 1 that contains the
            // token.
            Assert.Contains(OA()["weixin"], w => ((string)w["Msg"]).Contains(token) && (string)w["GroupIDs"] == "1");
            string run = Path.Combine(TestDb.WebRoot, "..", ".run", "mailpush");
            // Push and mail output are files under .run/mailpush; one file in each folder must
            // contain the token.
            Assert.Contains(Directory.GetFiles(Path.Combine(run, "push")), f => File.ReadAllText(f).Contains(token));
            Assert.Contains(Directory.GetFiles(Path.Combine(run, "mail")), f =>
            {
                // The body starts at the first blank line. It must be base64 only and decode as
                // UTF-8 to text holding the token.
                string eml = File.ReadAllText(f), body = eml.Substring(Regex.Match(eml, @"\r?\n\r?\n").Index).Trim();
                return eml.Contains("Content-Transfer-Encoding: base64") && Regex.IsMatch(body, @"^[A-Za-z0-9+/=\s]+$")
                    && Encoding.UTF8.GetString(Convert.FromBase64String(body)).Contains(token);
            });
        }

        [Fact]
        public void VisitorNamesAndRemarkAreKeptOnTheOrder()
        {
            var site = new Site();
            string bsnID = Book(site, NewLine(), NewMobile(), "100"), page = "/Inc/VisitorsList.aspx?bsnid=" + bsnID;
            // totalPeople=3 makes the edit form show three Name fields.
            Assert.Equal(3, Regex.Matches(site.Get(page + "&a=edit&totalPeople=3").Body, "name=\"Name\"").Count);
            // Repeated names post one value per visitor in order, so the first Name pairs with the
            // first Sex, CardID and CardTxt; Sex 1 lists as 男 and 2 as 女.
            Assert.Equal("True", site.Post(page + "&a=save", "Name", "张三", "Name", "李四", "Sex", "1", "Sex", "2", "CardID", "1", "CardID", "2", "CardTxt", "A1", "CardTxt", "B2", "Mobile", "", "Mobile", "").Body);
            string list = site.Get(page + "&a=list").Body;
            Assert.Contains("张三 男 A1", list);
            Assert.Contains("李四 女 B2", list);
            Assert.Equal("True", site.Post(page + "&a=saveremark", "remark", "靠窗").Body);
            Assert.Equal("靠窗", (string)Order(bsnID)["ClientRemark"]);
            // 别的访客既看不到也改不了这张订单的名单
            var other = new Site();
            // A different client is refused both the list and the save, and the first visitor's
            // list stays as it was.
            Assert.Equal("False", other.Get(page + "&a=list").Body);
            Assert.Equal("False", other.Post(page + "&a=save", "Name", "王五", "Sex", "1", "CardID", "1", "CardTxt", "C3", "Mobile", "").Body);
            Assert.Contains("张三 男 A1", site.Get(page + "&a=list").Body);
        }

        [Fact]
        public void BackOfficeSendsAGuestBookSms()
        {
            var site = new Site();
            site.SysLogin();
            string mobile = NewMobile();
            // The SMS form must show the mobile given as mb.
            Assert.Contains(mobile, site.Get("/sys/GuestBook/Show.aspx?a=sms&mb=" + mobile).Body);
            Assert.Equal("True", site.Post("/sys/GuestBook/Show.aspx?a=sendsms", "moblie", mobile, "content", "您的留言已回复").Body);
            Assert.Contains(OA()["sms"], s => (string)s["Mobile"] == mobile && (string)s["Content"] == "您的留言已回复");
            // Sending to the malformed number 123 answers False.
            Assert.Equal("False", site.Post("/sys/GuestBook/Show.aspx?a=sendsms", "moblie", "123", "content", "x").Body);
        }
    }
}
