/*
 * Drives the back-office pages for home tools, generic table editing, ads, statistics, articles
 * and cruises over HTTP with a logged-in Site, then checks both the response bodies and the
 * database rows read through SiteDb.Sql. Most tests create rows named with random suffixes from U
 * or Num so runs do not collide. They walk a create, read, update and delete cycle and count the
 * U_Logs rows the edits wrote through Logged. Fresh anonymous Site instances act as front-end
 * visitors, to confirm that back-office edits appear on or disappear from public pages. One test
 * calls ItemBLL directly: it creates a table with the sqlite3 tool through SiteDbAt and feeds form
 * values through Form, which replaces HttpContext.Current.
 */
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
        /// <summary>
        /// Returns a Site signed in to the back office. After SysLogin it adds a ShopID=1 cookie
        /// for the site root, so pages that read the shop from cookies see shop 1, the same shopID
        /// the ad test posts.
        /// </summary>
        static Site Login()
        {
            var site = new Site();
            site.SysLogin();
            site.Cookies.Add(new Uri(Site.Root), new Cookie("ShopID", "1"));
            return site;
        }

        /// <summary>
        /// The "n" format gives 32 hex digits with no hyphens; the first 8 are enough to make the
        /// names created by one run differ from those of earlier runs.
        /// </summary>
        static string U() { return Guid.NewGuid().ToString("n").Substring(0, 8); }

        /// <summary>
        /// Counts U_Logs rows whose classid equals the key exactly. Keys have the form table, dot,
        /// key column, id, for example "C_Pic.PicID" + id. The count comes back as a string, so
        /// callers compare it as text or parse it.
        /// </summary>
        static string Logged(string xKey) { return SiteDb.Sql("select count(*) from U_Logs where classid='" + xKey + "';"); }

        [Fact]
        public void OneRecordSavesTheConfigRowAndLogsIt()
        {
            var site = Login();
            string[] cols = { "senderMail", "SenderPassword", "senderUser", "SiteUrl", "SmtpServer", "Version", "WebName" };
            // Reads the single D_Config row as one string, joining the columns with SQLite's ||
            // and char(9). ifnull turns nulls into empty text, so the split always yields seven
            // fields in cols order; old[5] is Version.
            string[] old = SiteDb.Sql("select " + string.Join("||char(9)||", Array.ConvertAll(cols, c => "ifnull(" + c + ",'')")) + " from D_Config;").Split('\t');
            Assert.Contains("name=\"Version\" value=\"" + old[5] + "\"", site.Get("/sys/Home/OneRecord.aspx?tb=D_Config").Body);
            // Taken before saving so the later check is relative, since earlier runs may already
            // have logged D_Config edits.
            string logs = Logged("D_Config.");
            Func<string, string> save = version =>
            {
                // Flattened name/value pairs: index 2i holds the name and 2i+1 the value. Only
                // Version (i == 5) changes; every other column is sent back as it was read, so the
                // save rewrites the same row.
                var form = new string[cols.Length * 2];
                for (int i = 0; i < cols.Length; i++) { form[2 * i] = cols[i]; form[2 * i + 1] = i == 5 ? version : old[i]; }
                return site.Post("/sys/Home/OneRecord.aspx?tb=D_Config&a=save", form).Body;
            };
            // The finally block puts the original Version back even when an assertion fails.
            try
            {
                Assert.Equal("true", save("v" + U()));
                Assert.Equal(SiteDb.Sql("select Version from D_Config;"), site.Get("/sys/Home/Version.aspx").Body);
                // Exactly one log row per save.
                Assert.Equal(int.Parse(logs) + 1, int.Parse(Logged("D_Config.")));
                Assert.Contains("修改保存数据 表：D_Config", site.Get("/sys/Home/LogsList.aspx?classid=D_Config.").Body);
            }
            finally { save(old[5]); }
            // D_Config has no primary key (see the List check in the item test), while C_Pic does,
            // so OneRecord answers with its "should not have a primary key" message.
            Assert.Contains("不应该设计主键", site.Get("/sys/Home/OneRecord.aspx?tb=C_Pic").Body);
        }

        [Fact]
        public void UpFileStoresTheUploadAndItsPicture()
        {
            var site = Login();
            string name = "up" + U();
            var form = new MultipartFormDataContent();
            // Posts a small base64 payload under the Filedata field with a .gif file name.
            form.Add(new ByteArrayContent(Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7")), "Filedata", name + ".gif");
            string body = site.Send(new HttpRequestMessage(HttpMethod.Post, Site.Root + "/sys/Home/UpFile.aspx") { Content = form }).Content.ReadAsStringAsync().Result;
            // The response calls CallBack('url','name.gif'); the regex captures the first
            // argument. If there is no match, Value is empty and the StartsWith check below fails.
            string url = Regex.Match(body, @"CallBack\('([^']+)','" + name + @"\.gif'\)").Groups[1].Value;
            Assert.StartsWith("/upfiles/", url);
            // The returned url is site-relative, so it is joined with WebRoot to find the file on
            // disk.
            Assert.True(File.Exists(TestDb.WebRoot + url));
            // The upload also records a P_Pic row whose PName is the file name without its
            // extension.
            Assert.Equal(url, SiteDb.Sql("select Url from P_Pic where PName='" + name + "';"));
            File.Delete(TestDb.WebRoot + url);
            var bad = new MultipartFormDataContent();
            // A .exe name is rejected with the illegal-format message; the one-byte content does
            // not matter.
            bad.Add(new ByteArrayContent(new byte[] { 1 }), "Filedata", name + ".exe");
            Assert.Contains("禁止上传非法格式", site.Send(new HttpRequestMessage(HttpMethod.Post, Site.Root + "/sys/Home/UpFile.aspx") { Content = bad }).Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void HomeHelpersAnswerRegionsUsersPrintPagesAndJsErrors()
        {
            var site = Login();
            string t = U();
            // Two statements in one call: last_insert_rowid() returns the id of the row just
            // inserted.
            string id = SiteDb.Sql("insert into C_Province(province) values('省" + t + "'); select last_insert_rowid();");
            Assert.Contains("{\"provinceID\":" + id + ",\"province\":\"省" + t + "\"}", site.Get("/sys/Home/Region.aspx").Body);
            SiteDb.Sql("delete from C_Province where provinceID=" + id + ";");
            // The partial term "admi" must find the admin user.
            Assert.Contains("\"admin\"", site.Get("/sys/Home/SearchUser.aspx?term=admi").Body);
            // print_title is escaped because it holds Chinese text; the page echoes it into
            // <title>.
            Assert.Contains("<title>打印" + t + "</title>", site.Get("/sys/Home/Print.aspx?print_title=" + Uri.EscapeDataString("打印" + t)).Body);
            // A fresh Site carries no login cookie, so LogsList answers with the no-permission
            // text.
            Assert.Contains("没有权限", new Site().Get("/sys/Home/LogsList.aspx").Body);
            // The JS error log accepts posts without a login. It writes text files under
            // App_Data/jslogs, possibly in subfolders, which is why the search below uses
            // AllDirectories.
            new Site().Post("/sys/Home/JsErrorLog.aspx", "msg", "err" + t, "url", "/x", "line", "7");
            string dir = Path.Combine(TestDb.WebRoot, "App_Data", "jslogs");
            Assert.Contains(Directory.GetFiles(dir, "*", SearchOption.AllDirectories), f => File.ReadAllText(f).Contains("错误:err" + t + "\r\nURL:/x  行号:7"));
        }

        [Fact]
        public void ItemEditsARowOfAnyKeyedTable()
        {
            var site = Login();
            string name = "item" + U();
            // id=0 asks for an empty form for a new row; it must list the table's columns, such as
            // PicName.
            Assert.Contains("name=\"PicName\"", site.Get("/sys/Item/Show.aspx?tb=C_Pic&id=0").Body);
            // Item pages answer "True", the bool's ToString, whereas OneRecord answers "true".
            Assert.Equal("True", site.Post("/sys/Item/Show.aspx?tb=C_Pic&id=0&a=save", "CruiseID", "0", "PicName", name, "Url", "/a.jpg", "OrderID", "0").Body);
            string id = SiteDb.Sql("select PicID from C_Pic where PicName='" + name + "';");
            // orderby is passed as raw SQL; sorting by the bracketed key in descending order puts
            // the new row on the first page.
            Assert.Contains(name, site.Get("/sys/Item/List.aspx?tb=C_Pic&orderby=" + Uri.EscapeDataString("[PicID] desc")).Body);
            Assert.Contains("value=\"" + name + "\"", site.Get("/sys/Item/Show.aspx?tb=C_Pic&id=" + id).Body);
            Assert.Equal("True", site.Post("/sys/Item/Show.aspx?tb=C_Pic&a=save&id=" + id, "CruiseID", "0", "PicName", name + "b", "Url", "/b.jpg", "OrderID", "2").Body);
            Assert.Equal("/b.jpg|2", SiteDb.Sql("select Url||'|'||OrderID from C_Pic where PicID=" + id + ";"));
            Assert.Equal("True", site.Get("/sys/Item/Show.aspx?tb=C_Pic&a=del&id=" + id).Body);
            // A second delete of the same id fails with the not-found-or-referenced message.
            Assert.Equal("删除失败，可能数据不存在或者正被引用。", site.Get("/sys/Item/Show.aspx?tb=C_Pic&a=del&id=" + id).Body);
            // The insert, the update and the successful delete log one row each, giving 3; the
            // failed delete adds none.
            Assert.Equal("3", Logged("C_Pic.PicID" + id));
            // List needs a primary key, and D_Config has none.
            Assert.Equal("数据库表:D_Config 没有主键。", site.Get("/sys/Item/List.aspx?tb=D_Config").Body);
            Assert.Equal("数据库中，可能不存在表:NoSuch" + name, site.Get("/sys/Item/Show.aspx?tb=NoSuch" + name + "&id=1").Body);
        }

        [Fact]
        public void ItemSaveRequiresTheColumnsTheTableListMarksNotNull()
        {
            TestDb.Ensure();
            string tb = "T_Req" + U();
            // Creates the table in test.db under DataDirectory without going through the site. The
            // "-- 名称" SQL comment after Name is expected to become that column's label in the
            // error message. The \n ends that comment; without it, the rest of the column list
            // would be commented out.
            SiteDbAt(Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "test.db"),
                "create table " + tb + "(ID integer NOT NULL PRIMARY KEY AUTOINCREMENT,\n Name nvarchar(50) NOT NULL, -- 名称\n Note nvarchar(50), Hot bit);");
            var bll = new ObneBex.SYS.BLL.Item.ItemBLL();
            // Clears the cached p_tablelist so that TbStructure sees the table just created.
            bll.ClearStaticTable("p_tablelist");
            DataTable tbs = bll.TbStructure(tb);
            Assert.Equal("ID", bll.GetPK(tbs));
            string id = "0", msg = "";
            // Name is NOT NULL and not posted, so the save fails and the message uses its comment
            // label.
            Form("Note", "n");
            Assert.False(bll.SaveItem(ref id, tb, tbs, ref msg));
            Assert.Equal("请正确填写：名称", msg);
            // Note is posted empty and Hot is not posted at all; Hot reads back as false below.
            Form("Name", "a", "Note", "");
            // id is passed by ref; the insert from id "0" sets it to the new row's ID, which Read
            // then uses.
            Assert.True(bll.SaveItem(ref id, tb, tbs, ref msg));
            DataTable row = bll.Read(tb, "ID", id);
            Assert.Equal("a", row.Rows[0]["Name"]);
            Assert.Equal(false, row.Rows[0]["Hot"]);
            // An update that empties the NOT NULL Name is rejected and leaves the stored row
            // unchanged.
            Form("Name", "", "Note", "x");
            Assert.False(bll.SaveItem(ref id, tb, tbs, ref msg));
            Assert.Equal("a", bll.Read(tb, "ID", id).Rows[0]["Name"]);
        }

        /// <summary>
        /// A nine-digit random number, used as GroupID because group ids are typed in rather than
        /// generated.
        /// </summary>
        static string Num() { return new Random().Next(100000000, 999999999).ToString(); }

        [Fact]
        public void AdGroupsPlacesAndAdsAreEditedAndTheAdShowsOnTheSightsList()
        {
            var site = Login();
            // ad is the log key for shop 1, PlaceID 68 and tagID 718, the same values the SaveAd
            // posts below use.
            string g = Num(), c = "广告" + U(), ad = "AD_Advertisement.ShopID1PlaceID68tagID718";
            // Baselines for the counts, because these place and ad keys are reused on every run.
            string adLogs = Logged(ad), groupLogs = SiteDb.Sql("select count(*) from U_Logs where classid like 'AD_Group.GroupID%';");
            try
            {
                // oldGroupID 0 marks a new group.
                Assert.Contains("name=\"oldGroupID\" value=\"0\"", site.Get("/sys/Advertisement/Group.aspx?a=showgroup&GroupID=0").Body);
                Assert.Equal("True", site.Post("/sys/Advertisement/Group.aspx?a=savegroup&GroupID=0", "oldGroupID", "0", "GroupID", g, "GroupName", "组" + g, "viewID", "1").Body);
                // Saving a second group with the same GroupID is rejected.
                Assert.Equal("广告组编号已经存在,请重新输入值", site.Post("/sys/Advertisement/Group.aspx?a=savegroup", "oldGroupID", "0", "GroupID", g, "GroupName", "x", "viewID", "1").Body);
                Assert.Contains("组" + g, site.Get("/sys/Advertisement/Group.aspx?a=listgroup").Body);
                Assert.Contains("组" + g, site.Get("/sys/Advertisement/ListGroup.aspx").Body);
                Assert.Equal("True", site.Post("/sys/Advertisement/Place.aspx?a=saveplace&PlaceID=0", "oldPlaceID", "0", "GroupID", g, "PlaceID", "68", "PlaceName", "景点" + g, "IsTagID", "1", "TypeID", "1").Body);
                Assert.Contains("景点" + g, site.Get("/sys/Advertisement/Place.aspx?a=listplace&GroupID=" + g).Body);
                Assert.Contains("value=\"景点" + g + "\"", site.Get("/sys/Advertisement/Place.aspx?a=showplace&PlaceID=68").Body);
                Assert.Contains("EditAd.aspx?placeID=68", site.Get("/sys/Advertisement/ListPlace.aspx?groupID=" + g).Body);
                // ItemName, URL and PicUrl are comma-separated lists matched by position: a to /a
                // and b to /b, both with empty pictures.
                Assert.Equal("True", site.Post("/sys/Advertisement/SaveAd.aspx", "shopID", "1", "placeID", "68", "tagID", "718", "Content", c, "OrderID", "0", "ItemName", "a,b", "URL", "/a,/b", "PicUrl", ",").Body);
                // The anonymous /jingdian page shows the ad content.
                Assert.Contains(c, new Site().Get("/jingdian").Body);
                // The second save replaces the ad, leaving a single item b, as the edit page
                // shows.
                Assert.Equal("True", site.Post("/sys/Advertisement/SaveAd.aspx", "shopID", "1", "placeID", "68", "tagID", "718", "Content", c + "改", "OrderID", "0", "ItemName", "b", "URL", "/b", "PicUrl", "/b.jpg").Body);
                string edit = site.Get("/sys/Advertisement/EditAd.aspx?placeID=68&tagID=718").Body;
                Assert.Contains(c + "改", edit);
                Assert.Contains("name=\"ItemName\" value=\"b\"", edit);
                // A group cannot be deleted while a place is still under it.
                Assert.Equal("请先删除groupID=" + g + "广告位", site.Get("/sys/Advertisement/Group.aspx?a=delgroup&GroupID=" + g).Body);
                Assert.Equal("True", site.Get("/sys/Advertisement/DelAd.aspx?placeID=68&shopID=1&tagID=718").Body);
                Assert.DoesNotContain(c, new Site().Get("/jingdian").Body);
                // Place.aspx deletes a place through a=delgroup.
                Assert.Equal("True", site.Get("/sys/Advertisement/Place.aspx?a=delgroup&PlaceID=68").Body);
                Assert.Equal("True", site.Get("/sys/Advertisement/Group.aspx?a=delgroup&GroupID=" + g).Body);
                // The exact key for this group holds one row, while all group-keyed rows grow by
                // two across the save and the delete.
                Assert.Equal("1", Logged("AD_Group.GroupID" + g));
                Assert.Equal(int.Parse(groupLogs) + 2, int.Parse(SiteDb.Sql("select count(*) from U_Logs where classid like 'AD_Group.GroupID%';")));
                // Two saves and one delete give three ad log rows.
                Assert.Equal(int.Parse(adLogs) + 3, int.Parse(Logged(ad)));
            }
            finally { SiteDb.Sql("delete from AD_Advertisement where ShopID=1 and PlaceID=68 and TagID=718; delete from AD_Place where GroupID=" + g + "; delete from AD_Group where GroupID=" + g + ";"); }
        }

        [Fact]
        public void SearchCountsAreListedRedirectedAndDeletedAndVisitsAreSummed()
        {
            var site = Login();
            string kw = "kw" + U(), type = "t" + U();
            // The front /xianlu?a=tongji call records one search hit for kw.
            Assert.Equal("True", new Site().Get("/xianlu?a=tongji&kw=" + kw).Body);
            // The dates are given end before start; the header below shows the page puts them in
            // order.
            string num = site.Get("/sys/Analysis/SearchAnalysis.aspx?a=searchnum&kw=" + kw + "&StartDate=2099-01-01&EndDate=2000-01-01").Body;
            Assert.Contains("日期：2000-01-01至2099-01-01", num);
            Assert.Contains(">" + kw + "</a></td><td>1</td>", num);
            Assert.Contains("127.0.0.1", site.Get("/sys/Analysis/SearchAnalysis.aspx?a=search&SearchKey=" + kw).Body);
            string id = SiteDb.Sql("select SearchKeyID from AS_SearchNum where SearchKey='" + kw + "';");
            // Setting GoToUrl answers "1"; front searches for kw then redirect to that url.
            Assert.Equal("1", site.Post("/sys/Analysis/SearchAnalysis.aspx?a=gotourl", "SearchKeyID", id, "GoToUrl", "/xianlu/" + kw).Body);
            var resp = new Site().Send(new HttpRequestMessage(HttpMethod.Get, Site.Root + "/xianlu?kw=" + kw));
            // The raw response is read through Send to check the 301 status and its Location
            // header.
            Assert.Equal(301, (int)resp.StatusCode);
            Assert.EndsWith("/xianlu/" + kw, resp.Headers.Location.ToString());
            Assert.Equal("True", site.Get("/sys/Analysis/SearchAnalysis.aspx?a=delsearchnum&SearchKeyID=" + id).Body);
            // Deleting the same SearchKeyID again reports that it does not exist.
            Assert.Equal("统计SearchKeyID不存在", site.Get("/sys/Analysis/SearchAnalysis.aspx?a=delsearchnum&SearchKeyID=" + id).Body);
            // Deleting the count also removes the matching AS_Search detail rows.
            Assert.Equal("0", SiteDb.Sql("select count(*) from AS_Search where SearchKey='" + kw + "';"));
            // Two identical visits with an empty id; the list for today sums them to 2.
            new Site().Get("/tongji?typeCode=" + type + "&categoryCode=c&id=");
            new Site().Get("/tongji?typeCode=" + type + "&categoryCode=c&id=");
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            Assert.Contains("<td>" + type + "</td><td>c</td><td>2</td>", site.Get("/sys/Analysis/List.aspx?startDate=" + today + "&endDate=" + today).Body);
        }

        [Fact]
        public void ArticlesAndClassesAreEditedCommentedAndShownOnTheFront()
        {
            var site = Login();
            string t = U();
            Assert.Contains("name=\"CName\"", site.Get("/sys/Article/ClassShow.aspx?a=show&classID=0").Body);
            // An empty OrderID is accepted.
            Assert.Equal("True", site.Post("/sys/Article/ClassShow.aspx?a=save", "ClassID", "0", "CName", "栏目" + t, "PinYin", "lm" + t, "TopClassID", "0", "OrderID", "").Body);
            string cid = SiteDb.Sql("select ClassID from A_Class where PinYin='lm" + t + "';");
            Assert.Contains("栏目" + t, site.Get("/sys/Article/ClassList.aspx").Body);
            Assert.Contains("value=\"lm" + t + "\"", site.Get("/sys/Article/ClassShow.aspx?a=show&classID=" + cid).Body);
            // The new-article form preselects the class passed in ClassID.
            Assert.Contains("<option value=\"" + cid + "\" selected=\"selected\">", site.Get("/sys/Article/Show.aspx?a=show&ArticleID=0&ClassID=" + cid).Body);
            // An empty ATitle is rejected before anything is saved.
            Assert.Equal("ArticleID/ClassID/ATitle参数不能为空", site.Post("/sys/Article/Show.aspx?a=save", "ArticleID", "0", "ClassID", cid, "ATitle", "").Body);
            Assert.Equal("True", site.Post("/sys/Article/Show.aspx?a=save", "ArticleID", "0", "ClassID", cid, "ATitle", "文章" + t, "Content", "游记正文" + t, "StateID", "1", "TagID", "0").Body);
            string id = SiteDb.Sql("select ArticleID from A_Article where ATitle='文章" + t + "';");
            Assert.Contains("文章" + t, site.Get("/sys/Article/List.aspx?keyWord=" + Uri.EscapeDataString("文章" + t)).Body);
            Assert.Contains("栏目" + t, site.Get("/sys/Article/List.aspx?classID=" + cid).Body);
            Assert.Contains("value=\"文章" + t + "\"", site.Get("/sys/Article/Show.aspx?a=show&ArticleID=" + id).Body);
            Assert.Equal("True", site.Post("/sys/Article/Show.aspx?a=save", "ArticleID", id, "ClassID", cid, "ATitle", "文章" + t + "改", "Content", "游记正文" + t, "StateID", "1", "TagID", "0").Body);
            // The public /info page shows the updated title.
            Assert.Contains("<h1>文章" + t + "改</h1>", new Site().Get("/info/" + id).Body);
            Assert.NotEqual("", site.Get("/sys/Article/Show.aspx?a=articlescore&ArticleID=" + id).Body);
            // An anonymous visitor posts a praising comment (IsPraise=1).
            new Site().Post("/info/getjson?action=comment&ArticleID=" + id + "&IsPraise=1", "remark", "好评" + t);
            Assert.Contains("好评" + t, site.Get("/sys/Article/Comment.aspx?ArticleID=" + id).Body);
            // Comment statistics are grouped by editor; admin wrote the article.
            Assert.Contains("<td>admin</td>", site.Get("/sys/Article/Comment.aspx?a=statistics").Body);
            Assert.Contains("文章" + t + "改", site.Get("/sys/Article/Comment.aspx?a=statisticsinfo&editor=admin&IsPraise=1").Body);
            string comment = SiteDb.Sql("select CommentID from A_Comment where ArticleID=" + id + ";");
            Assert.Equal("True", site.Get("/sys/Article/Comment.aspx?a=del&CommentID=" + comment).Body);
            Assert.Equal("True", site.Get("/sys/Article/Show.aspx?a=del&ArticleID=" + id).Body);
            // Deleting again reports zero records removed.
            Assert.Equal("删除0条记录", site.Get("/sys/Article/Show.aspx?a=del&ArticleID=" + id).Body);
            // Once the article is deleted, its public page returns 404.
            Assert.Equal(404, new Site().Get("/info/" + id).Status);
            Assert.Equal("True", site.Get("/sys/Article/ClassShow.aspx?a=del&classID=" + cid).Body);
            // Article: insert, update and delete give 3 log rows; class: insert and delete give 2.
            Assert.Equal("3", Logged("A_Article.ArticleID" + id));
            Assert.Equal("2", Logged("A_Class.ClassID" + cid));
        }

        [Fact]
        public void CruisesAndTheirPartsAreEditedAndTheCruiseShowsOnTheFront()
        {
            var site = Login();
            string t = U();
            Assert.Equal("True", site.Post("/sys/Cruise/Brand.aspx?a=save", "brandID", "0", "BrandName", "品牌" + t, "OrderID", "").Body);
            string brand = SiteDb.Sql("select BrandID from C_Brand where BrandName='品牌" + t + "';");
            Assert.Contains("品牌" + t, site.Get("/sys/Cruise/Brand.aspx?a=list").Body);
            Assert.Contains("value=\"品牌" + t + "\"", site.Get("/sys/Cruise/Brand.aspx?a=show&brandID=" + brand).Body);
            Assert.Contains("<option value=\"" + brand + "\">品牌" + t, site.Get("/sys/Cruise/Show.aspx?a=show&cruiseID=0").Body);
            Assert.Equal("True", site.Post("/sys/Cruise/Show.aspx?a=save", "cruiseID", "0", "CruiseName", "邮轮" + t, "BrandID", brand, "OrderID", "0").Body);
            string id = SiteDb.Sql("select CruiseID from C_Cruise where CruiseName='邮轮" + t + "';");
            Assert.Contains("邮轮" + t, site.Get("/sys/Cruise/List.aspx?brandID=" + brand).Body);
            Assert.Equal("True", site.Post("/sys/Cruise/Show.aspx?a=save", "cruiseID", id, "CruiseName", "邮轮" + t + "改", "BrandID", brand, "OrderID", "0").Body);
            Assert.Contains("value=\"邮轮" + t + "改\"", site.Get("/sys/Cruise/Show.aspx?a=show&cruiseID=" + id).Body);
            Assert.Contains("<h1>邮轮" + t + "改", new Site().Get("/cruise/" + id).Body);
            // Each entry holds the page name, the id field, the name field and the table for one
            // cruise part.
            string[][] parts = {
                new[] { "Room", "roomID", "RoomName", "C_Room" }, new[] { "Line", "LineID", "LineName", "C_Line" },
                new[] { "Extended", "extendedID", "ExtendedName", "C_Extended" }, new[] { "Pic", "picID", "PicName", "C_Pic" } };
            var ids = new string[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                string[] p = parts[i];
                Assert.Contains("name=\"" + p[2] + "\"", site.Get("/sys/Cruise/" + p[0] + ".aspx?a=show&" + p[1] + "=0&cruiseID=" + id).Body);
                Assert.Equal("True", site.Post("/sys/Cruise/" + p[0] + ".aspx?a=save", p[1], "0", "CruiseID", id, p[2], p[0] + t).Body);
                // The largest id under this cruise is the row just inserted.
                ids[i] = SiteDb.Sql("select max(" + p[1] + ") from " + p[3] + " where CruiseID=" + id + ";");
                Assert.Contains(p[0] + t, site.Get("/sys/Cruise/" + p[0] + ".aspx?a=list&cruiseID=" + id).Body);
            }
            // 表单每天一组同名输入；说明里的逗号不拆开
            Assert.Equal("True", site.Post("/sys/Cruise/Route.aspx?a=save", "lineID", ids[1], "Days", "1", "Days", "2", "RouteName", "上海", "RouteName", "福冈" + t, "Arrive", "", "Arrive", "8:00",
                "Sail", "17:00", "Sail", "18:00", "tagID", "0", "tagID", "0", "Description", "a,b", "Description", "c").Body);
            Assert.Contains("value=\"福冈" + t + "\"", site.Get("/sys/Cruise/Route.aspx?a=list&lineID=" + ids[1]).Body);
            // The first day's Description keeps its comma as a single value.
            Assert.Equal("a,b", SiteDb.Sql("select Description from C_Route where LineID=" + ids[1] + " and Days=1;"));
            // The price form has one input per room, named Price_ plus the room id.
            Assert.Contains("name=\"Price_" + ids[0] + "\"", site.Get("/sys/Cruise/Price.aspx?a=listprice&cruiseID=" + id + "&lineID=" + ids[1]).Body);
            // Deletes in reverse order (Pic, Extended, Line, Room) before the cruise and then the
            // brand.
            for (int i = parts.Length - 1; i >= 0; i--)
                Assert.Equal("True", site.Get("/sys/Cruise/" + parts[i][0] + ".aspx?a=del&" + parts[i][1] + "=" + ids[i]).Body);
            Assert.Equal("True", site.Get("/sys/Cruise/Show.aspx?a=del&cruiseID=" + id).Body);
            Assert.Equal(404, new Site().Get("/cruise/" + id).Status);
            Assert.Equal("True", site.Get("/sys/Cruise/Brand.aspx?a=del&brandID=" + brand).Body);
            // Cruise log keys use the lowercase cruiseID. Cruise: insert, update and delete give
            // 3; room: insert and delete give 2.
            Assert.Equal("3", Logged("C_Cruise.cruiseID" + id));
            Assert.Equal("2", Logged("C_Room.roomID" + ids[0]));
        }

        [Fact]
        public void CruisePricesAreSavedForEachDateAndRoomAndReplacedByDate()
        {
            var site = Login();
            // The line and its two rooms are inserted directly, with no cruise attached.
            string line = SiteDb.Sql("insert into C_Line(LineName) values('价" + U() + "'); select last_insert_rowid();");
            string r1 = SiteDb.Sql("insert into C_Room(RoomName) values('r'); select last_insert_rowid();");
            string r2 = SiteDb.Sql("insert into C_Room(RoomName) values('r'); select last_insert_rowid();");
            Func<string> count = () => SiteDb.Sql("select count(*) from C_DatePrice where LineID=" + line + ";");
            // Three dates times two rooms make 6 rows. IsSpecials is sent only for r2.
            Assert.Equal("True", site.Post("/sys/Cruise/Price.aspx?a=saveprice", "LineID", line, "date", "2031-3-30,2031-3-31,2031-4-1", "RoomIDs", r1 + "," + r2,
                "Price_" + r1, "100", "RemainNum_" + r1, "5", "Price_" + r2, "200", "RemainNum_" + r2, "3", "IsSpecials_" + r2, "1").Body);
            Assert.Equal("6", count());
            string march = site.Get("/sys/Cruise/Price.aspx?a=listdateprice&lineID=" + line + "&month=2031-3").Body;
            // Day attributes are not zero-padded. Days with prices get the "have" class and a data
            // list of room prices.
            Assert.Contains("<li class=\"selectitem have\" date=\"2031-3-31\" data=\"[{'RoomID':'" + r1 + "','Price':'100", march);
            // 29 March has no prices, so its data attribute is empty.
            Assert.Contains("<li class=\"selectitem\" date=\"2031-3-29\" data=\"\">29</li>", march);
            Assert.Contains("'RoomID':'" + r2 + "','Price':'200", march);
            Assert.Contains("date=\"2031-4-1\" data=\"[", site.Get("/sys/Cruise/Price.aspx?a=listdateprice&lineID=" + line + "&month=2031-4").Body);
            // Saving 2031-3-31 for r1 only replaces every row of that date: two removed and one
            // added, 6 → 5.
            Assert.Equal("True", site.Post("/sys/Cruise/Price.aspx?a=saveprice", "LineID", line, "date", "2031-3-31", "RoomIDs", r1, "Price_" + r1, "150", "RemainNum_" + r1, "1").Body);
            Assert.Equal("5", count());
            // r2 has no price fields, so the whole save is refused and the count stays 5.
            Assert.Equal("price/remainNum/isSpecials参数为空", site.Post("/sys/Cruise/Price.aspx?a=saveprice", "LineID", line, "date", "2031-3-30", "RoomIDs", r1 + "," + r2, "Price_" + r1, "9", "RemainNum_" + r1, "1").Body);
            Assert.Equal("LineID/date/RoomIDs参数为空", site.Post("/sys/Cruise/Price.aspx?a=saveprice", "LineID", line, "date", "", "RoomIDs", r1).Body);
            Assert.Equal("5", count());
            // Deletes every room's rows for the two dates, four rows, leaving only the 31st's
            // single row.
            Assert.Equal("True", site.Post("/sys/Cruise/Price.aspx?a=delprice", "LineID", line, "date", "2031-3-30,2031-4-1").Body);
            Assert.Equal("1", count());
            // month must be year-month; a full date is rejected.
            Assert.StartsWith("month格式错误", site.Get("/sys/Cruise/Price.aspx?a=listdateprice&lineID=" + line + "&month=2031-03-01").Body);
            // Two successful saves and one delete; the refused saves add no log rows.
            Assert.Equal("3", Logged("C_Line.LineID" + line));
        }

        /// <summary>
        /// Pipes the SQL into the sqlite3 command-line tool opened on db, which needs sqlite3 on
        /// PATH.
        /// </summary>
        static void SiteDbAt(string db, string sql)
        {
            var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sqlite3", db) { RedirectStandardInput = true, UseShellExecute = false });
            p.StandardInput.Write(sql);
            // Closing stdin ends the sqlite3 session; WaitForExit makes sure the table exists
            // before the test goes on.
            p.StandardInput.Close();
            p.WaitForExit();
        }

        /// <summary>让 RequestParameter.Form 读到这些表单值</summary>
        static void Form(params string[] nv)
        {
            // Builds a fresh request so values from an earlier call do not carry over.
            var req = new HttpRequest("", "http://localhost/", "");
            NameValueCollection form = req.Form;
            // A request's Form collection is read-only; reflection clears the non-public
            // IsReadOnly flag so values can be set.
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, false);
            // Reads name/value pairs; a trailing unpaired name is ignored.
            for (int i = 0; i + 1 < nv.Length; i += 2) form[nv[i]] = nv[i + 1];
            // Code that reads HttpContext.Current now sees this request and its form.
            HttpContext.Current = new HttpContext(req, new HttpResponse(TextWriter.Null));
        }
    }
}
