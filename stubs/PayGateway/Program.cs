// Stand-in for the payment gateways the pay pages talk to (Alipay, TenPay PC and WAP, YeePay), written from
// the callers in this project. HTTP on 127.0.0.1. A pay request is checked against the merchant's key
// (merchants.txt), kept in memory and answered with a page that shows it and says it is unpaid. Only
// POST /paid?no={order number} (a test's own call) marks the last such payment paid; the gateway then sends
// the signed server notice (notify_url; YeePay: p8_Url with r9_BType=2) and answers with a redirect to the
// signed browser return (return_url, callback_url; YeePay: r9_BType=1), the notice's answer in the body.
// Usage: mono PayGateway.exe [port=8096] [merchants=stubs/PayGateway/merchants.txt]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;

namespace PayGateway
{
    class Payment
    {
        public string Gateway, No, Token;
        public NameValueCollection Req;
        public bool SignOk, Paid;
    }

    static class Program
    {
        static readonly Dictionary<string, string> keys = new Dictionary<string, string>();
        static readonly List<Payment> payments = new List<Payment>();
        static int seq;

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8096;
            foreach (string line in File.ReadAllLines(args.Length > 1 ? args[1] : "stubs/PayGateway/merchants.txt"))
            {
                string[] f = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 3 && !line.StartsWith("#")) keys[f[0] + " " + f[1]] = f[2];
            }
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("pay gateway stand-in listening on http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try { Handle(ctx); }
                    catch (Exception ex) { Console.WriteLine(ex); try { Reply(ctx, 500, ex.Message); } catch { } }
                });
            }
        }

        static string Key(string gateway, string merchant)
        {
            string k;
            return keys.TryGetValue(gateway + " " + merchant, out k) ? k : null;
        }

        static void Handle(HttpListenerContext ctx)
        {
            NameValueCollection q = HttpUtility.ParseQueryString(ctx.Request.Url.Query, Encoding.UTF8);
            if (ctx.Request.HasEntityBody)
                using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    q.Add(HttpUtility.ParseQueryString(r.ReadToEnd(), Encoding.UTF8));
            Payment p;
            switch (ctx.Request.Url.AbsolutePath)
            {
                case "/alipay/gateway.do":
                    // Alipay's gateway.do also serves service=notify_verify, answering true or
                    // false for a notify_id. This stub does not: every gateway.do request,
                    // whatever its service parameter, is kept as a new payment and answered with
                    // the cashier page.
                    Show(ctx, Add("alipay", q["out_trade_no"], q, AliSign(q, Key("alipay", q["partner"])) == q["sign"]));
                    return;
                case "/tenpay/pay.cgi":
                    Show(ctx, Add("tenpay", q["sp_billno"], q, TenSign(q, Key("tenpay", q["bargainor_id"])) == (q["sign"] ?? "").ToUpper()));
                    return;
                case "/tenpaywap/wappay_init.cgi":
                    p = Add("tenpaywap", q["sp_billno"], q, TenSign(q, Key("tenpay", q["bargainor_id"])) == (q["sign"] ?? "").ToUpper());
                    Reply(ctx, 200, p.SignOk ? "<root><token_id>" + p.Token + "</token_id></root>" : "<root><err_info>签名错误</err_info></root>", "text/xml");
                    return;
                case "/tenpaywap/wappay_gate.cgi":
                    lock (payments) p = payments.LastOrDefault(x => x.Token == q["token_id"]);
                    if (p == null) Reply(ctx, 404, "没有此支付");
                    else Show(ctx, p);
                    return;
                case "/yeepay/buy":
                    // YeePay checks the hmac that a buy request carries against the merchant key.
                    // This stub marks the request as signed whenever the merchant has a key in
                    // merchants.txt, and never computes or compares the request's hmac.
                    Show(ctx, Add("yeepay", q["p2_Order"], q, Key("yeepay", q["p1_MerId"]) != null));
                    return;
                case "/paid":
                    lock (payments) p = payments.LastOrDefault(x => x.No == q["no"] && x.SignOk);
                    if (p == null || ctx.Request.HttpMethod != "POST") { Reply(ctx, 404, "没有此支付"); return; }
                    p.Paid = true;
                    Callbacks(ctx, p);
                    return;
            }
            Reply(ctx, 404, "not found");
        }

        static Payment Add(string gateway, string no, NameValueCollection q, bool signOk)
        {
            var p = new Payment { Gateway = gateway, No = no ?? "", Req = q, SignOk = signOk, Token = Guid.NewGuid().ToString("N") };
            lock (payments) payments.Add(p);
            return p;
        }

        /// <summary>The request as received, whether its signature holds, and the payment's state.</summary>
        static void Show(HttpListenerContext ctx, Payment p)
        {
            var sb = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>收银台</title></head><body>");
            sb.Append("<h1>" + p.Gateway + " 收银台</h1><p>" + (p.SignOk ? "签名正确" : "签名错误") + "</p><table>");
            foreach (string k in p.Req.AllKeys)
                sb.Append("<tr><td>" + HttpUtility.HtmlEncode(k) + "</td><td>" + HttpUtility.HtmlEncode(p.Req[k]) + "</td></tr>");
            sb.Append("</table><p>" + (p.Paid ? "已支付" : "未支付") + "</p></body></html>");
            Reply(ctx, 200, sb.ToString(), "text/html");
        }

        /// <summary>Signed notice to the server, then the signed return for the browser.</summary>
        static void Callbacks(HttpListenerContext ctx, Payment p)
        {
            NameValueCollection r = p.Req;
            string trade = DateTime.Now.ToString("yyyyMMddHHmmss") + Interlocked.Increment(ref seq).ToString("D6");
            var cb = new NameValueCollection();
            string notifyUrl = null, returnUrl = null, notice = "";
            if (p.Gateway == "alipay")
            {
                cb["out_trade_no"] = r["out_trade_no"]; cb["trade_no"] = trade; cb["trade_status"] = "TRADE_FINISHED";
                cb["total_fee"] = r["total_fee"]; cb["subject"] = r["subject"]; cb["seller_email"] = r["seller_email"];
                cb["notify_id"] = Guid.NewGuid().ToString("N"); cb["notify_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                cb["notify_type"] = "trade_status_sync"; cb["sign_type"] = "MD5";
                cb["sign"] = AliSign(cb, Key("alipay", r["partner"]));
                notifyUrl = r["notify_url"]; returnUrl = r["return_url"];
            }
            else if (p.Gateway == "yeepay")
            {
                foreach (string type in new[] { "2", "1" })
                {
                    var y = new NameValueCollection { { "p1_MerId", r["p1_MerId"] }, { "r0_Cmd", "Buy" }, { "r1_Code", "1" }, { "r2_TrxId", trade },
                        { "r3_Amt", r["p3_Amt"] }, { "r4_Cur", "RMB" }, { "r5_Pid", r["p5_Pid"] }, { "r6_Order", r["p2_Order"] }, { "r7_Uid", "" },
                        { "r8_MP", r["pa_MP"] }, { "r9_BType", type }, { "rp_PayDate", DateTime.Now.ToString("yyyyMMddHHmmss") } };
                    using (var h = new HMACMD5(Encoding.UTF8.GetBytes(Key("yeepay", r["p1_MerId"]))))
                        y["hmac"] = Hex(h.ComputeHash(Encoding.UTF8.GetBytes(string.Concat(y.AllKeys.Select(k => y[k]))))).ToLower();
                    if (type == "2") notice = Call(r["p8_Url"] + "?" + Query(y), null);
                    else returnUrl = r["p8_Url"];
                    cb = y;
                }
            }
            else
            {
                cb["bargainor_id"] = r["bargainor_id"]; cb["sp_billno"] = r["sp_billno"]; cb["total_fee"] = r["total_fee"];
                cb["fee_type"] = "1"; cb["pay_result"] = "0"; cb["attach"] = r["attach"];
                cb["transaction_id"] = p.Gateway == "tenpay" ? r["transaction_id"] : r["bargainor_id"] + trade;
                cb["date"] = DateTime.Now.ToString("yyyyMMdd");
                cb["sign"] = TenSign(cb, Key("tenpay", r["bargainor_id"]));
                notifyUrl = r["notify_url"]; returnUrl = p.Gateway == "tenpay" ? r["return_url"] : r["callback_url"];
            }
            // Alipay keeps resending its server notice until the merchant answers success. This
            // stub posts each notice once, and only copies the answer (or the WebException
            // message) into the body of this reply, whatever it says.
            if (notifyUrl != null) notice = Call(notifyUrl, Query(cb));
            if (returnUrl == null) { Reply(ctx, 200, notice); return; }
            ctx.Response.RedirectLocation = returnUrl + "?" + Query(cb);
            Reply(ctx, 302, notice);
        }

        /// <summary>GET (body null) or form POST; the answer's text, or the error.</summary>
        static string Call(string url, string body)
        {
            try
            {
                using (var wc = new WebClient { Encoding = Encoding.UTF8 })
                {
                    if (body == null) return wc.DownloadString(url);
                    wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    return wc.UploadString(url, body);
                }
            }
            catch (WebException ex) { return ex.Message; }
        }

        static string Query(NameValueCollection c)
        {
            return string.Join("&", c.AllKeys.Select(k => k + "=" + HttpUtility.UrlEncode(c[k] ?? "", Encoding.UTF8)));
        }

        static IEnumerable<string> Signed(NameValueCollection q, params string[] skip)
        {
            return q.AllKeys.Where(k => !skip.Contains(k) && !string.IsNullOrEmpty(q[k])).OrderBy(k => k, StringComparer.Ordinal).Select(k => k + "=" + q[k]);
        }

        /// <summary>Alipay: MD5 of name=value&amp;... (sorted, no sign/sign_type, no empty value) followed by the key.</summary>
        static string AliSign(NameValueCollection q, string key)
        {
            return key == null ? null : Md5(string.Join("&", Signed(q, "sign", "sign_type")) + key).ToLower();
        }

        /// <summary>TenPay: MD5 of name=value&amp;...&amp;key=KEY (sorted, no sign, no empty value), upper case.</summary>
        static string TenSign(NameValueCollection q, string key)
        {
            return key == null ? null : Md5(string.Concat(Signed(q, "sign").Select(s => s + "&")) + "key=" + key);
        }

        static string Md5(string s)
        {
            using (var md5 = MD5.Create()) return Hex(md5.ComputeHash(Encoding.UTF8.GetBytes(s)));
        }

        static string Hex(byte[] b)
        {
            return string.Concat(b.Select(x => x.ToString("X2")));
        }

        static void Reply(HttpListenerContext ctx, int status, string text, string type = "text/plain")
        {
            byte[] b = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type + "; charset=utf-8";
            ctx.Response.ContentLength64 = b.Length;
            ctx.Response.OutputStream.Write(b, 0, b.Length);
            ctx.Response.Close();
        }
    }
}
