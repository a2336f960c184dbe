using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace ObneBex.Tests
{
    /// <summary>
    /// B2-B7 后台：首页工具、通用表编辑、广告、统计、文章、邮轮
    /// </summary>
    public class SysModulesATests
    {
        static Site Login()
        {
            var site = new Site();
            site.SysLogin();
            site.Cookies.Add(new Uri(Site.Root), new Cookie("ShopID", "1"));
            return site;
        }

        static string U() { return Guid.NewGuid().ToString("n").Substring(0, 8); }

        static string Logged(string xKey) { return SiteDb.Sql("select count(*) from U_Logs where classid='" + xKey + "';"); }

        [Fact]
        public void OneRecordSavesTheConfigRowAndLogsIt()
        {
            var site = Login();
            string[] cols = { "senderMail", "SenderPassword", "senderUser", "SiteUrl", "SmtpServer", "Version", "WebName" };
            string[] old = SiteDb.Sql("select " + string.Join("||char(9)||", cols) + " from D_Config;").Split('\t');
            Assert.Contains("name=\"Version\" value=\"" + old[5] + "\"", site.Get("/sys/Home/OneRecord.aspx?tb=D_Config").Body);
            string logs = Logged("D_Config.");
            Func<string, string> save = version =>
            {
                var form = new string[cols.Length * 2];
                for (int i = 0; i < cols.Length; i++) { form[2 * i] = cols[i]; form[2 * i + 1] = i == 5 ? version : old[i]; }
                return site.Post("/sys/Home/OneRecord.aspx?tb=D_Config&a=save", form).Body;
            };
            try
            {
                Assert.Equal("true", save("v" + U()));
                Assert.Equal(SiteDb.Sql("select Version from D_Config;"), site.Get("/sys/Home/Version.aspx").Body);
                Assert.Equal(int.Parse(logs) + 1, int.Parse(Logged("D_Config.")));
                Assert.Contains("修改保存数据 表：D_Config", site.Get("/sys/Home/LogsList.aspx?classid=D_Config.").Body);
            }
            finally { save(old[5]); }
            Assert.Contains("不应该设计主键", site.Get("/sys/Home/OneRecord.aspx?tb=C_Pic").Body);
        }

        [Fact]
        public void UpFileStoresTheUploadAndItsPicture()
        {
            var site = Login();
            string name = "up" + U();
            var form = new MultipartFormDataContent();
            form.Add(new ByteArrayContent(Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7")), "Filedata", name + ".gif");
            string body = site.Send(new HttpRequestMessage(HttpMethod.Post, Site.Root + "/sys/Home/UpFile.aspx") { Content = form }).Content.ReadAsStringAsync().Result;
            string url = Regex.Match(body, @"CallBack\('([^']+)','" + name + @"\.gif'\)").Groups[1].Value;
            Assert.StartsWith("/upfiles/", url);
            Assert.True(File.Exists(TestDb.WebRoot + url));
            Assert.Equal(url, SiteDb.Sql("select Url from P_Pic where PName='" + name + "';"));
            File.Delete(TestDb.WebRoot + url);
            var bad = new MultipartFormDataContent();
            bad.Add(new ByteArrayContent(new byte[] { 1 }), "Filedata", name + ".exe");
            Assert.Contains("禁止上传非法格式", site.Send(new HttpRequestMessage(HttpMethod.Post, Site.Root + "/sys/Home/UpFile.aspx") { Content = bad }).Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void JsErrorsAreWrittenToTheJsLog()
        {
            string msg = "err" + U();
            new Site().Post("/sys/Home/JsErrorLog.aspx", "msg", msg, "url", "/x", "line", "7");
            string dir = Path.Combine(TestDb.WebRoot, "App_Data", "jslogs");
            Assert.Contains(Directory.GetFiles(dir, "*", SearchOption.AllDirectories), f => File.ReadAllText(f).Contains("错误:" + msg + "\r\nURL:/x  行号:7"));
        }

        [Fact]
        public void ItemEditsARowOfAnyKeyedTable()
        {
            var site = Login();
            string name = "item" + U();
            Assert.Contains("name=\"PicName\"", site.Get("/sys/Item/Show.aspx?tb=C_Pic&id=0").Body);
            Assert.Equal("True", site.Post("/sys/Item/Show.aspx?tb=C_Pic&id=0&a=save", "CruiseID", "0", "PicName", name, "Url", "/a.jpg", "OrderID", "0").Body);
            string id = SiteDb.Sql("select PicID from C_Pic where PicName='" + name + "';");
            Assert.Contains(name, site.Get("/sys/Item/List.aspx?tb=C_Pic&orderby=" + Uri.EscapeDataString("[PicID] desc")).Body);
            Assert.Contains("value=\"" + name + "\"", site.Get("/sys/Item/Show.aspx?tb=C_Pic&id=" + id).Body);
            Assert.Equal("True", site.Post("/sys/Item/Show.aspx?tb=C_Pic&a=save&id=" + id, "CruiseID", "0", "PicName", name + "b", "Url", "/b.jpg", "OrderID", "2").Body);
            Assert.Equal("/b.jpg|2", SiteDb.Sql("select Url||'|'||OrderID from C_Pic where PicID=" + id + ";"));
            Assert.Equal("True", site.Get("/sys/Item/Show.aspx?tb=C_Pic&a=del&id=" + id).Body);
            Assert.Equal("删除失败，可能数据不存在或者正被引用。", site.Get("/sys/Item/Show.aspx?tb=C_Pic&a=del&id=" + id).Body);
            Assert.Equal("3", Logged("C_Pic.PicID" + id));
            Assert.Equal("数据库表:D_Config 没有主键。", site.Get("/sys/Item/List.aspx?tb=D_Config").Body);
            Assert.Equal("数据库中，可能不存在表:NoSuch" + name, site.Get("/sys/Item/Show.aspx?tb=NoSuch" + name + "&id=1").Body);
        }

        [Fact]
        public void ItemSaveRequiresTheColumnsTheTableListMarksNotNull()
        {
            TestDb.Ensure();
            string tb = "T_Req" + U();
            SiteDbAt(Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "test.db"),
                "create table " + tb + "(ID integer NOT NULL PRIMARY KEY AUTOINCREMENT,\n Name nvarchar(50) NOT NULL, -- 名称\n Note nvarchar(50), Hot bit);");
            var bll = new ObneBex.SYS.BLL.Item.ItemBLL();
            bll.ClearStaticTable("p_tablelist");
            DataTable tbs = bll.TbStructure(tb);
            Assert.Equal("ID", bll.GetPK(tbs));
            string id = "0", msg = "";
            Form("Note", "n");
            Assert.False(bll.SaveItem(ref id, tb, tbs, ref msg));
            Assert.Equal("请正确填写：名称", msg);
            Form("Name", "a", "Note", "");
            Assert.True(bll.SaveItem(ref id, tb, tbs, ref msg));
            DataTable row = bll.Read(tb, "ID", id);
            Assert.Equal("a", row.Rows[0]["Name"]);
            Assert.Equal(false, row.Rows[0]["Hot"]);
            Form("Name", "", "Note", "x");
            Assert.False(bll.SaveItem(ref id, tb, tbs, ref msg));
            Assert.Equal("a", bll.Read(tb, "ID", id).Rows[0]["Name"]);
        }

        static void SiteDbAt(string db, string sql)
        {
            var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sqlite3", db) { RedirectStandardInput = true, UseShellExecute = false });
            p.StandardInput.Write(sql);
            p.StandardInput.Close();
            p.WaitForExit();
        }

        /// <summary>让 RequestParameter.Form 读到这些表单值</summary>
        static void Form(params string[] nv)
        {
            var req = new HttpRequest("", "http://localhost/", "");
            NameValueCollection form = req.Form;
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, false);
            for (int i = 0; i + 1 < nv.Length; i += 2) form[nv[i]] = nv[i + 1];
            HttpContext.Current = new HttpContext(req, new HttpResponse(TextWriter.Null));
        }
    }
}
