/*
 * Provides back-office login and user management on top of the OA user service. Login checks a
 * one-use captcha that CreateCodeImg stores in an encrypted cookie. It then verifies the
 * credentials with the service and writes an encrypted, expiring ticket cookie. UserIsLogin,
 * UserLoginCookes and UserIsContainRole read that ticket back. The user list and role answers from
 * the service are kept in HttpRuntime.Cache under a prefix tied to the invoke user name. Saving or
 * deleting a user drops the cached list, so the next read goes back to the service.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Caching;

namespace DorroDex
{
    /// <summary>
    /// 后台登录、权限与用户管理（经OA用户服务 oaUser.UserServiceSoap）
    /// </summary>
    public interface IWebSafe
    {
        /// <summary>
        /// 登录、退出时记录的日志
        /// </summary>
        event EventHandler<LogEventArgs> OnRawDataRecordedEvent;
        /// <summary>
        /// 当前登录用户（读自登录Cookie）
        /// </summary>
        __LoginUser UserLoginCookes { get; }
        MemoryStream CreateCodeImg();
        /// <summary>
        /// On failure, msg receives the reason, such as a wrong captcha, a service error, bad
        /// credentials or a locked account.
        /// </summary>
        bool Login(string userName, string pw, string checkCode, bool rb, ref string msg);
        bool ExitLogin();
        bool UserIsLogin();
        bool UserIsContainRole(string ridStr);
        DataTable UserList();
        DataTable SearchUser(string userName);
        bool ExistUser(string userName);
        /// <summary>
        /// Returns the service's reply text, or the exception message if the call throws.
        /// </summary>
        string UserUpdateLocal(NameValueCollection form);
        string UserDeleteLocal(string userID);
    }

    /// <summary>
    /// 日志事件参数
    /// </summary>
    public class LogEventArgs : EventArgs
    {
        public LogEventArgs(string logIntro) { LogIntro = logIntro; }
        /// <summary>
        /// 日志内容
        /// </summary>
        public string LogIntro { get; private set; }
    }

    /// <summary>
    /// 登录用户（登录Cookie中的内容）
    /// </summary>
    public class __LoginUser
    {
        internal __LoginUser(string userID, string userName, bool outside)
        {
            UserID = userID; UserName = userName; Outside = outside;
        }
        public string UserID { get; private set; }
        public string UserName { get; private set; }
        /// <summary>
        /// 是否从公司外网（非内网IP）登录
        /// </summary>
        public bool Outside { get; private set; }
    }

    public static class Help
    {
        /// <summary>
        /// 检查密码强度：不少于8位，且同时含字母和数字。通过返回"True"，否则返回原因
        /// </summary>
        public static string CheckPassWordDifficulty(string pw)
        {
            // Null, empty and short passwords all stop here, so the loop below never sees a null
            // string.
            if (string.IsNullOrEmpty(pw) || pw.Length < 8)
                return "密码不能少于8位";
            bool letter = false, digit = false;
            foreach (char c in pw)
            {
                // Only ASCII 0-9 counts as a digit, while char.IsLetter also accepts non-ASCII
                // letters.
                if (c >= '0' && c <= '9') digit = true;
                else if (char.IsLetter(c)) letter = true;
            }
            // For example, "abc12345" gives "True", but "abcdefgh" sets only letter and gets the
            // mixed-content message.
            return letter && digit ? "True" : "密码须同时包含字母和数字";
        }
    }

    /// <summary>
    /// IWebSafe 的实现：用户、权限读自OA用户服务，结果放在 HttpRuntime.Cache 中
    /// </summary>
    public class WebSafeCache : IWebSafe
    {
        /// <summary>
        /// One cookie holds the login ticket and the other holds the pending captcha; both are
        /// written HttpOnly on path "/".
        /// </summary>
        const string UserCookie = "WebSafeUser", CodeCookie = "WebSafeCode";
        /// <summary>
        /// Serves both as the maximum age of a captcha cookie and as how long a used captcha ID is
        /// remembered, so the two windows match.
        /// </summary>
        static readonly TimeSpan CodeLife = TimeSpan.FromMinutes(10);

        public event EventHandler<LogEventArgs> OnRawDataRecordedEvent;

        readonly oaUser.SecuritySoapHeader header;
        readonly string invokeUserPwd, cacheKey;
        readonly TimeSpan cacheTime;
        readonly bool isSlide, localData;

        /// <param name="invokeUserName">调用OA服务的用户名</param>
        /// <param name="invokeUserPwd">调用OA服务的密码（也用于加密登录、验证码Cookie）</param>
        /// <param name="cacheTime">用户列表、权限结果的缓存时间</param>
        /// <param name="isSlide">后台为true：访问时延长登录有效期</param>
        /// <param name="localData">true：用户列表、权限读取一次后一直使用本地缓存，不过期</param>
        public WebSafeCache(string invokeUserName, string invokeUserPwd, TimeSpan cacheTime, bool isSlide, bool localData)
        {
            header = new oaUser.SecuritySoapHeader { InvokeUserName = invokeUserName, InvokeUserPwd = invokeUserPwd };
            this.invokeUserPwd = invokeUserPwd;
            this.cacheTime = cacheTime;
            this.isSlide = isSlide;
            this.localData = localData;
            // Every cache entry of this instance is prefixed with this key, so instances using
            // different invoke users do not share list or role results.
            cacheKey = "DorroDex." + invokeUserName + ".";
        }

        #region OA服务、缓存

        /// <summary>
        /// Opens a fresh client per call. Close runs after success; Abort runs on any exception,
        /// because Close on a faulted channel would itself throw. The original exception is
        /// rethrown.
        /// </summary>
        static T Call<T>(Func<oaUser.UserServiceSoapClient, T> f)
        {
            var client = new oaUser.UserServiceSoapClient();
            try
            {
                T r = f(client);
                client.Close();
                return r;
            }
            catch
            {
                client.Abort();
                throw;
            }
        }

        void CachePut(string key, object value)
        {
            // When localData is true the entry gets no absolute expiry; otherwise it lives
            // cacheTime from now. Sliding expiry is never used.
            HttpRuntime.Cache.Insert(cacheKey + key, value, null,
                localData ? Cache.NoAbsoluteExpiration : DateTime.UtcNow.Add(cacheTime), Cache.NoSlidingExpiration);
        }

        DataTable ListUser()
        {
            DataTable dt = HttpRuntime.Cache[cacheKey + "ListUser"] as DataTable;
            if (dt == null)
            {
                // A null reply is cached as an empty table, so callers can always enumerate Rows.
                dt = Call(c => c.ListUser(header)) ?? new DataTable();
                CachePut("ListUser", dt);
            }
            return dt;
        }

        DataRow FindUser(string userID)
        {
            // Linear scan of the cached list, comparing UserID as strings, so a missing or renamed
            // user yields null.
            foreach (DataRow dr in ListUser().Rows)
                if (Convert.ToString(dr["UserID"]) == userID) return dr;
            return null;
        }

        #endregion

        #region 加密Cookie

        static byte[] Key(string purpose, string pwd)
        {
            // Hashing a purpose label with the password gives a 32-byte key, which also makes AES
            // run with 256-bit keys. The "enc" and "mac" purposes, and "user" versus "code",
            // therefore produce unrelated keys.
            using (var sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes("DorroDex|" + purpose + "|" + pwd));
        }

        /// <summary>
        /// AES加密后附HMACSHA256，密钥由invokeUserPwd导出
        /// </summary>
        static string Protect(string text, string purpose, string pwd)
        {
            // Output layout is 16-byte IV, then ciphertext, then a 32-byte HMAC over IV and
            // ciphertext. With default padding, a 5-byte text gives 16 cipher bytes, so 64 bytes
            // before URL-token encoding.
            using (var aes = Aes.Create())
            using (var mac = new HMACSHA256(Key("mac" + purpose, pwd)))
            {
                aes.Key = Key("enc" + purpose, pwd);
                // A new random IV per call means the same text gives a different cookie value each
                // time.
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                byte[] data = new byte[16 + cipher.Length + 32];
                aes.IV.CopyTo(data, 0);
                cipher.CopyTo(data, 16);
                mac.ComputeHash(data, 0, 16 + cipher.Length).CopyTo(data, 16 + cipher.Length);
                return HttpServerUtility.UrlTokenEncode(data);
            }
        }

        static string Unprotect(string value, string purpose, string pwd)
        {
            try
            {
                byte[] data = HttpServerUtility.UrlTokenDecode(value ?? "");
                // 64 bytes is the smallest valid output: IV, one cipher block and the MAC.
                if (data == null || data.Length < 16 + 16 + 32) return null;
                int n = data.Length - 32;
                byte[] sum;
                using (var mac = new HMACSHA256(Key("mac" + purpose, pwd)))
                    sum = mac.ComputeHash(data, 0, n);
                int diff = 0;
                // Every MAC byte is compared with no early exit, so the loop takes the same time
                // wherever a mismatch occurs.
                for (int i = 0; i < 32; i++) diff |= sum[i] ^ data[n + i];
                if (diff != 0) return null;
                using (var aes = Aes.Create())
                {
                    aes.Key = Key("enc" + purpose, pwd);
                    byte[] iv = new byte[16];
                    Array.Copy(data, iv, 16);
                    aes.IV = iv;
                    // Decrypts only the bytes between the IV and the MAC, n - 16 of them.
                    return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 16, n - 16));
                }
            }
            catch (Exception)
            {
                // Bad encoding, padding or key errors all map to null, the same as a failed MAC
                // check.
                return null;
            }
        }

        static void SetCookie(string name, string value, DateTime? expires)
        {
            var cookie = new HttpCookie(name, value) { HttpOnly = true, Path = "/" };
            if (expires.HasValue) cookie.Expires = expires.Value;
            // Set replaces any cookie of the same name already added to this response.
            HttpContext.Current.Response.Cookies.Set(cookie);
        }

        static string GetCookie(string name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
            return cookie == null ? null : cookie.Value;
        }

        #endregion

        #region 验证码

        /// <summary>
        /// 读出验证码Cookie（WebSafeCode）中的验证码；Cookie无效或已超过10分钟返回null。
        /// 登录时用它核对，持有同一Cookie与invokeUserPwd者也可以用它得知验证码。
        /// </summary>
        public static string ReadCheckCode(string cookieValue, string invokeUserPwd)
        {
            string[] p = ReadCode(cookieValue, invokeUserPwd);
            return p == null ? null : p[0];
        }

        /// <summary>
        /// 验证码Cookie的内容：验证码、编号、生成时间
        /// </summary>
        static string[] ReadCode(string cookieValue, string pwd)
        {
            string text = Unprotect(cookieValue, "code", pwd);
            string[] p = text == null ? null : text.Split('\n');
            // The decrypted text must be code, ID and ticks separated by newlines, with a
            // non-empty code.
            if (p == null || p.Length != 3 || p[0].Length == 0) return null;
            // A cookie older than CodeLife is rejected by its embedded UTC timestamp, whatever the
            // browser-side lifetime.
            if (new DateTime(long.Parse(p[2]), DateTimeKind.Utc).Add(CodeLife) < DateTime.UtcNow) return null;
            return p;
        }

        /// <summary>
        /// 生成4位验证码图片（GIF），验证码加密存入Cookie
        /// </summary>
        public MemoryStream CreateCodeImg()
        {
            const string chars = "23456789ABCDEFGHJKMNPQRSTUVWXYZ";
            // Bytes 0-3 pick the characters, 4-39 drive the noise lines and 40-43 give vertical
            // offsets.
            byte[] rnd = new byte[4 + 60];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(rnd);
            var code = new StringBuilder();
            // Each byte is reduced modulo the 31-character alphabet, which excludes look-alikes
            // such as 0, 1, I, L and O.
            for (int i = 0; i < 4; i++) code.Append(chars[rnd[i] % chars.Length]);
            // The GUID gives each captcha its own ID, which Login uses to refuse reuse. No expiry
            // is passed, so this is a session cookie.
            SetCookie(CodeCookie, Protect(code + "\n" + Guid.NewGuid().ToString("N") + "\n" + DateTime.UtcNow.Ticks, "code", invokeUserPwd), null);

            var ms = new MemoryStream();
            using (var image = new Bitmap(64, 24))
            using (var g = Graphics.FromImage(image))
            using (var font = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold))
            {
                g.Clear(Color.White);
                //背景噪音线
                for (int i = 4; i < 40; i += 4)
                    g.DrawLine(Pens.Silver, rnd[i] % 64, rnd[i + 1] % 24, rnd[i + 2] % 64, rnd[i + 3] % 24);
                // Characters are drawn at x = 2, 17, 32 and 47, each shifted down 0 to 4 pixels.
                for (int i = 0; i < 4; i++)
                    g.DrawString(code[i].ToString(), font, Brushes.DarkRed, 2 + i * 15, rnd[40 + i] % 5);
                g.DrawRectangle(Pens.Silver, 0, 0, 63, 23);
                image.Save(ms, ImageFormat.Gif);
            }
            // The stream is returned positioned after the GIF data; the caller must rewind it
            // before reading.
            return ms;
        }

        #endregion

        #region 登录

        /// <summary>
        /// 登录：核对验证码（每个只能用一次），经OA核对用户名密码，写登录Cookie。rb：记住登录7天
        /// </summary>
        public bool Login(string userName, string pw, string checkCode, bool rb, ref string msg)
        {
            // Read the captcha, then expire its cookie at once, so the browser drops it whichever
            // way the check goes.
            string[] code = ReadCode(GetCookie(CodeCookie), invokeUserPwd);
            SetCookie(CodeCookie, "", DateTime.Now.AddDays(-1));
            // The used test is read before the ID is recorded below. The first attempt with a
            // cookie is therefore allowed, and any replay within CodeLife is refused.
            bool used = code != null && HttpRuntime.Cache[cacheKey + "Code." + code[1]] != null;
            if (code != null)
                HttpRuntime.Cache.Insert(cacheKey + "Code." + code[1], true, null, DateTime.UtcNow.Add(CodeLife), Cache.NoSlidingExpiration);
            // Comparison trims the input and ignores case, so " ab3k" matches "AB3K".
            if (code == null || used || string.IsNullOrEmpty(checkCode) || !string.Equals(code[0], checkCode.Trim(), StringComparison.OrdinalIgnoreCase))
            {
                msg = "验证码错误";
                return false;
            }

            string ip = HttpContext.Current.Request.UserHostAddress;
            DataTable dt;
            try
            {
                dt = Call(c => c.UserReadByUNPW(header, userName, pw));
            }
            catch (Exception ex)
            {
                msg = "登录服务出错：" + ex.Message;
                return false;
            }
            // A missing table, zero rows, or IsLock equal to "1" all stop the login, and each case
            // is logged with the client IP.
            if (dt == null || dt.Rows.Count == 0 || Convert.ToString(dt.Rows[0]["IsLock"]) == "1")
            {
                msg = dt == null || dt.Rows.Count == 0 ? "用户名或密码错误" : "用户已被锁定";
                RaiseLog(string.Format("用户{0}登录失败：{1}，IP:{2}", userName, msg, ip));
                return false;
            }
            DataRow dr = dt.Rows[0];
            // Outside is fixed at login from the client IP and kept in the ticket, not recomputed
            // per request.
            WriteTicket(Convert.ToString(dr["UserID"]), Convert.ToString(dr["UserName"]), IsOutside(ip), rb);
            RaiseLog(string.Format("用户{0}登录成功，IP:{1}", dr["UserName"], ip));
            msg = "登录成功";
            return true;
        }

        void RaiseLog(string intro)
        {
            // Copying the handler first keeps the null check and the call on the same delegate.
            var h = OnRawDataRecordedEvent;
            if (h != null) h(this, new LogEventArgs(intro));
        }

        /// <summary>
        /// 非内网IP（127.*、10.*、172.16-31.*、192.168.*）为外网
        /// </summary>
        static bool IsOutside(string ip)
        {
            IPAddress a;
            // An unparseable or missing address counts as outside.
            if (!IPAddress.TryParse(ip ?? "", out a)) return true;
            if (IPAddress.IsLoopback(a)) return false;
            // An IPv4-mapped IPv6 address is unwrapped so its IPv4 ranges apply. Any other IPv6
            // address fails the length test and counts as outside.
            if (a.IsIPv4MappedToIPv6) a = a.MapToIPv4();
            byte[] b = a.GetAddressBytes();
            if (b.Length != 4) return true;
            return !(b[0] == 10 || b[0] == 127 || (b[0] == 172 && b[1] >= 16 && b[1] <= 31) || (b[0] == 192 && b[1] == 168));
        }

        static TimeSpan TicketLife(bool rb)
        {
            // The choice between seven days and two hours is used both for the ticket expiry and
            // for the sliding-renewal threshold.
            return rb ? TimeSpan.FromDays(7) : TimeSpan.FromHours(2);
        }

        /// <summary>
        /// 登录Cookie：UserID、UserName、Outside、rb、到期时间（UTC Ticks），加密
        /// </summary>
        void WriteTicket(string userID, string userName, bool outside, bool rb)
        {
            DateTime expires = DateTime.UtcNow.Add(TicketLife(rb));
            string text = string.Join("\n", userID, userName, outside ? "1" : "0", rb ? "1" : "0", expires.Ticks.ToString());
            // With rb the cookie persists until the ticket expires. Without it the cookie lasts
            // for the browser session, but the embedded two-hour expiry still applies.
            SetCookie(UserCookie, Protect(text, "user", invokeUserPwd), rb ? expires.ToLocalTime() : (DateTime?)null);
        }

        string[] ReadTicket()
        {
            string text = Unprotect(GetCookie(UserCookie), "user", invokeUserPwd);
            string[] p = text == null ? null : text.Split('\n');
            // Five fields are required, and the embedded UTC expiry, not the cookie's, decides
            // validity.
            if (p == null || p.Length != 5 || new DateTime(long.Parse(p[4]), DateTimeKind.Utc) < DateTime.UtcNow) return null;
            return p;
        }

        public __LoginUser UserLoginCookes
        {
            get
            {
                string[] p = ReadTicket();
                // Never returns null: without a valid ticket the user has null ID and name and
                // Outside false.
                return p == null ? new __LoginUser(null, null, false) : new __LoginUser(p[0], p[1], p[2] == "1");
            }
        }

        /// <summary>
        /// 登录Cookie有效，且该用户仍在OA用户列表中、未锁定
        /// </summary>
        public bool UserIsLogin()
        {
            string[] p = ReadTicket();
            if (p == null) return false;
            // Each check consults the cached user list, so removing or locking a user takes effect
            // once that cache is refreshed.
            DataRow dr = FindUser(p[0]);
            if (dr == null || Convert.ToString(dr["IsLock"]) == "1") return false;
            bool rb = p[3] == "1";
            // With isSlide, the ticket is reissued once less than half its life remains. For a
            // two-hour ticket with 50 minutes left, that is under one hour, so a fresh two-hour
            // ticket is written.
            if (isSlide && new DateTime(long.Parse(p[4]), DateTimeKind.Utc) - DateTime.UtcNow < TimeSpan.FromTicks(TicketLife(rb).Ticks / 2))
                WriteTicket(p[0], p[1], p[2] == "1", rb);
            return true;
        }

        public bool ExitLogin()
        {
            // A past expiry with an empty value makes the browser delete the ticket cookie. Always
            // returns true.
            SetCookie(UserCookie, "", DateTime.Now.AddDays(-1));
            return true;
        }

        /// <summary>
        /// 当前用户是否拥有资源（ridStr：资源ID，多个以|分隔，有其一即可）
        /// </summary>
        public bool UserIsContainRole(string ridStr)
        {
            string[] p = ReadTicket();
            if (p == null) return false;
            // Results are cached per user and per exact ridStr string, so "1|2" and "2|1" are
            // separate entries.
            string key = "Role." + p[0] + "." + ridStr;
            object o = HttpRuntime.Cache[cacheKey + key];
            if (o != null) return (bool)o;
            DataRow dr = FindUser(p[0]);
            // A user missing from the list is still sent to the service, with an empty group ID.
            string groupID = dr == null ? "" : Convert.ToString(dr["GroupID"]);
            bool result = Call(c => c.IsContainResources(header, p[0], groupID, ridStr));
            CachePut(key, result);
            return result;
        }

        #endregion

        #region 用户管理

        public DataTable UserList()
        {
            return ListUser();
        }

        /// <summary>
        /// 用户名包含关键字的用户
        /// </summary>
        public DataTable SearchUser(string userName)
        {
            // Clone copies only the schema, so matching rows are imported into an empty table of
            // the same shape.
            DataTable all = ListUser(), dt = all.Clone();
            foreach (DataRow dr in all.Rows)
                if (Convert.ToString(dr["UserName"]).IndexOf(userName ?? "", StringComparison.OrdinalIgnoreCase) >= 0)
                    dt.ImportRow(dr);
            return dt;
        }

        public bool ExistUser(string userName)
        {
            foreach (DataRow dr in ListUser().Rows)
                if (string.Equals(Convert.ToString(dr["UserName"]), userName, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }

        /// <summary>
        /// 保存用户（表单字段 UserID、UserName、PassWord、TrueName、GroupID、IsLock；UserID为空或0为新增），
        /// 返回OA的结果（"True"或错误信息），并清除本地用户列表缓存
        /// </summary>
        public string UserUpdateLocal(NameValueCollection form)
        {
            var dt = new DataTable("Users");
            foreach (string f in new[] { "UserID", "UserName", "PassWord", "TrueName", "GroupID", "IsLock" })
                if (form[f] != null) dt.Columns.Add(f);
            DataRow dr = dt.NewRow();
            // The single row takes the form values, including empty strings, which denote a new
            // user when UserID is involved.
            foreach (DataColumn c in dt.Columns) dr[c] = form[c.ColumnName];
            dt.Rows.Add(dr);
            return SaveUsers(dt);
        }

        /// <summary>
        /// 删除用户：以一行已删除状态（RowState.Deleted）的用户表交OA保存
        /// </summary>
        public string UserDeleteLocal(string userID)
        {
            var dt = new DataTable("Users");
            dt.Columns.Add("UserID");
            dt.Rows.Add(userID);
            // AcceptChanges makes the row Unchanged, so Delete marks it Deleted instead of
            // removing an Added row outright.
            dt.AcceptChanges();
            dt.Rows[0].Delete();
            return SaveUsers(dt);
        }

        string SaveUsers(DataTable dt)
        {
            string result;
            try
            {
                result = Call(c => c.UserSave(header, dt));
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            // The cached list is dropped even when the save failed, so the next read reflects the
            // service's current state.
            HttpRuntime.Cache.Remove(cacheKey + "ListUser");
            return result;
        }

        #endregion
    }
}
