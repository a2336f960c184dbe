/*
 * Gives the tests a browser-like client for the running site, plus two database helpers. Each Site
 * owns one HttpClient with automatic redirects off, so tests see every Location header, and its
 * cookies pass through CookieHandler instead of the inner handler. TestDb finds the web root by
 * walking up from the test binaries, and builds a fresh SQLite database once per process for rule
 * tests. SiteDb instead runs SQL against the running site's own database file. Test
 * parallelization is off for the whole assembly, so tests use these shared files one after
 * another.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ObneBex.Tests
{
    /// <summary>
    /// 测试辅助：向 start 脚本启动的网站 (http://localhost:8080/) 发请求，如同浏览器
    /// </summary>
    public class Site
    {
        public const string Root = "http://localhost:8080";
        /// <summary>
        /// Public so tests can inspect it; CookieHandler both reads from and writes to this same
        /// container.
        /// </summary>
        public readonly CookieContainer Cookies = new CookieContainer();
        readonly HttpClient client;

        public Site()
        {
            // UseCookies is off, so the inner handler neither sends nor stores cookies and
            // CookieHandler does both. Gzip and deflate bodies are decompressed.
            client = new HttpClient(new CookieHandler(Cookies) { InnerHandler = new HttpClientHandler { UseCookies = false, AllowAutoRedirect = false, AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate } });
            client.Timeout = TimeSpan.FromSeconds(120);
        }

        public HttpResponseMessage Send(HttpRequestMessage req)
        {
            // Blocks on the async send. A non-success status does not throw; it is returned to the
            // caller.
            return client.SendAsync(req).Result;
        }

        /// <summary>GET，返回状态码与正文</summary>
        public (int Status, string Body) Get(string path)
        {
            var resp = Send(new HttpRequestMessage(HttpMethod.Get, Root + path));
            return ((int)resp.StatusCode, resp.Content.ReadAsStringAsync().Result);
        }

        /// <summary>POST 表单，返回状态码与正文</summary>
        public (int Status, string Body) Post(string path, params string[] nameValues)
        {
            var fields = new List<KeyValuePair<string, string>>();
            // Arguments pair up as name, value, name, value; an odd trailing name is dropped.
            for (int i = 0; i + 1 < nameValues.Length; i += 2) fields.Add(new KeyValuePair<string, string>(nameValues[i], nameValues[i + 1]));
            var resp = Send(new HttpRequestMessage(HttpMethod.Post, Root + path) { Content = new FormUrlEncodedContent(fields) });
            return ((int)resp.StatusCode, resp.Content.ReadAsStringAsync().Result);
        }

        public string Cookie(string name)
        {
            // Looks up cookies for the site root only, and returns null when the name is absent.
            var c = Cookies.GetCookies(new Uri(Root))[name];
            return c == null ? null : c.Value;
        }

        /// <summary>
        /// 以种子用户登录后台：验证码由登录库自己的接口从其发出的 cookie 读出
        /// </summary>
        public void SysLogin(string name = "admin", string pw = "admin2016")
        {
            var page = Get("/sys/Home/Login.aspx").Body;
            string token = Regex.Match(page, "name=\"__RequestVerificationToken\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
            // Requesting the code image makes the site set the WebSafeCode cookie, which
            // ReadCheckCode turns back into the code.
            Get("/sys/Home/LoginCodeImg.aspx");
            string code = DorroDex.WebSafeCache.ReadCheckCode(Cookie("WebSafeCode"), "web");
            var r = Post("/sys/Home/GoLogin.aspx", "name", name, "pw", pw, "checkCode", code, "rb", "0", "__RequestVerificationToken", token);
            // Success is a body of exactly True; anything else throws with the body in the
            // message.
            if (r.Body != "True") throw new Exception("login failed: " + r.Body);
        }
    }

    /// <summary>
    /// 浏览器式的 cookie 处理：Mono 的 HttpClientHandler 丢弃 expires 为 9999 年的 cookie（网站的 clientID 即如此），
    /// 故自行收发；已过期的 cookie 即删除
    /// </summary>
    class CookieHandler : DelegatingHandler
    {
        readonly CookieContainer jar;
        public CookieHandler(CookieContainer jar) { this.jar = jar; }

        protected override System.Threading.Tasks.Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
        {
            // An empty header means no stored cookie matches this URI, so no Cookie header is
            // added.
            string header = jar.GetCookieHeader(request.RequestUri);
            if (header != "") request.Headers.Add("Cookie", header);
            // Blocks on the inner handler, then wraps the finished response in a completed task.
            var response = base.SendAsync(request, cancellationToken).Result;
            if (response.Headers.TryGetValues("Set-Cookie", out var values))
                foreach (var v in values)
                {
                    // Only the name=value part before the first semicolon is kept. Path is always
                    // / and the domain is the request host, so every other attribute except
                    // expires is ignored.
                    string[] parts = v.Split(';');
                    int eq = parts[0].IndexOf('=');
                    // Commas in the value become %2C, because Cookie does not accept a comma in an
                    // unquoted value.
                    var cookie = new Cookie(parts[0].Substring(0, eq).Trim(), parts[0].Substring(eq + 1).Trim().Replace(",", "%2C"), "/", request.RequestUri.Host);
                    var expires = Regex.Match(v, @"expires=([^;]*)", RegexOptions.IgnoreCase);
                    // Only a parsable expires date in the past is applied. Future dates are not
                    // copied, so such cookies stay until they are replaced.
                    if (expires.Success && DateTime.TryParse(expires.Groups[1].Value, out var when) && when < DateTime.Now) cookie.Expired = true;
                    jar.Add(cookie);
                }
            return System.Threading.Tasks.Task.FromResult(response);
        }
    }

    /// <summary>
    /// 规则测试用的新数据库：由 App_Data/schema.sql 与 seed.sql 建立，经 SQL Server 替代提供程序访问
    /// </summary>
    public static class TestDb
    {
        /// <summary>
        /// gate and made together let Ensure build the database at most once per process, even
        /// under concurrent calls.
        /// </summary>
        static readonly object gate = new object();
        static bool made;

        public static string WebRoot
        {
            get
            {
                // Walks up parent folders from the test binaries until one holds 011_ObneBex.
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (dir != null && !Directory.Exists(Path.Combine(dir, "011_ObneBex"))) dir = Path.GetDirectoryName(dir);
                return Path.Combine(dir, "011_ObneBex");
            }
        }

        /// <summary>建一次库，并让 |DataDirectory| 指向它</summary>
        public static void Ensure()
        {
            lock (gate)
            {
                if (made) return;
                // The folder name carries the process id, so separate runs do not share a
                // database. File.Delete clears any leftover file, so each process starts from
                // schema and seed.
                string dir = Path.Combine(Path.GetTempPath(), "obnebex-tests-" + Process.GetCurrentProcess().Id);
                Directory.CreateDirectory(dir);
                string db = Path.Combine(dir, "test.db");
                File.Delete(db);
                foreach (var sql in new[] { "schema.sql", "seed.sql" })
                {
                    // Each script is piped into its own sqlite3 run on the same file, schema first
                    // so that seed finds its tables.
                    var p = Process.Start(new ProcessStartInfo("sqlite3", db) { RedirectStandardInput = true, UseShellExecute = false });
                    p.StandardInput.Write(File.ReadAllText(Path.Combine(WebRoot, "App_Data", sql)));
                    p.StandardInput.Close();
                    p.WaitForExit();
                }
                // Connection strings that use |DataDirectory| now resolve to this folder.
                AppDomain.CurrentDomain.SetData("DataDirectory", dir);
                // Mono 在 System.Web 初始化(如 HttpRuntime.Cache)时把配置系统换成读 Web.config 的，测试的 App.config
                // (SQLConnStr、appSettings) 便读不到：先让它初始化，再换回读 App.config 的配置系统
                var cache = System.Web.HttpRuntime.Cache;
                // The configuration system type and ChangeConfigurationSystem are both non-public,
                // hence the reflection.
                var client = Activator.CreateInstance(typeof(System.Configuration.ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true);
                typeof(System.Configuration.ConfigurationManager).GetMethod("ChangeConfigurationSystem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new[] { client });
                // Set last, so if anything above throws, the next call tries again.
                made = true;
            }
        }
    }
}

namespace ObneBex.Tests
{
    /// <summary>
    /// 读写正在运行的网站的数据库（App_Data/ObneBex.db），经 sqlite3 命令行
    /// </summary>
    public static class SiteDb
    {
        /// <summary>
        /// Returns sqlite3's trimmed standard output, for example the id printed by select
        /// last_insert_rowid().
        /// </summary>
        public static string Sql(string sql)
        {
            var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sqlite3", System.IO.Path.Combine(TestDb.WebRoot, "App_Data", "ObneBex.db"))
            { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false });
            // .timeout makes sqlite3 wait up to 30 seconds for a lock rather than fail while the
            // running site is using the file.
            p.StandardInput.WriteLine(".timeout 30000");
            p.StandardInput.Write(sql);
            p.StandardInput.Close();
            // Output is read to the end before WaitForExit, so a full pipe cannot stall sqlite3.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output.Trim();
        }
    }
}
