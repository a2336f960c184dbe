/*
 * Drives the back-office login, frame pages and user management over HTTP against a running site.
 * Each test builds its own Site, whose cookies carry the session. GoLogin repeats the browser's
 * order of steps, and its code callback lets a test submit the right check code or one chosen to
 * differ. Results are checked from response bodies and, for logging, by querying U_Logs through
 * SiteDb.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace ObneBex.Tests
{
    /// <summary>
    /// B1 后台登录与框架页、B16 用户管理（经网站）
    /// </summary>
    public class SysLoginTests
    {
        /// <summary>
        /// Message text the back office returns for pages requested without login; several tests
        /// look for it in page bodies.
        /// </summary>
        const string NoPurview = "没有权限或未登录";

        /// <summary>以给定验证码提交登录（先取登录页的防伪标记与验证码图片）</summary>
        static string GoLogin(Site site, string name, string pw, Func<string, string> code, string rb = "0")
        {
            var page = site.Get("/sys/Home/Login.aspx").Body;
            // The token is taken by regex from the hidden field's value attribute; if the markup
            // put value before name, the match would be empty and an empty token would be posted.
            string token = Regex.Match(page, "name=\"__RequestVerificationToken\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
            // Requesting the image sets the WebSafeCode cookie on this Site; reading the cookie
            // before this call would get the previous code or none.
            site.Get("/sys/Home/LoginCodeImg.aspx");
            // ReadCheckCode recovers the correct code from that cookie with key "web"; the
            // callback then maps it to what gets submitted.
            string right = DorroDex.WebSafeCache.ReadCheckCode(site.Cookie("WebSafeCode"), "web");
            return site.Post("/sys/Home/GoLogin.aspx", "name", name, "pw", pw, "checkCode", code(right), "rb", rb, "__RequestVerificationToken", token).Body;
        }

        [Fact]
        public void LoginOpensTheBackOfficeAndIsLogged()
        {
            var site = new Site();
            var page = site.Get("/sys/Home/Login.aspx").Body;
            Assert.Contains("__RequestVerificationToken", page);
            Assert.Contains("src=\"/sys/Home/LoginCodeImg.aspx\"", page);
            var img = site.Send(new HttpRequestMessage(HttpMethod.Get, Site.Root + "/sys/Home/LoginCodeImg.aspx"));
            // A GIF file starts with the bytes "GIF8", so the first four bytes are compared as
            // characters.
            Assert.Equal("GIF8", new string(img.Content.ReadAsByteArrayAsync().Result.Take(4).Select(b => (char)b).ToArray()));
            // The cookie set by this image request holds a four-character code.
            Assert.Equal(4, DorroDex.WebSafeCache.ReadCheckCode(site.Cookie("WebSafeCode"), "web").Length);

            // ifnull gives 0 on an empty log table; only rows above this id are counted later, so
            // older successful logins cannot satisfy the check.
            string lastLog = SiteDb.Sql("select ifnull(max(LogID),0) from U_Logs;");
            site.SysLogin();
            Assert.NotEqual("0", SiteDb.Sql("select count(*) from U_Logs where LogID>" + lastLog + " and LogIntro like '%用户admin登录成功%';"));
            string index = site.Get("/sys/Home/Index.aspx").Body;
            Assert.Contains("Menu.aspx", index);
            Assert.Contains("document.cookie = 'ShopID=1;path=/'", index);
            Assert.Contains("欢迎，admin", site.Get("/sys/Home/Main.aspx").Body);
            Assert.Contains("/sys/User/List.aspx", site.Get("/sys/Home/Menu.aspx").Body);
        }

        [Fact]
        public void WrongLoginSaysWhy()
        {
            var site = new Site();
            // The callback sends "2222" unless the right code is "2222", in which case it sends
            // "3333", so the submitted code always differs.
            Assert.Equal("验证码错误", GoLogin(site, "admin", "admin2016", c => c == "2222" ? "3333" : "2222"));
            // A random eight-hex-digit suffix gives a name that should not exist and lets the log
            // query below match only this run's failure.
            string nobody = "nobody" + Guid.NewGuid().ToString("n").Substring(0, 8);
            Assert.Equal("用户名或密码错误", GoLogin(site, nobody, "wrong2016", c => c));
            Assert.NotEqual("0", SiteDb.Sql("select count(*) from U_Logs where LogIntro like '%用户" + nobody + "登录失败：用户名或密码错误%';"));
            // With the correct check code, a too-simple password still gets its own message
            // instead of a login.
            Assert.Equal("密码过于简单，请联系网络部修改密码！", GoLogin(site, "admin", "admin", c => c));
            Assert.Equal("用户或密码为空", GoLogin(site, "admin", "", c => c));
            // None of the attempts above left a session, so the page is still refused.
            Assert.Contains(NoPurview, site.Get("/sys/Home/Main.aspx").Body);
        }

        [Fact]
        public void WithoutLoginBackOfficePagesShowNoPurview()
        {
            var site = new Site();
            Assert.Contains(NoPurview, site.Get("/sys/Home/Main.aspx").Body);
            Assert.Contains(NoPurview, site.Get("/sys/User/List.aspx").Body);
            // Index shows the login form and Menu an empty body rather than the no-purview
            // message.
            Assert.Contains("name=\"checkCode\"", site.Get("/sys/Home/Index.aspx").Body);
            Assert.Equal("", site.Get("/sys/Home/Menu.aspx").Body);
        }

        [Fact]
        public void ExitLogsOut()
        {
            var site = new Site();
            site.SysLogin();
            Assert.Equal("True", site.Get("/sys/Home/Login.aspx?action=exit").Body);
            Assert.Contains(NoPurview, site.Get("/sys/Home/Main.aspx").Body);
        }

        [Fact]
        public void UserListShowSaveDelete()
        {
            var site = new Site();
            site.SysLogin();
            string name = "u" + Guid.NewGuid().ToString("n").Substring(0, 8);
            // UserID 0 makes the save create a new user; the random name keeps repeated runs from
            // colliding.
            Assert.Equal("True", site.Post("/sys/User/Show.aspx?a=save", "UserID", "0", "UserName", name, "PassWord", "pass2016x", "TrueName", "张三", "GroupID", "1", "IsLock", "0").Body);
            // The id is read from the list row holding the name; an empty group value means the
            // row was not found.
            string id = Regex.Match(site.Get("/sys/User/List.aspx").Body, "<td>(\\d+)</td><td>" + name + "</td>").Groups[1].Value;
            Assert.NotEqual("", id);
            Assert.Contains("value=\"张三\"", site.Get("/sys/User/Show.aspx?a=show&UserID=" + id).Body);

            // Saving with the real id and IsLock 1 updates the same user, here with an empty
            // PassWord field.
            Assert.Equal("True", site.Post("/sys/User/Show.aspx?a=save", "UserID", id, "UserName", name, "PassWord", "", "TrueName", "李四", "GroupID", "1", "IsLock", "1").Body);
            // Locked users are left out of the default list and appear only with IsLock=1.
            Assert.DoesNotContain(name, site.Get("/sys/User/List.aspx").Body);
            Assert.Contains("<td>李四</td>", site.Get("/sys/User/List.aspx?IsLock=1").Body);
            // A fresh Site has no session, and the locked account is refused with its own message.
            Assert.Equal("用户已被锁定", GoLogin(new Site(), name, "pass2016x", c => c));

            Assert.Equal("True", site.Get("/sys/User/Show.aspx?a=del&userID=" + id).Body);
            Assert.DoesNotContain(name, site.Get("/sys/User/List.aspx?IsLock=1").Body);
        }
    }
}
