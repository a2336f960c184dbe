using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace ObneBex.Tests
{
    /// <summary>
    /// 测试辅助：向 start 脚本启动的网站 (http://localhost:8080/) 发请求，如同浏览器
    /// </summary>
    public class Site
    {
        public const string Root = "http://localhost:8080";
        public readonly CookieContainer Cookies = new CookieContainer();
        readonly HttpClient client;

        public Site()
        {
            client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false, AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate });
            client.Timeout = TimeSpan.FromSeconds(120);
        }

        public HttpResponseMessage Send(HttpRequestMessage req)
        {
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
            for (int i = 0; i + 1 < nameValues.Length; i += 2) fields.Add(new KeyValuePair<string, string>(nameValues[i], nameValues[i + 1]));
            var resp = Send(new HttpRequestMessage(HttpMethod.Post, Root + path) { Content = new FormUrlEncodedContent(fields) });
            return ((int)resp.StatusCode, resp.Content.ReadAsStringAsync().Result);
        }

        public string Cookie(string name)
        {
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
            Get("/sys/Home/LoginCodeImg.aspx");
            string code = DorroDex.WebSafeCache.ReadCheckCode(Cookie("WebSafeCode"), "web");
            var r = Post("/sys/Home/GoLogin.aspx", "name", name, "pw", pw, "checkCode", code, "rb", "0", "__RequestVerificationToken", token);
            if (r.Body != "True") throw new Exception("login failed: " + r.Body);
        }
    }

    /// <summary>
    /// 规则测试用的新数据库：由 App_Data/schema.sql 与 seed.sql 建立，经 SQL Server 替代提供程序访问
    /// </summary>
    public static class TestDb
    {
        static readonly object gate = new object();
        static bool made;

        public static string WebRoot
        {
            get
            {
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
                string dir = Path.Combine(Path.GetTempPath(), "obnebex-tests-" + Process.GetCurrentProcess().Id);
                Directory.CreateDirectory(dir);
                string db = Path.Combine(dir, "test.db");
                File.Delete(db);
                foreach (var sql in new[] { "schema.sql", "seed.sql" })
                {
                    var p = Process.Start(new ProcessStartInfo("sqlite3", db) { RedirectStandardInput = true, UseShellExecute = false });
                    p.StandardInput.Write(File.ReadAllText(Path.Combine(WebRoot, "App_Data", sql)));
                    p.StandardInput.Close();
                    p.WaitForExit();
                }
                AppDomain.CurrentDomain.SetData("DataDirectory", dir);
                made = true;
            }
        }
    }
}
