/*
 * Drives each online payment page of the running site end to end. A test books a fresh line order
 * with Order, follows the order's pay page to the chosen payment page with PayLink and Get, and
 * replays the resulting request against the gateway at Gateway. It then calls Paid so the gateway
 * notifies the site, and checks the payment rows and SMS records that the site wrote into the OA
 * data file. Redirects are never followed automatically, so each test reads Location headers
 * itself, and Refresh takes the target out of meta-refresh pages. The last two tests call the
 * alipay and tenpay signing classes directly, to pin down which parameters are signed and how a
 * changed value or sign fails verification.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ObneBex.Tests
{
    /// <summary>
    /// F21 在线支付页面（支付宝、网银、财付通 PC 与 WAP、易宝回调），经支付网关替代服务（stubs/PayGateway，127.0.0.1:8096）
    /// 与 OA 替代服务；以及支付 SDK 替代实现（stubs/PaySdk）的签名与验签规则
    /// </summary>
    public class PaymentTests
    {
        const string Gateway = "http://127.0.0.1:8096";
        /// <summary>
        /// Random source for customer mobiles; Order locks it because Random is not thread-safe.
        /// </summary>
        static readonly Random rnd = new Random();

        /// <summary>
        /// Re-reads the OA data file on every call, so each assertion sees what the site has
        /// written up to that moment.
        /// </summary>
        static JObject OA()
        {
            return JObject.Parse(File.ReadAllText(Path.Combine(TestDb.WebRoot, "..", ".run", "oa-data.json")));
        }

        /// <summary>
        /// Empty when the site has recorded nothing for the order, which several tests assert
        /// before the paid notice arrives.
        /// </summary>
        static JToken[] Payments(string bsnID)
        {
            return OA()["payments"].Where(p => (string)p["BsnID"] == bsnID).ToArray();
        }

        /// <summary>预订一条新线路，返回订单号与客户手机</summary>
        static (string BsnID, string Mobile) Order(Site site, int amount)
        {
            // The insert and last_insert_rowid run in one sqlite3 session, so the new line's id is
            // printed back. The random eight-character title suffix gives each test its own line.
            string line = SiteDb.Sql("insert into L_Line(LTitle,Days,DefaultPrice,IsTour,ShopID,UrlTypeID,StateID) values('付款线路" + Guid.NewGuid().ToString("n").Substring(0, 8) + "',3,100,0,1,1,1); select last_insert_rowid();");
            string mobile;
            // The mobile is 137 followed by eight digits from 10000000 to 99999998, letting
            // AssertPaidSms pick out this order's messages.
            lock (rnd) mobile = "137" + rnd.Next(10000000, 99999999);
            string body = site.Post("/yuding/6_" + line + "?a=save", "CName", "王五", "CPhone", mobile, "PeopleNum", "2", "StartOff", "2030-5-1", "Amount", amount.ToString()).Body;
            // The save response must end with bsnID= and sixteen digits, and the last sixteen
            // characters are taken as the order number.
            Assert.Matches(@"bsnID=\d{16}$", body);
            return (body.Substring(body.Length - 16), mobile);
        }

        /// <summary>GET（可带来源页），不跟随跳转</summary>
        static HttpResponseMessage Get(Site site, string url, string referer = null)
        {
            // Paths starting with a slash are resolved against Site.Root; absolute gateway URLs
            // pass through unchanged.
            var req = new HttpRequestMessage(HttpMethod.Get, url.StartsWith("/") ? Site.Root + url : url);
            if (referer != null) req.Headers.Referrer = new Uri(Site.Root + referer);
            return site.Send(req);
        }

        static string Body(HttpResponseMessage r)
        {
            return r.Content.ReadAsStringAsync().Result;
        }

        /// <summary>测试自己的"已付款"调用：网关发出服务器通知，答以跳回网站的地址</summary>
        static HttpResponseMessage Paid(Site site, string no)
        {
            // The number passed is whatever the page sent to the gateway: out_trade_no (bsnID_n)
            // for alipay and yeepay, the bare bsnID for tenpay.
            return site.Send(new HttpRequestMessage(HttpMethod.Post, Gateway + "/paid") { Content = new FormUrlEncodedContent(new Dictionary<string, string> { { "no", no } }) });
        }

        static string Refresh(string page)
        {
            // Takes the url of a zero-delay meta refresh and HTML-decodes it so that &amp; becomes
            // &. Returns an empty string when no such tag exists.
            return HttpUtility.HtmlDecode(Regex.Match(page, "content=\"0;url=([^\"]*)\"").Groups[1].Value);
        }

        static void AssertSucceedPage(Site site, string location, string bsnID)
        {
            // Only the prefix is checked, because the paytotal value that follows is not asserted.
            Assert.StartsWith(Site.Root + "/Pay/Succeed?bsnID=" + bsnID + "&paytotal=", location);
            Assert.Contains("已付清", Body(Get(site, location)));
        }

        /// <summary>订单付款页上去往某付款页面的地址：链接，或网银的银行表单（选第一家银行）</summary>
        static string PayLink(Site site, string bsnID, string page)
        {
            string pay = site.Get("/pay/pay?bsnID=" + bsnID).Body;
            // A link to the page must carry a query; its href is HTML-decoded to restore the &
            // separators.
            var link = Regex.Match(pay, "href=\"(/" + page + "\\?[^\"]*)\"");
            if (link.Success) return HttpUtility.HtmlDecode(link.Groups[1].Value);
            // Otherwise takes the GET form posting to that page, matching lazily across lines up
            // to its first closing form tag.
            string form = Regex.Match(pay, "<form method=\"get\" action=\"/" + page + "\">.*?</form>", RegexOptions.Singleline).Value;
            Assert.NotEqual("", form);
            // Each name/value pair becomes an escaped query field, and each select contributes its
            // first option, which is how the first bank is chosen. Example: input bsnID=123 and a
            // select bank whose first option is B give /page?bsnID=123&bank=B.
            var fields = Regex.Matches(form, "name=\"(\\w+)\" value=\"([^\"]*)\"|<select name=\"(\\w+)\"><option value=\"(\\w+)\"").Cast<Match>()
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value + "=" + Uri.EscapeDataString(HttpUtility.HtmlDecode(m.Groups[2].Value)) : m.Groups[3].Value + "=" + m.Groups[4].Value);
            return "/" + page + "?" + string.Join("&", fields);
        }

        static void AssertPaidSms(string mobile, string text)
        {
            // Any message in the data file with this mobile, template 12 and the given text
            // passes, so earlier messages for the same mobile also count.
            Assert.Contains(OA()["sms"], s => (string)s["Mobile"] == mobile && (string)s["TemplateID"] == "12" && ((string)s["Content"]).Contains(text));
        }

        /// <summary>
        /// Both alipay directories share one flow, but only the cyber bank link carries a bank
        /// code, and only that variant is checked for the paid SMS.
        /// </summary>
        [Theory]
        [InlineData("alipay", "")]
        [InlineData("AliPayCyberBank", "ICBCB2C")]
        public void AlipayPagesSendTheOrderToTheGatewayAndRecordThePaidNotice(string dir, string bank)
        {
            var site = new Site();
            var o = Order(site, 200);
            string url = PayLink(site, o.BsnID, dir + "/default.aspx");
            // A missing bank parameter counts as empty, so the plain alipay case passes when its
            // link has no bank or an empty one.
            Assert.Equal(bank, HttpUtility.ParseQueryString(url.Substring(url.IndexOf('?'))).Get("bank") ?? "");
            string page = Body(Get(site, url, "/Pay/Pay?bsnID=" + o.BsnID));
            // Collects the hidden fields of the page's form, skipping ASP.NET's own fields whose
            // names start with two underscores.
            var fields = Regex.Matches(page, "<input type=\"hidden\" name=\"(?!__)([^\"]*)\" value=\"([^\"]*)\"").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => HttpUtility.HtmlDecode(m.Groups[2].Value));
            Assert.Equal("200", fields["total_fee"]);
            Assert.Matches("^" + o.BsnID + @"_\d+$", fields["out_trade_no"]);
            Assert.Equal(Site.Root + "/" + dir + "/notify_url.aspx", fields["notify_url"]);
            // Replays the form as a GET to the gateway. The gateway must report a good signature
            // and an unpaid order, and nothing may be recorded yet.
            string gate = Body(Get(site, Gateway + "/alipay/gateway.do?" + string.Join("&", fields.Select(f => f.Key + "=" + Uri.EscapeDataString(f.Value)))));
            Assert.Contains("签名正确", gate);
            Assert.Contains("未支付", gate);
            Assert.Empty(Payments(o.BsnID));

            // The server notification alone must record a single payment of 200 with pay type 4.
            var paid = Paid(site, fields["out_trade_no"]);
            Assert.Equal("success", Body(paid));
            var pay = Assert.Single(Payments(o.BsnID));
            Assert.Equal(200m, (decimal)pay["Amount"]);
            Assert.Equal(4, (int)pay["PayType"]);
            if (bank != "") AssertPaidSms(o.Mobile, "您的订单" + o.BsnID + "完成一笔支付，金额￥200元");
            // The browser return redirects once more to the success page. The final Single shows
            // that the return does not add a second payment.
            var back = Get(site, paid.Headers.Location.OriginalString);
            AssertSucceedPage(site, back.Headers.Location.OriginalString, o.BsnID);
            Assert.Single(Payments(o.BsnID));
        }

        [Fact]
        public void TenpayPageSendsTheOrderToTheGatewayAndRecordsThePaidReturn()
        {
            var site = new Site();
            var o = Order(site, 100);
            // Given only a total, Index.aspx redirects to Input.aspx with an empty name and bank.
            Assert.Equal("/tenpay/Input.aspx?name=&total=100&bank=", Get(site, "/tenpay/Index.aspx?total=100").Headers.Location.OriginalString);
            string url = Get(site, PayLink(site, o.BsnID, "tenpay/Index.aspx"), "/Pay/Pay?bsnID=" + o.BsnID).Headers.Location.OriginalString;
            Assert.StartsWith(Gateway + "/tenpay/pay.cgi?", url);
            var q = HttpUtility.ParseQueryString(new Uri(url).Query);
            // total_fee is sent in hundredths here, so an order amount of 100 becomes 10000.
            Assert.Equal("10000", q["total_fee"]);
            Assert.Equal(o.BsnID, q["sp_billno"]);
            Assert.Contains("签名正确", Body(Get(site, url)));

            // After Paid, the return address yields a page that refreshes to the success page; by
            // then one payment of 100 with type 1 must exist.
            var back = Body(Get(site, Paid(site, o.BsnID).Headers.Location.OriginalString));
            var pay = Assert.Single(Payments(o.BsnID));
            Assert.Equal(100m, (decimal)pay["Amount"]);
            Assert.Equal(1, (int)pay["PayType"]);
            AssertPaidSms(o.Mobile, "在线支付100元");
            AssertSucceedPage(site, Refresh(back), o.BsnID);
        }

        [Fact]
        public void TenpayWapPageGetsATokenAndRecordsThePaidCallback()
        {
            var site = new Site();
            var o = Order(site, 100);
            string url = Get(site, PayLink(site, o.BsnID, "tenpaywap/payRequest.aspx"), "/Pay/Pay?bsnID=" + o.BsnID).Headers.Location.OriginalString;
            // The WAP request yields a token URL with bank_type 0 instead of the order fields. The
            // order data is checked on the gateway's parameter table below.
            Assert.Matches("^" + Gateway + "/tenpaywap/wappay_gate.cgi\\?token_id=\\w+&bank_type=0$", url);
            string gate = Body(Get(site, url));
            Assert.Contains("签名正确", gate);
            Assert.Contains("<td>total_fee</td><td>10000</td>", gate);
            Assert.Contains("<td>sp_billno</td><td>" + o.BsnID + "</td>", gate);

            var paid = Paid(site, o.BsnID);
            // StartsWith, because text may follow success in the acknowledgement.
            Assert.StartsWith("success", Body(paid));
            var back = Body(Get(site, paid.Headers.Location.OriginalString));
            Assert.Contains("支付成功,sp_billno=" + o.BsnID, back);
            Assert.Equal(100m, (decimal)Assert.Single(Payments(o.BsnID))["Amount"]);
            AssertSucceedPage(site, Refresh(back), o.BsnID);
        }

        [Fact]
        public void YeepayCallbackRecordsTheBrowserReturnAndAcknowledgesTheServerNotice()
        {
            var site = new Site();
            var o = Order(site, 80);
            string no = o.BsnID + "_1";
            // The test opens the gateway's buy page itself, with a fixed merchant id, an amount of
            // 80.00 and the site's callback as p8_Url.
            Assert.Contains("未支付", Body(Get(site, Gateway + "/yeepay/buy?p0_Cmd=Buy&p1_MerId=10000000001&p2_Order=" + no + "&p3_Amt=80.00&p8_Url=" + Uri.EscapeDataString(Site.Root + "/ICCCallback.aspx"))));

            var paid = Paid(site, no);
            Assert.StartsWith("SUCCESS", Body(paid));
            // The server notice is acknowledged but records nothing. Only the browser return below
            // records the payment, with type 6, and the SMS shows the amount as 80.00.
            Assert.Empty(Payments(o.BsnID));
            Assert.Contains("支付成功!", Body(Get(site, paid.Headers.Location.OriginalString)));
            var pay = Assert.Single(Payments(o.BsnID));
            Assert.Equal(80m, (decimal)pay["Amount"]);
            Assert.Equal(6, (int)pay["PayType"]);
            AssertPaidSms(o.Mobile, "您的订单" + o.BsnID + "完成一笔支付，金额￥80.00元");
        }

        [Fact]
        public void CallbacksWithABadSignatureRecordNothing()
        {
            var site = new Site();
            var o = Order(site, 100);
            string no = o.BsnID + "_1";
            // Each callback gets a made-up sign. Alipay notify answers fail, the cyber bank return
            // redirects to the tenpay error page, the tenpay return refreshes to it, and the
            // yeepay callback reports an invalid signature.
            Assert.Equal("fail", site.Post("/alipay/notify_url.aspx", "out_trade_no", no, "trade_no", "T1", "trade_status", "TRADE_FINISHED", "total_fee", "100", "notify_id", "n1", "sign", "0123456789abcdef0123456789abcdef", "sign_type", "MD5").Body);
            Assert.Contains("/tenpay/Error.aspx?msg=", Get(site, "/AliPayCyberBank/return_url.aspx?out_trade_no=" + no + "&trade_no=T2&trade_status=TRADE_FINISHED&total_fee=100&sign=x").Headers.Location.OriginalString);
            Assert.Equal(Site.Root + "/tenpay/Error.aspx", Refresh(Body(Get(site, "/tenpay/return_url.aspx?bargainor_id=1900000001&sp_billno=" + o.BsnID + "&transaction_id=T3&total_fee=10000&pay_result=0&sign=ABC"))));
            Assert.Contains("交易签名无效", Body(Get(site, "/ICCCallback.aspx?p1_MerId=10000000001&r0_Cmd=Buy&r1_Code=1&r2_TrxId=T4&r3_Amt=100&r4_Cur=RMB&r6_Order=" + no + "&r9_BType=1&hmac=00")));
            Assert.Empty(Payments(o.BsnID));
        }

        [Fact]
        public void AlipaySignsTheSortedNonEmptyParametersAndVerifiesOnlyUnchangedOnes()
        {
            // Config.Key is static, so it stays k1 for any later code in the same process.
            Com.Alipay.Config.Key = "k1";
            var para = new SortedDictionary<string, string> { { "total_fee", "9.50" }, { "_input_charset", "utf-8" }, { "body", "" }, { "subject", "线路" } };
            string form = Com.Alipay.Submit.BuildRequest(para, "get", "确认");
            string sign = Regex.Match(form, "name=\"sign\" value=\"(\\w+)\"").Groups[1].Value;
            // The expected signed text is _input_charset, subject, total_fee in that order. The
            // empty body is left out of both the sign and the form.
            Assert.Equal(Com.Alipay.AlipayMD5.Sign("_input_charset=utf-8&subject=线路&total_fee=9.50", "k1", "utf-8"), sign);
            Assert.DoesNotContain("name=\"body\"", form);

            para["sign"] = sign;
            para["sign_type"] = "MD5";
            // The sign must match exactly, so an upper-cased copy fails. Sign and sign_type were
            // added after signing, yet verification passes, so they are not part of the signed
            // text.
            Assert.True(new Com.Alipay.Notify().Verify(para, "n1", sign));
            Assert.False(new Com.Alipay.Notify().Verify(para, "n1", sign.ToUpper()));
            // Changing any signed value, here total_fee to 0.01, must make verification fail.
            para["total_fee"] = "0.01";
            Assert.False(new Com.Alipay.Notify().Verify(para, "n1", sign));
        }

        [Fact]
        public void TenpaySignsTheSortedParametersWithTheKeyAndChecksTheSignOfAReturn()
        {
            // A bare HttpContext lets the request handler run outside the web server.
            var ctx = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/", ""), new System.Web.HttpResponse(new StringWriter()));
            var req = new tenpayWap.RequestHandler(ctx);
            req.init();
            req.setKey("k2");
            req.setGateUrl("http://gate/pay.cgi");
            req.setParameter("total_fee", "100");
            req.setParameter("desc", "线路 A");
            req.setParameter("attach", "");
            string url = req.getRequestURL();
            // The expected sign is the upper-case hex MD5 of the sorted non-empty parameters
            // joined with &, then &key=k2. The empty attach is left out of the sign but still
            // appears in the URL.
            string sign = string.Concat(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes("desc=线路 A&total_fee=100&key=k2")).Select(b => b.ToString("X2")));
            // The URL escapes UTF-8 with lower-case hex and a space as +, and places sign in
            // sorted order among the other parameters.
            Assert.Equal("http://gate/pay.cgi?attach=&desc=%e7%ba%bf%e8%b7%af+A&sign=" + sign + "&total_fee=100", url);

            // Builds a response handler over the given query with the same key and asks whether
            // the query's sign matches.
            Func<string, bool> check = query =>
            {
                var res = new tenpay.PayResponseHandler(new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/r?" + query, query), new System.Web.HttpResponse(new StringWriter())));
                res.setKey("k2");
                return res.isTenpaySign();
            };
            // A lower-cased sign still verifies, while changing total_fee from 100 to 1 must fail.
            Assert.True(check(url.Substring(url.IndexOf('?') + 1).Replace(sign, sign.ToLower())));
            Assert.False(check(url.Substring(url.IndexOf('?') + 1).Replace("total_fee=100", "total_fee=1")));
        }
    }
}
