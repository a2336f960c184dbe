/*
 * Calls DorroDex.WebSafeCache and Help directly in the test process instead of through the site,
 * faking each request by installing a new HttpContext as HttpContext.Current. Cookies are moved
 * between steps by hand: the check-code cookie from one response goes into the next request, and
 * the login cookie from that response feeds later checks. Because the WebSafeCache calls take no
 * context argument, the tests install the right context before each one.
 */
using System;
using System.IO;
using System.Web;
using DorroDex;
using Xunit;

namespace ObneBex.Tests
{
    /// <summary>
    /// 后台登录库的规则：密码强度、验证码只用一次、登录Cookie（篡改、有效期）、权限
    /// （在测试进程中调用 DorroDex.WebSafeCache，用户与权限来自运行中的OA用户服务替代）
    /// </summary>
    public class WebSafeRuleTests : IDisposable
    {
        public WebSafeRuleTests()
        {
            // TestDb.Ensure 让 System.Web 先初始化并换回读 App.config（OA 端点）；Mono 的 HttpCookie 在有请求上下文时要网站根路径
            TestDb.Ensure();
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        public void Dispose()
        {
            // HttpContext.Current is static, so clearing it keeps a faked request from reaching
            // the next test.
            HttpContext.Current = null;
        }

        static WebSafeCache Safe()
        {
            return new WebSafeCache("web", "web", TimeSpan.Zero, true, false);
        }

        /// <summary>新的请求上下文，带上给定的Cookie</summary>
        static HttpContext Request(params HttpCookie[] cookies)
        {
            // The response writes to TextWriter.Null, discarding any body while its cookies stay
            // readable.
            var ctx = new HttpContext(new HttpRequest("", "http://localhost/sys/", ""), new HttpResponse(TextWriter.Null));
            foreach (var c in cookies) ctx.Request.Cookies.Add(c);
            HttpContext.Current = ctx;
            return ctx;
        }

        static HttpCookie NewCode()
        {
            var ctx = Request();
            Safe().CreateCodeImg();
            // CreateCodeImg puts the code in the WebSafeCode response cookie, which callers then
            // send back as a request cookie.
            return ctx.Response.Cookies["WebSafeCode"];
        }

        static HttpCookie LoginCookie(bool rb)
        {
            var code = NewCode();
            // The code cookie goes into a fresh request, as a browser would send it back.
            var ctx = Request(code);
            string msg = "";
            // On failure, the message Login filled in becomes the assertion text.
            Assert.True(Safe().Login("admin", "admin2016", WebSafeCache.ReadCheckCode(code.Value, "web"), rb, ref msg), msg);
            return ctx.Response.Cookies["WebSafeUser"];
        }

        [Fact]
        public void PasswordNeedsEightCharsWithLettersAndDigits()
        {
            Assert.Equal("True", Help.CheckPassWordDifficulty("abcd1234"));
            Assert.Equal("密码不能少于8位", Help.CheckPassWordDifficulty("abc1234"));
            Assert.Equal("密码须同时包含字母和数字", Help.CheckPassWordDifficulty("abcdefgh"));
            Assert.Equal("密码须同时包含字母和数字", Help.CheckPassWordDifficulty("12345678"));
        }

        [Fact]
        public void CheckCodeWorksOnceAndOnlyWithItsKey()
        {
            var code = NewCode();
            // A different key cannot read the code and yields null.
            Assert.Null(WebSafeCache.ReadCheckCode(code.Value, "other"));
            string right = WebSafeCache.ReadCheckCode(code.Value, "web"), msg = "";
            Request(code);
            // The lowered code is accepted, so letter case is ignored.
            Assert.True(Safe().Login("admin", "admin2016", right.ToLower(), false, ref msg), msg);
            Request(code);
            // Reusing the same cookie fails even with the exact code, so a code works only once.
            Assert.False(Safe().Login("admin", "admin2016", right, false, ref msg));
            Assert.Equal("验证码错误", msg);
        }

        [Fact]
        public void LoginCookieIsTamperProofAndRememberedOnlyWithRb()
        {
            var session = LoginCookie(false);
            // Without rb no expiry is set, leaving a browser-session cookie.
            Assert.Equal(DateTime.MinValue, session.Expires);
            Request(session);
            Assert.True(Safe().UserIsLogin());
            Assert.Equal("admin", Safe().UserLoginCookes.UserName);

            char[] v = session.Value.ToCharArray();
            // The middle character becomes A, or B if it already is A, so the value always
            // changes.
            v[v.Length / 2] = v[v.Length / 2] == 'A' ? 'B' : 'A';
            Request(new HttpCookie("WebSafeUser", new string(v)));
            Assert.False(Safe().UserIsLogin());
            Assert.Null(Safe().UserLoginCookes.UserID);

            var remembered = LoginCookie(true);
            // With rb the cookie expires about seven days ahead.
            Assert.InRange((remembered.Expires - DateTime.Now).TotalDays, 6.9, 7.1);
        }

        [Fact]
        public void RoleCheckUsesTheUsersGroupResources()
        {
            Request(LoginCookie(false));
            Assert.True(Safe().UserIsContainRole("15"));
            // A "|" separated list passes when any one entry is held: 36 is enough, while 999
            // alone fails.
            Assert.True(Safe().UserIsContainRole("999|36"));
            Assert.False(Safe().UserIsContainRole("999"));
            Request();
            // With no login cookie, no role is granted.
            Assert.False(Safe().UserIsContainRole("15"));
        }
    }
}
