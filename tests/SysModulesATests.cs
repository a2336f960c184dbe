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

        static string Num() { return new Random().Next(100000000, 999999999).ToString(); }

        [Fact]
        public void AdGroupsPlacesAndAdsAreEditedAndTheAdShowsOnTheSightsList()
        {
            var site = Login();
            string g = Num(), c = "广告" + U(), ad = "AD_Advertisement.ShopID1PlaceID68tagID718";
            string adLogs = Logged(ad);
            try
            {
                Assert.Contains("name=\"oldGroupID\" value=\"0\"", site.Get("/sys/Advertisement/Group.aspx?a=showgroup&GroupID=0").Body);
                Assert.Equal("True", site.Post("/sys/Advertisement/Group.aspx?a=savegroup&GroupID=0", "oldGroupID", "0", "GroupID", g, "GroupName", "组" + g, "viewID", "1").Body);
                Assert.Equal("广告组编号已经存在,请重新输入值", site.Post("/sys/Advertisement/Group.aspx?a=savegroup", "oldGroupID", "0", "GroupID", g, "GroupName", "x", "viewID", "1").Body);
                Assert.Contains("组" + g, site.Get("/sys/Advertisement/Group.aspx?a=listgroup").Body);
                Assert.Contains("组" + g, site.Get("/sys/Advertisement/ListGroup.aspx").Body);
                Assert.Equal("True", site.Post("/sys/Advertisement/Place.aspx?a=saveplace&PlaceID=0", "oldPlaceID", "0", "GroupID", g, "PlaceID", "68", "PlaceName", "景点" + g, "IsTagID", "1", "TypeID", "1").Body);
                Assert.Contains("景点" + g, site.Get("/sys/Advertisement/Place.aspx?a=listplace&GroupID=" + g).Body);
                Assert.Contains("value=\"景点" + g + "\"", site.Get("/sys/Advertisement/Place.aspx?a=showplace&PlaceID=68").Body);
                Assert.Contains("EditAd.aspx?placeID=68", site.Get("/sys/Advertisement/ListPlace.aspx?groupID=" + g).Body);
                Assert.Equal("True", site.Post("/sys/Advertisement/SaveAd.aspx", "shopID", "1", "placeID", "68", "tagID", "718", "Content", c, "OrderID", "0", "ItemName", "a,b", "URL", "/a,/b", "PicUrl", ",").Body);
                Assert.Contains(c, new Site().Get("/jingdian").Body);
                Assert.Equal("True", site.Post("/sys/Advertisement/SaveAd.aspx", "shopID", "1", "placeID", "68", "tagID", "718", "Content", c + "改", "OrderID", "0", "ItemName", "b", "URL", "/b", "PicUrl", "/b.jpg").Body);
                string edit = site.Get("/sys/Advertisement/EditAd.aspx?placeID=68&tagID=718").Body;
                Assert.Contains(c + "改", edit);
                Assert.Contains("name=\"ItemName\" value=\"b\"", edit);
                Assert.Equal("请先删除groupID=" + g + "广告位", site.Get("/sys/Advertisement/Group.aspx?a=delgroup&GroupID=" + g).Body);
                Assert.Equal("True", site.Get("/sys/Advertisement/DelAd.aspx?placeID=68&shopID=1&tagID=718").Body);
                Assert.DoesNotContain(c, new Site().Get("/jingdian").Body);
                Assert.Equal("True", site.Get("/sys/Advertisement/Place.aspx?a=delgroup&PlaceID=68").Body);
                Assert.Equal("True", site.Get("/sys/Advertisement/Group.aspx?a=delgroup&GroupID=" + g).Body);
                Assert.Equal("2", Logged("AD_Group.GroupID" + g));
                Assert.Equal(int.Parse(adLogs) + 3, int.Parse(Logged(ad)));
            }
            finally { SiteDb.Sql("delete from AD_Advertisement where ShopID=1 and PlaceID=68 and TagID=718; delete from AD_Place where GroupID=" + g + "; delete from AD_Group where GroupID=" + g + ";"); }
        }

        [Fact]
        public void SearchCountsAreListedRedirectedAndDeletedAndVisitsAreSummed()
        {
            var site = Login();
            string kw = "kw" + U(), type = "t" + U();
            Assert.Equal("True", new Site().Get("/xianlu?a=tongji&kw=" + kw).Body);
            string num = site.Get("/sys/Analysis/SearchAnalysis.aspx?a=searchnum&kw=" + kw + "&StartDate=2099-01-01&EndDate=2000-01-01").Body;
            Assert.Contains("日期：2000-01-01至2099-01-01", num);
            Assert.Contains(">" + kw + "</a></td><td>1</td>", num);
            Assert.Contains("127.0.0.1", site.Get("/sys/Analysis/SearchAnalysis.aspx?a=search&SearchKey=" + kw).Body);
            string id = SiteDb.Sql("select SearchKeyID from AS_SearchNum where SearchKey='" + kw + "';");
            Assert.Equal("1", site.Post("/sys/Analysis/SearchAnalysis.aspx?a=gotourl", "SearchKeyID", id, "GoToUrl", "/xianlu/" + kw).Body);
            var resp = new Site().Send(new HttpRequestMessage(HttpMethod.Get, Site.Root + "/xianlu?kw=" + kw));
            Assert.Equal(301, (int)resp.StatusCode);
            Assert.EndsWith("/xianlu/" + kw, resp.Headers.Location.ToString());
            Assert.Equal("True", site.Get("/sys/Analysis/SearchAnalysis.aspx?a=delsearchnum&SearchKeyID=" + id).Body);
            Assert.Equal("统计SearchKeyID不存在", site.Get("/sys/Analysis/SearchAnalysis.aspx?a=delsearchnum&SearchKeyID=" + id).Body);
            Assert.Equal("0", SiteDb.Sql("select count(*) from AS_Search where SearchKey='" + kw + "';"));
            new Site().Get("/tongji?typeCode=" + type + "&categoryCode=c&id=");
            new Site().Get("/tongji?typeCode=" + type + "&categoryCode=c&id=");
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            Assert.Contains("<td>" + type + "</td><td>c</td><td>2</td>", site.Get("/sys/Analysis/List.aspx?startDate=" + today + "&endDate=" + today).Body);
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
