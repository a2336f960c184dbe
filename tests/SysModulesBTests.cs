/*
 * Integration tests for the back-office modules: guest-book messages, hotels, maps, pictures, SEO,
 * shops, tags, visas, weather, yachts and flights. Most tests sign in through the admin pages and
 * then drive each page with form posts and GETs. They check the plain-text replies ("True", a new
 * id or an error message) and the rendered HTML, and read the SQLite tables directly through Q to
 * confirm what was stored. Each test builds its own data from L() so that runs do not collide.
 * Most tests end by deleting that data and counting the audit rows in U_Logs under the key
 * "Table.Column" plus the record id. The shop and tag tests must poll the public front end with
 * WaitFor, because their saves make the site reload.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace ObneBex.Tests
{
    /// <summary>
    /// B8, B9, B11-B15, B17-B20 后台：留言、酒店、地图、图片、SEO、分站、Tag、签证、天气、游船、航班
    /// </summary>
    public class SysModulesBTests
    {
        /// <summary>
        /// Returns a client that holds an admin session and a ShopID=1 cookie for the site root.
        /// The admin pages then act on shop 1, which is why later queries expect ShopID 1 on stored
        /// SEO and contact rows.
        /// </summary>
        static Site Login()
        {
            // SysLogin has to run before the cookie is added, so that the login and the shop
            // cookie end up in the same cookie container.
            var site = new Site();
            site.SysLogin();
            site.Cookies.Add(new Uri(Site.Root), new Cookie("ShopID", "1"));
            return site;
        }

        /// <summary>只含小写字母的唯一串（拼音、目录名）</summary>
        static string L() { return new string(Guid.NewGuid().ToString("n").Substring(0, 10).Select(c => (char)('a' + Convert.ToInt32(c.ToString(), 16))).ToArray()); }

        /// <summary>
        /// Every value comes back as text. Tests split multi-row results on '\n' and trim each
        /// piece, and read the new key from "select last_insert_rowid()" added after an insert.
        /// </summary>
        static string Q(string sql) { return SiteDb.Sql(sql); }

        /// <summary>
        /// Counts the audit rows written under one key such as "H_Hotel.HotelID" plus an id. The
        /// expected count is the number of logged actions on that record, so the exact casing of
        /// the key matters.
        /// </summary>
        static int Logs(string xKey) { return int.Parse(Q("select count(*) from U_Logs where classid='" + xKey + "';")); }

        /// <summary>
        /// Percent-encodes values that contain Chinese text, paths or slashes before they go into a
        /// query string.
        /// </summary>
        static string E(string s) { return Uri.EscapeDataString(s); }

        /// <summary>分站或Tag保存会改写 Web.config，网站重启；等到前台显示出新的缓存</summary>
        static void WaitFor(Func<bool> ready)
        {
            // A reload can take several minutes. Polling stops at the first true result or after
            // six minutes, whichever comes first.
            var until = DateTime.Now.AddMinutes(6);
            while (DateTime.Now < until)
            {
                // Requests made while the site restarts can throw or return an error page. Those
                // errors count as "not ready yet" and do not fail the test.
                try { if (ready()) return; } catch (Exception) { }
                Thread.Sleep(1000);
            }
            // Reached only if ready() never returned true within the time limit.
            Assert.Fail("网站重启后未见到新的数据");
        }

        [Fact]
        public void GuestBookReplyIsSavedListedAndDeleted()
        {
            var site = Login();
            string name = "gb" + L();
            // The message is inserted straight into the table with StateID 3 and ShopID 1, so the
            // list and detail pages are tested without a front-end submission.
            string id = Q("insert into G_GuestBook(Name,Moble,Content,StateID,ShopID,TagID) values('" + name + "','13900000000','问" + name + "',3,1,0); select last_insert_rowid();");
            // The default list leaves out state-3 messages, and the same list filtered with
            // stateID=3 shows it. Together these two checks prove that the state filter works.
            Assert.DoesNotContain(name, site.Get("/sys/GuestBook/List.aspx?keyWord=" + name).Body);
            Assert.Contains(name, site.Get("/sys/GuestBook/List.aspx?stateID=3&keyWord=" + name).Body);
            Assert.Contains(">问" + name + "</textarea>", site.Get("/sys/GuestBook/Show.aspx?a=show&gbID=" + id).Body);
            // Saving with StateID 2 and a reply makes the message show in the default list
            // together with the reply text.
            Assert.Equal("True", site.Post("/sys/GuestBook/Show.aspx?a=save", "gbID", id, "Content", "问" + name, "ReContent", "答" + name, "ReBookDate", "2026-01-02 03:04:05", "StateID", "2", "TagID", "0", "url", "").Body);
            Assert.Contains("答" + name, site.Get("/sys/GuestBook/List.aspx?keyWord=" + name).Body);
            // A save without gbID is refused with a plain-text message before anything is written.
            Assert.Equal("gbID参数不能为", site.Post("/sys/GuestBook/Show.aspx?a=save", "Content", "x").Body);
            Assert.Equal("True", site.Get("/sys/GuestBook/Show.aspx?a=del&gbID=" + id).Body);
            Assert.Equal("0", Q("select count(*) from G_GuestBook where GBID=" + id + ";"));
            // Two audit rows are expected for this message, written by the save and delete actions
            // above; the insert made through SQL does not log.
            Assert.Equal(2, Logs("G_GuestBook.GBID" + id));
            // The SMS form is filled with the mobile number taken from the query string.
            Assert.Contains("value=\"13900000000\"", site.Get("/sys/GuestBook/Show.aspx?a=sms&mb=13900000000").Body);
        }

        [Fact]
        public void HotelWithRoomsAndPictureIsSavedShownOnTheFrontAndDeleted()
        {
            var site = Login();
            string name = "酒店" + L();
            // A save with hotelID 0 creates a hotel and replies with the new id as bare digits.
            // The regex check that follows depends on this.
            string id = site.Post("/sys/Hotel/Show.aspx?a=save", "hotelID", "0", "HotelName", name, "StarID", "3", "PayTypeID", "1", "stateID", "1", "OrderID", "", "Address", "海边").Body;
            Assert.Matches(@"^\d+$", id);
            Assert.Contains(name, site.Get("/sys/Hotel/List.aspx?keyWord=" + E(name)).Body);
            // Two rooms are added at 300 and 200 so that the hotel's own Price can be checked
            // against the cheaper one.
            foreach (var price in new[] { "300", "200" })
                Assert.Equal("True", site.Post("/sys/Hotel/Room.aspx?a=saveroom", "RoomID", "0", "HotelID", id, "RoomName", "房" + price, "OrderID", "0", "Price", price).Body);
            Assert.Contains(">房200</td>", site.Get("/sys/Hotel/Room.aspx?a=listroom&hotelID=" + id).Body);
            // After the rooms are saved the hotel row holds the lowest room price: 300 and 200
            // give 200.
            Assert.Equal("200", Q("select Price from H_Hotel where HotelID=" + id + ";"));
            // Saving an existing hotel replies with the same id, not "True". The new star value 4
            // is what the front page later shows as the four-star label next to the price 200.
            Assert.Equal(id, site.Post("/sys/Hotel/Show.aspx?a=save", "hotelID", id, "HotelName", name + "改", "StarID", "4", "PayTypeID", "1", "stateID", "1", "OrderID", "0").Body);
            Assert.Contains("value=\"" + name + "改\"", site.Get("/sys/Hotel/Show.aspx?a=show&HotelID=" + id).Body);
            Assert.Equal("True", site.Post("/sys/Hotel/Show.aspx?a=updateorderid", "HotelID", id, "OrderID", "7").Body);
            Assert.Equal("True", site.Post("/sys/Hotel/Pic.aspx?a=savepic", "PicID", "0", "HotelID", id, "PicName", "图" + name, "Url", "/upfiles/h.jpg", "OrderID", "0").Body);
            Assert.Contains("图" + name, site.Get("/sys/Hotel/Pic.aspx?a=listpic&hotelID=" + id).Body);
            // The public detail page at /hotel/{id} shows the edited name and the star label with
            // the lowest price.
            var front = site.Get("/hotel/" + id);
            Assert.Contains("<h1>" + name + "改", front.Body);
            Assert.Contains("四星级 200", front.Body);
            Assert.Equal("True", site.Get("/sys/Hotel/Pic.aspx?a=delpic&PicID=" + Q("select PicID from H_Pic where HotelID=" + id + ";")).Body);
            // One RoomID comes back per line, and Trim removes any carriage return left after the
            // split.
            foreach (var room in Q("select RoomID from H_Room where HotelID=" + id + ";").Split('\n'))
                Assert.Equal("True", site.Get("/sys/Hotel/Room.aspx?a=delroom&RoomID=" + room.Trim()).Body);
            Assert.Equal("True", site.Get("/sys/Hotel/Show.aspx?a=del&HotelID=" + id).Body);
            Assert.Equal("0", Q("select count(*) from H_Hotel where HotelID=" + id + ";"));
            // Four audit rows are expected under this hotel's key after the create, edit, order
            // change and delete.
            Assert.Equal(4, Logs("H_Hotel.HotelID" + id));
            // Once the hotel is deleted the public page answers 404.
            Assert.Equal(404, site.Get("/hotel/" + id).Status);
        }

        [Fact]
        public void MapOfATagIsAddedUpdatedAndDeleted()
        {
            var site = Login();
            string py = L();
            // A throwaway tag is inserted under parent 718 with TFID 1 and removed in the finally
            // block, so a failed assertion does not leave it behind.
            string tag = Q("insert into D_Tag(PinYin,TagName,TopTagID,TFID) values('" + py + "','地图" + py + "',718,1); select last_insert_rowid();");
            try
            {
                Assert.Equal("True", site.Post("/sys/Map/Show.aspx?a=add", "TagID", tag, "Longitude", "121.5", "WeiDegree", "31.2", "Zoom", "9").Body);
                // A second add for the same tag is refused as a duplicate entry, even though the
                // coordinates differ.
                Assert.Equal("重复录入", site.Post("/sys/Map/Show.aspx?a=add", "TagID", tag, "Longitude", "1", "WeiDegree", "1", "Zoom", "1").Body);
                Assert.Contains("地图" + py, site.Get("/sys/Map/List.aspx?keyWord=" + py).Body);
                // The show form posts to "update" while the tag has a map and to "add" once it has
                // none. The check after the delete depends on this.
                var show = site.Get("/sys/Map/Show.aspx?a=show&tagID=" + tag).Body;
                Assert.Contains("action=\"Show.aspx?a=update\"", show);
                Assert.Contains("value=\"121.5\"", show);
                Assert.Equal("True", site.Post("/sys/Map/Show.aspx?a=update", "TagID", tag, "Longitude", "121.5", "WeiDegree", "31.2", "Zoom", "12").Body);
                Assert.Equal("12", Q("select Zoom from D_Tag_Map where TagID=" + tag + ";"));
                Assert.Equal("True", site.Get("/sys/Map/Show.aspx?a=del&tagID=" + tag).Body);
                Assert.Contains("action=\"Show.aspx?a=add\"", site.Get("/sys/Map/Show.aspx?a=show&tagID=" + tag).Body);
                // Three audit rows: one each for the add, update and delete that succeeded.
                Assert.Equal(3, Logs("D_Tag_Map.TagID" + tag));
            }
            finally { Q("delete from D_Tag where TagID=" + tag + ";"); }
        }

        [Fact]
        public void PictureGroupIsSavedEditedAndDeleted()
        {
            var site = Login();
            string name = "组" + L();
            // One post saves the group and both pictures. PicID, PName, Url and Pdescription
            // repeat once per picture, and the values are matched by position.
            Assert.Equal("True", site.Post("/sys/Pic/Show.aspx?a=save", "gpID", "0", "GPName", name, "StateID", "1", "TagID", "434", "title", "t",
                "PicID", "0", "PName", "甲" + name, "Url", "/upfiles/a.jpg", "Pdescription", "a",
                "PicID", "0", "PName", "乙" + name, "Url", "/upfiles/b.jpg", "Pdescription", "b").Body);
            string gp = Q("select GPID from P_GPic where GPName='" + name + "';");
            Assert.Contains(name, site.Get("/sys/Pic/List.aspx?keyWord=" + E(name)).Body);
            var show = site.Get("/sys/Pic/Show.aspx?a=show&gpID=" + gp).Body;
            Assert.Contains("value=\"乙" + name + "\"", show);
            // PicIDs come back in OrderID order, so pics[1] is the second picture posted.
            string[] pics = Q("select PicID from P_Pic where GPID=" + gp + " order by OrderID;").Split('\n');
            // 去掉甲，改乙
            Assert.Equal("True", site.Post("/sys/Pic/Show.aspx?a=save", "gpID", gp, "GPName", name, "StateID", "2", "TagID", "434",
                "PicID", pics[1].Trim(), "PName", "丙" + name, "Url", "/upfiles/b.jpg", "Pdescription", "b").Body);
            Assert.Equal(pics[1].Trim() + "|丙" + name, Q("select PicID||'|'||PName from P_Pic where GPID=" + gp + ";"));
            Assert.Contains("value=\"丙" + name + "\"", site.Get("/sys/Pic/Show.aspx?a=editpic&picID=" + pics[1].Trim()).Body);
            // The single-picture save replies with the PicID it saved, not "True".
            Assert.Equal(pics[1].Trim(), site.Post("/sys/Pic/Show.aspx?a=savepic", "picID", pics[1].Trim(), "GPID", gp, "OrderID", "3", "PName", "丁" + name, "Pdescription", "d", "Url", "/upfiles/b.jpg", "PicWidth", "0", "PicHeight", "0").Body);
            Assert.Equal("丁" + name, Q("select PName from P_Pic where PicID=" + pics[1].Trim() + ";"));
            // 新图片的 PicID 为空
            Assert.Equal("True", site.Post("/sys/Pic/Show.aspx?a=save", "gpID", gp, "GPName", name, "StateID", "2", "TagID", "434",
                "PicID", "", "PName", "戊" + name, "Url", "/upfiles/c.jpg", "Pdescription", "c").Body);
            Assert.Equal("戊" + name, Q("select PName from P_Pic where GPID=" + gp + ";"));
            // Deleting the group removes its pictures as well.
            Assert.Equal("True", site.Get("/sys/Pic/Show.aspx?a=del&gpID=" + gp).Body);
            Assert.Equal("0", Q("select count(*) from P_Pic where GPID=" + gp + ";"));
            // Four audit rows are expected under this group's key: the three group saves and the
            // delete.
            Assert.Equal(4, Logs("P_GPic.GPID" + gp));
        }

        [Fact]
        public void UploadedPictureGetsAThumbnailAndIsSelectedForALine()
        {
            var site = Login();
            // The line id is random, seven digits long and begins with 9. The test never creates a
            // line for it and only cleans up its L_LToP rows at the end.
            string name = "up" + L(), line = "9" + new Random().Next(100000, 999999);
            var form = new MultipartFormDataContent();
            // The multipart field is named "file" and carries the embedded image bytes under a
            // unique .gif name, so the stored picture can be found by PName.
            form.Add(new ByteArrayContent(Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7")), "file", name + ".gif");
            // Send is used because the upload needs multipart content, which the Post helper's
            // field pairs cannot carry.
            string body = site.Send(new HttpRequestMessage(HttpMethod.Post, Site.Root + "/sys/Pic/Upload.aspx?a=up") { Content = form }).Content.ReadAsStringAsync().Result;
            // The reply is the stored URL, a space, then the original file name. The URL is the
            // first token.
            Assert.EndsWith(" " + name + ".gif", body);
            string url = body.Split(' ')[0], pic = Q("select PicID from P_Pic where Url='" + url + "' and PName='" + name + "';");
            // The URL starts with '/', so it is appended to WebRoot as a plain string.
            Assert.True(File.Exists(TestDb.WebRoot + url));
            string thumb = site.Get("/sys/Pic/Show.aspx?a=minpic&gpID=0&picurl=" + E(url)).Body;
            // The thumbnail path comes back without the leading slash, with "_s" before the
            // extension: "/upfiles/x.gif" gives "upfiles/x_s.gif". Because of the missing slash,
            // Path.Combine below keeps WebRoot in front of it.
            Assert.Equal(url.Substring(1).Replace(".gif", "_s.gif"), thumb);
            Assert.True(File.Exists(Path.Combine(TestDb.WebRoot, thumb)));
            File.Delete(Path.Combine(TestDb.WebRoot, thumb));
            Assert.Contains("picID=" + pic + "\"", site.Get("/sys/Pic/SelectPic.aspx?a=selectpicshow&lineID=" + line + "&keyWord=" + name).Body);
            Assert.Equal("True", site.Get("/sys/Pic/SelectPic.aspx?a=savepic&lineID=" + line + "&picID=" + pic).Body);
            // Adding the same picture to the line a second time is refused with a message.
            Assert.Equal("图片在该线路中已经存在！", site.Get("/sys/Pic/SelectPic.aspx?a=savepic&lineID=" + line + "&picID=" + pic).Body);
            Assert.Equal("True", site.Get("/sys/Pic/SelectPic.aspx?a=saveorder&lineID=" + line + "&picID=" + pic + "&orderID=3").Body);
            Assert.Contains("name=\"orderID\" value=\"3\"", site.Get("/sys/Pic/SelectPic.aspx?a=listpic&lineID=" + line).Body);
            // Deleting with picUrl removes the uploaded file from disk as well.
            Assert.Equal("True", site.Get("/sys/Pic/SelectPic.aspx?a=del&picID=" + pic + "&picUrl=" + E(url)).Body);
            Assert.False(File.Exists(TestDb.WebRoot + url));
            // The link rows between the line and its pictures are removed here directly.
            Q("delete from L_LToP where LineID=" + line + ";");
        }

        [Fact]
        public void SeoOfTheShopIsSavedListedAndDeleted()
        {
            var site = Login();
            string h1 = "seo" + L();
            // A new SEO record replies with its id. subTagID "434,2" stores 434 as the record's
            // own TagID and both ids in S_SEOTag, as the next query checks.
            string id = site.Post("/sys/SEO/Show.aspx?a=save", "SEOID", "0", "TypeID", "2", "subTagID", "434,2", "H1", h1, "Title", "t", "KeyWord", "k", "Description", "d").Body;
            Assert.Matches(@"^\d+$", id);
            // Expected "ShopID|TagID|linked tags". ShopID 1 comes from the cookie set in Login,
            // not from the form.
            Assert.Equal("1|434|434,2", Q("select ShopID||'|'||TagID||'|'||(select group_concat(TagID) from S_SEOTag where SEOID=" + id + ") from S_SEO where SEOID=" + id + ";"));
            Assert.Contains(h1, site.Get("/sys/SEO/List.aspx?keyWord=" + h1).Body);
            Assert.Contains("name=\"subTagID\" value=\"434,2\"", site.Get("/sys/SEO/Show.aspx?a=show&SEOID=" + id).Body);
            // Resaving with an empty subTagID clears the main TagID to 0 and removes every
            // S_SEOTag row.
            Assert.Equal(id, site.Post("/sys/SEO/Show.aspx?a=save", "SEOID", id, "TypeID", "2", "subTagID", "", "H1", h1 + "x", "Title", "t", "KeyWord", "k", "Description", "d").Body);
            Assert.Equal("0|0", Q("select TagID||'|'||(select count(*) from S_SEOTag where SEOID=" + id + ") from S_SEO where SEOID=" + id + ";"));
            Assert.Equal("True", site.Get("/sys/SEO/Show.aspx?a=del&SEOID=" + id).Body);
            Assert.DoesNotContain(h1, site.Get("/sys/SEO/List.aspx?keyWord=" + h1).Body);
            // Three audit rows: the create, the update and the delete.
            Assert.Equal(3, Logs("S_SEO.SEOID" + id));
        }

        [Fact]
        public void NewShopIsListedAndTheFrontAnswersItsDomainAfterTheReload()
        {
            var site = Login();
            string name = "分站" + L(), domain = L() + ".localhost";
            Func<(int Status, string Body)> front = () =>
            {
                var req = new HttpRequestMessage(HttpMethod.Get, Site.Root.Replace("localhost", "127.0.0.1") + "/");
                req.Headers.Host = domain;
                var resp = site.Send(req);
                return ((int)resp.StatusCode, resp.Content.ReadAsStringAsync().Result);
            };
            // Before the save, the front end answers an unknown domain with its "domain does not
            // exist" message followed by that domain.
            Assert.Contains("您访问的域名不存在！" + domain, front().Body);
            // The fields go in name/value pairs. The shop is created with ShopID 0, a unique
            // domain and a mobile domain made from it.
            var fields = new[] { "ShopID", "0", "ShopName", name, "ShopDomain", domain, "ViewID", "1", "MobileDomain", "m." + domain, "MobileViewID", "2", "GroupID", "1", "TitleName", name,
                "UrlTypeID", "1", "TopShopID", "0", "HotelPageSize", "10", "ArticlePageSize", "10", "LinePageSize", "10", "FullName", "全称" + name, "LineSiteMap", "False" };
            string id;
            try
            {
                // The reply comes back before the reload, so the id is then read by domain and the
                // front end is polled until it shows the shop's name in its h1.
                Assert.Equal("True", site.Post("/sys/Shop/Index.aspx?a=save", fields).Body);
                id = Q("select ShopID from S_Shop where ShopDomain='" + domain + "';");
                WaitFor(() => front().Body.Contains("<h1>" + name + "</h1>"));
                Assert.Contains(domain, site.Get("/sys/Shop/Index.aspx").Body);
                Assert.Contains("value=\"全称" + name + "\"", site.Get("/sys/Shop/Index.aspx?a=show&shopID=" + id).Body);
                // One audit row is expected, for the create.
                Assert.Equal(1, Logs("S_Shop.ShopID" + id));
            }
            finally { Q("delete from S_Shop where ShopDomain='" + domain + "';"); }
        }

        [Fact]
        public void TemplatesContactsAndFilesOfTheShopAreEdited()
        {
            var site = Login();
            string u = L();
            // The template directory is set to the unique string so that the new row can be found
            // by ViewDir.
            Assert.Equal("True", site.Post("/sys/Shop/ViewShow.aspx?a=save", "ViewID", "0", "ViewName", "模板" + u, "ViewDir", u, "ViewTypeID", "1", "AdViewID", "", "Remark", "r").Body);
            string view = Q("select ViewID from S_View where ViewDir='" + u + "';");
            Assert.Contains("模板" + u, site.Get("/sys/Shop/ViewList.aspx").Body);
            Assert.Contains("value=\"" + u + "\"", site.Get("/sys/Shop/ViewShow.aspx?a=show&ViewID=" + view).Body);
            Assert.Equal("True", site.Post("/sys/Shop/ViewShow.aspx?a=save", "ViewID", view, "ViewName", "模板" + u, "ViewDir", u + "x", "ViewTypeID", "1", "AdViewID", "", "Remark", "r").Body);
            // A save without ViewDir is refused with a message that names both required fields.
            Assert.Equal("ViewName/ViewDir参数不能为", site.Post("/sys/Shop/ViewShow.aspx?a=save", "ViewID", view, "ViewName", "x").Body);
            Assert.Equal("True", site.Get("/sys/Shop/ViewShow.aspx?a=del&ViewID=" + view).Body);
            Assert.Equal("0", Q("select count(*) from S_View where ViewID=" + view + ";"));
            // Three audit rows for the template: create, edit and delete.
            Assert.Equal(3, Logs("S_View.ViewID" + view));

            // The contact is saved with ContactID 0 and looked up by name under shop 1, which is
            // the shop set by the login cookie.
            Assert.Equal("True", site.Post("/sys/Shop/ContactShow.aspx?a=save", "ContactID", "0", "CTypeID", "1", "Name", "客服" + u, "Phone", "400", "QQ", "1", "OrderID", "0").Body);
            string contact = Q("select ContactID from S_Contact where Name='客服" + u + "' and ShopID=1;");
            Assert.Contains("客服" + u, site.Get("/sys/Shop/ContactList.aspx").Body);
            Assert.Equal("True", site.Post("/sys/Shop/ContactShow.aspx?a=save", "ContactID", contact, "CTypeID", "2", "Name", "客服" + u, "Phone", "401", "QQ", "1", "OrderID", "0").Body);
            Assert.Contains("value=\"401\"", site.Get("/sys/Shop/ContactShow.aspx?a=show&ContactID=" + contact).Body);
            Assert.Equal("True", site.Get("/sys/Shop/ContactShow.aspx?a=del&ContactID=" + contact).Body);
            Assert.DoesNotContain("客服" + u, site.Get("/sys/Shop/ContactList.aspx").Body);
            // Three audit rows for the contact: create, edit and delete.
            Assert.Equal(3, Logs("S_Contact.ContactID" + contact));

            // The file lies inside Views/Front, the only directory the file editor is expected to
            // accept here.
            string file = Path.Combine(TestDb.WebRoot, "Views", "Front", u + ".txt");
            try
            {
                Assert.Equal("True", site.Post("/sys/Shop/FileShow.aspx?a=save", "filePath", file, "Content", "<p>" + u + "</p>").Body);
                Assert.Contains(u + ".txt", site.Get("/sys/Shop/FileList.aspx").Body);
                // The editor HTML-encodes the file content inside its textarea, so the check looks
                // for the encoded paragraph tags.
                Assert.Contains("&lt;p&gt;" + u + "&lt;/p&gt;</textarea>", site.Get("/sys/Shop/FileShow.aspx?filePath=" + E(file)).Body);
                // 模板目录以外的文件既不能改也不能看
                string outside = Path.Combine(TestDb.WebRoot, "Views", "Front" + u + ".txt");
                Assert.Equal("False", site.Post("/sys/Shop/FileShow.aspx?a=save", "filePath", outside, "Content", "x").Body);
                Assert.False(File.Exists(outside));
                Assert.Equal("False", site.Get("/sys/Shop/FileShow.aspx?filePath=" + E(Path.Combine(TestDb.WebRoot, "Web.config"))).Body);
            }
            finally { File.Delete(file); }
            // The backup page only has to render with its heading.
            Assert.Contains("<h1>备份</h1>", site.Get("/sys/Shop/Backup.aspx").Body);
        }

        [Fact]
        public void TagIsSavedOrderedWeightedShownOnTheFrontAndDeleted()
        {
            var site = Login();
            string py = L(), name = "标签" + py;
            // Reads the h1 of the public listing page for the tag's PinYin. After the reload it
            // reads the tag name followed by a fixed suffix.
            Func<string> h1 = () => Regex.Match(site.Get("/xianlu/" + py + "/1").Body, "<h1>(.*?)</h1>").Groups[1].Value;
            // Saving a tag rewrites Web.config and restarts the site, as the WaitFor summary
            // notes, so the front-end check waits for the new tag to appear.
            Assert.Equal("True", site.Post("/sys/Tag/Show.aspx?a=save", "TagID", "0", "TagName", name, "PinYin", py, "EName", "", "ABCIndex", "bq", "TopTagID", "434", "OrderID", "0", "Depth", "1", "TFID", "1", "subTagID", "").Body);
            string id = Q("select TagID from D_Tag where PinYin='" + py + "';");
            WaitFor(() => h1() == name + "旅游");
            Assert.Contains(">" + name + "</td>", site.Get("/sys/Tag/List.aspx?TopTagID=434").Body);
            Assert.Contains("value=\"" + py + "\"", site.Get("/sys/Tag/Show.aspx?a=show&TagID=" + id).Body);
            Assert.Contains(">" + name + "</td>", site.Get("/sys/Tag/Select.aspx?a=listselect&keyword=" + py).Body);
            // Order and depth are updated by separate actions, and the query below shows both
            // stored together as "9|4".
            Assert.Equal("True", site.Post("/sys/Tag/Show.aspx?a=updateorderid", "TagID", id, "OrderID", "9").Body);
            Assert.Equal("True", site.Post("/sys/Tag/Show.aspx?a=updatedepth", "TagID", id, "Depth", "4").Body);
            Assert.Equal("9|4", Q("select OrderID||'|'||Depth from D_Tag where TagID=" + id + ";"));
            Assert.Contains("name=\"Depth\" value=\"4\"", site.Get("/sys/Tag/List.aspx?TopTagID=434").Body);
            Assert.Equal("True", site.Get("/sys/Tag/Show.aspx?a=del&TagID=" + id).Body);
            // Deleting also reloads the site, so the test polls until the tag's public page
            // answers 404.
            WaitFor(() => site.Get("/xianlu/" + py + "/1").Status == 404);
            // Four audit rows: the save, the two single-field updates and the delete.
            Assert.Equal(4, Logs("D_Tag.TagID" + id));
        }

        [Fact]
        public void TagListsSortChildrenByOrderThenIndexAndByDepthOnRequest()
        {
            // This test calls the DAL and BLL directly instead of going through HTTP, so the
            // database has to be prepared first.
            TestDb.Ensure();
            var dal = new ObneBex.SYS.DAL.Tag.TagDAL();
            string u = L();
            // Each call inserts a tag named by a prefix plus the shared unique string and returns
            // the new TagID. Arguments are prefix, parent, OrderID, Depth and ABCIndex.
            Func<string, string, string, string, string, string> add = (py, top, order, depth, abc) =>
                dal.Insert(new NameValueCollection { { "PinYin", py + u }, { "TagName", py + u }, { "EName", "" }, { "TopTagID", top }, { "OrderID", order }, { "Depth", depth }, { "TFID", "1" }, { "ABCIndex", abc } });
            string top = add("t", "0", "0", "0", "t");
            // Children of top are a (order 0, depth 1, index b), b (order 5, depth 2, index z) and
            // c (order 0, depth 3, index a). The grandchild g sits under a with order 0, depth 9
            // and index a.
            string a = add("a", top, "0", "1", "b"), b = add("b", top, "5", "2", "z"), c = add("c", top, "0", "3", "a"), g = add("g", a, "0", "9", "a");
            var bll = new ObneBex.SYS.BLL.ServiceBLL().TagBLL;
            // Joins the TagIDs of the second result table, in the order they come back, into a
            // comma-separated string for comparison.
            Func<string, string, string, string> ids = (topTagID, keyWord, order) =>
                string.Join(",", bll.ListPage(topTagID, "10", "1", "", keyWord, order).Tables[1].Rows.Cast<DataRow>().Select(r => r["TagID"].ToString()));
            // With no sort field, only the direct children are listed, by OrderID descending and
            // then ABCIndex ascending: b (5) first, then c (index a) before a (index b).
            Assert.Equal(string.Join(",", b, c, a), ids(top, "", ""));
            // 指定排序字段时连孙级一起列出，按该字段倒序优先
            Assert.Equal(string.Join(",", g, c, b, a), ids(top, "", "t.[Depth]"));
            // A sort string that is not a plain column is not used as given. The rows come back as
            // b (order 5), then c and g (order 0, index a), then a (index b). All four tags still
            // exist afterwards, because the last check finds them.
            Assert.Equal(string.Join(",", b, c, g, a), ids(top, "", "Depth desc;delete from D_Tag"));
            // 不指定上级时按权重倒序
            Assert.Equal(string.Join(",", g, c, b, a, top), ids("", u, ""));
        }

        [Fact]
        public void TagOrderAndDepthUpdatesNeedBothValuesAndExactlyOneTag()
        {
            TestDb.Ensure();
            var bll = new ObneBex.SYS.BLL.ServiceBLL().TagBLL;
            // Each update needs both the TagID and the value. When one is missing, the BLL returns
            // a message naming the required pair and writes nothing.
            Assert.Equal("TagID/OrderID 为空", bll.UpdateOrderID(new NameValueCollection { { "TagID", "2" } }));
            Assert.Equal("TagID/Depth 为空", bll.UpdateDepth(new NameValueCollection { { "Depth", "3" } }));
            // An id that matches no tag is not an error. The reply reports zero affected rows.
            Assert.Equal("影响行数：0", bll.UpdateOrderID(new NameValueCollection { { "TagID", "987654" }, { "OrderID", "1" } }));
            Assert.Equal("影响行数：0", bll.UpdateDepth(new NameValueCollection { { "TagID", "987654" }, { "Depth", "1" } }));
        }

        [Fact]
        public void TagSaveRejectsAMissingParentAndARepeatedPinYin()
        {
            TestDb.Ensure();
            var bll = new ObneBex.SYS.BLL.ServiceBLL().TagBLL;
            string id = "0", py = L();
            // Saves a new tag (TagID 0) with the given PinYin, parent and TFID. id is passed by
            // ref so that Save can write the new id back into it.
            Func<string, string, string, string> save = (pinYin, top, tfID) => bll.Save(ref id, new NameValueCollection { { "TagID", "0" }, { "PinYin", pinYin }, { "TagName", pinYin },
                { "TopTagID", top }, { "OrderID", "0" }, { "Depth", "0" }, { "TFID", tfID }, { "ABCIndex", "x" } });
            var dal = new ObneBex.SYS.DAL.Tag.TagDAL();
            // Two tags are inserted first: "a" plus the unique string under parent 432 with TFID
            // 1, and "z" plus the unique string under parent 38 with TFID 12.
            foreach (var t in new[] { new[] { "a", "432", "1" }, new[] { "z", "38", "12" } })
                dal.Insert(new NameValueCollection { { "PinYin", t[0] + py }, { "TagName", t[0] + py }, { "TopTagID", t[1] }, { "OrderID", "0" }, { "Depth", "0" }, { "TFID", t[2] }, { "ABCIndex", "x" } });
            // A save that has only TagID and PinYin is rejected with one message listing every
            // required field.
            Assert.Equal("TagID/PinYin/TagName/TopTagID/OrderID/Depth/ABCIndex参数不能为空", bll.Save(ref id, new NameValueCollection { { "TagID", "0" }, { "PinYin", py } }));
            // A parent id with no tag behind it is rejected, and the message ends with that id.
            Assert.Equal("父tag不存在 ID=987654", save("b" + py, "987654", "1"));
            // For an ordinary tag the PinYin must be unique across all parents. Reusing it under
            // parent 2 is rejected even though the existing tag sits under 432.
            Assert.Equal("全拼重覆,请在拼音后加数字,以消除重覆", save("a" + py, "2", "1"));
            // 专题(TFID=12)的拼音只在同一上级下不能重复
            Assert.Equal("全拼在同级重覆,请在拼音后加数字,以消除重覆", save("z" + py, "38", "12"));
        }

        [Fact]
        public void VisaWithIdentitiesIsSavedCopiedShownOnTheFrontAndDeleted()
        {
            var site = Login();
            string u = L();
            // The visa type and area are inserted straight into their tables and deleted at the
            // end. The admin pages only read them in this test.
            string type = Q("insert into V_Type(TypeName,PinYin) values('类" + u + "','" + u + "'); select last_insert_rowid();");
            string area = Q("insert into V_Area(AreaName,PinYin) values('洲" + u + "','z" + u + "'); select last_insert_rowid();");
            Assert.Equal("True", site.Post("/sys/Visa/CountryShow.aspx?a=save", "CountryID", "0", "AreaID", area, "CountryName", "国" + u, "PinYin", "g" + u, "EName", "", "Depth", "0", "OrderID", "0", "subTagID", "434").Body);
            string country = Q("select CountryID from V_Country where PinYin='g" + u + "';");
            // A second country with the same name is refused even with a different PinYin, and the
            // message ends with the name.
            Assert.Equal("国家名字已经存在：国" + u, site.Post("/sys/Visa/CountryShow.aspx?a=save", "CountryID", "0", "CountryName", "国" + u, "PinYin", "h" + u).Body);
            Assert.Contains("国" + u, site.Get("/sys/Visa/CountryList.aspx?AreaID=" + area).Body);
            Assert.Contains("name=\"subTagID\" value=\"434\"", site.Get("/sys/Visa/CountryShow.aspx?a=show&CountryID=" + country).Body);
            // One post saves the visa and two identities. IdentityName and the four document
            // fields repeat once per identity in the same order, while the fields ending in _d
            // belong to the visa itself.
            Assert.Equal("True", site.Post("/sys/Visa/Show.aspx?a=save", "VisaID", "0", "VisaName", "签" + u, "CountryID", country, "TypeID", type, "StateID", "1", "AuditionID", "", "Price", "300", "OrderID", "0",
                "BasicDocument_d", "护照" + u, "PropertyDocument_d", "", "OtherDocument_d", "", "Remind", "",
                "IdentityName", "在职", "BasicDocument", "b1", "IdentityDocument", "i1", "PropertyDocument", "p1", "OtherDocument", "o1",
                "IdentityName", "学生", "BasicDocument", "b2", "IdentityDocument", "i2", "PropertyDocument", "p2", "OtherDocument", "o2").Body);
            string visa = Q("select VisaID from V_Visa where VisaName='签" + u + "';");
            Assert.Contains("签" + u, site.Get("/sys/Visa/List.aspx?CountryID=" + country).Body);
            var show = site.Get("/sys/Visa/Show.aspx?a=show&VisaID=" + visa).Body;
            Assert.Contains(">学生</textarea>", show);
            Assert.Contains(">护照" + u + "</textarea>", show);
            Assert.Equal("True", site.Post("/sys/Visa/Show.aspx?a=updateorderid", "VisaID", visa, "OrderID", "5").Body);
            // The public visa page shows the name and the basic documents saved above.
            var front = site.Get("/visa/" + visa).Body;
            Assert.Contains("<h1>签" + u + "</h1>", front);
            Assert.Contains("护照" + u, front);
            // The copy action replies with the new visa's id.
            string copy = site.Post("/sys/Visa/Copy.aspx?a=copysave", "VisaID", visa).Body;
            // The copy keeps the name and StateID 1, and its identities in OrderID order read
            // "在职,学生", the same order as in the original post.
            Assert.Equal("签" + u + "|1|在职,学生", Q("select VisaName||'|'||StateID||'|'||(select group_concat(IdentityName) from (select IdentityName from V_Identity where VisaID=" + copy + " order by OrderID)) from V_Visa where VisaID=" + copy + ";"));
            foreach (var v in new[] { copy, visa })
                Assert.Equal("True", site.Get("/sys/Visa/Show.aspx?a=del&VisaID=" + v).Body);
            // Deleting both visas leaves no identity rows for either of them.
            Assert.Equal("0", Q("select count(*) from V_Identity where VisaID in(" + visa + "," + copy + ");"));
            // Three audit rows for the original visa: the save, the order change and the delete.
            // The copy is logged under its own id.
            Assert.Equal(3, Logs("V_Visa.VisaID" + visa));
            Assert.Equal("True", site.Get("/sys/Visa/CountryShow.aspx?a=del&CountryID=" + country).Body);
            Assert.Equal(3, Logs("V_Country.CountryID" + country));
            // Area, type and the country's tag links are removed directly, because the test
            // created the area and type in SQL and the country delete is not relied on for the
            // links.
            Q("delete from V_Type where TypeID=" + type + "; delete from V_Area where AreaID=" + area + "; delete from V_CountryTag where CountryID=" + country + ";");
        }

        [Fact]
        public void WeatherIsSavedListedAndDeleted()
        {
            var site = Login();
            string name = "天气" + L();
            // TagIDs "434,2" links the weather entry to both tags, and the list filtered by tag
            // 434 finds it.
            Assert.Equal("True", site.Post("/sys/Weather/Show.aspx?a=save", "weatherID", "0", "WeatherName", name, "IP138Url", "http://127.0.0.1:8095/ip138/x.htm", "CentralID", "101", "TagIDs", "434,2").Body);
            string id = Q("select WeatherID from W_Weather where WeatherName='" + name + "';");
            Assert.Contains(name, site.Get("/sys/Weather/List.aspx?keyWord=" + E(name)).Body);
            Assert.Contains(name, site.Get("/sys/Weather/List.aspx?tagID=434").Body);
            Assert.Contains("name=\"TagIDs\" value=\"434,2\"", site.Get("/sys/Weather/Show.aspx?a=show&weatherID=" + id).Body);
            // Resaving with an empty TagIDs removes every link row, and the new CentralID is
            // stored. The next query expects "102|0".
            Assert.Equal("True", site.Post("/sys/Weather/Show.aspx?a=save", "weatherID", id, "WeatherName", name, "IP138Url", "u", "CentralID", "102", "TagIDs", "").Body);
            Assert.Equal("102|0", Q("select CentralID||'|'||(select count(*) from W_WToT where WeatherID=" + id + ") from W_Weather where WeatherID=" + id + ";"));
            Assert.Equal("True", site.Get("/sys/Weather/Show.aspx?a=del&weatherID=" + id).Body);
            Assert.DoesNotContain(name, site.Get("/sys/Weather/List.aspx?keyWord=" + E(name)).Body);
            // Three audit rows: the create, the update and the delete.
            Assert.Equal(3, Logs("W_Weather.WeatherID" + id));
        }

        /// <summary>经后台建一个系列和其下的游船，返回游船ID</summary>
        static string NewYacht(Site site, string u, out string catena)
        {
            // The series is found by its DirName, which is the unique string. The yacht is then
            // saved into that series with upstream sights 434 and Recommend checked.
            Assert.Equal("True", site.Post("/sys/Yacht/Catena.aspx?a=save", "catenaID", "0", "CatenaName", "系列" + u, "DirName", u, "OrderID", "0").Body);
            catena = Q("select CatenaID from Y_Catena where DirName='" + u + "';");
            Assert.Equal("True", site.Post("/sys/Yacht/Show.aspx?a=save", "yachtID", "0", "YachtName", "船" + u, "CatenaID", catena, "StarID", "5", "OrderID", "0", "Recommend", "1",
                "Tonnage", "5000吨", "UpSightsIDs", "434", "DownSightsIDs", "", "SID", "").Body);
            // The yacht is found by name because the save only answers "True".
            return Q("select YachtID from Y_Yacht where YachtName='船" + u + "';");
        }

        [Fact]
        public void CatenaAndYachtWithPictureAreSavedShownOnTheFrontAndDeleted()
        {
            var site = Login();
            string u = L(), catena, yacht = NewYacht(site, u, out catena);
            Assert.Contains("系列" + u, site.Get("/sys/Yacht/Catena.aspx").Body);
            Assert.Contains("value=\"" + u + "\"", site.Get("/sys/Yacht/Catena.aspx?a=show&catenaID=" + catena).Body);
            Assert.Contains("船" + u, site.Get("/sys/Yacht/List.aspx?catenaID=" + catena).Body);
            var show = site.Get("/sys/Yacht/Show.aspx?a=show&yachtID=" + yacht).Body;
            Assert.Contains("name=\"UpSightsIDs\" value=\"434\"", show);
            Assert.Contains("name=\"Recommend\" value=\"1\" checked=\"checked\"", show);
            Assert.Equal("True", site.Post("/sys/Yacht/Pic.aspx?a=save", "PicID", "0", "YachtID", yacht, "PicName", "图" + u, "Url", "/upfiles/y.jpg", "OrderID", "0").Body);
            string pic = Q("select PicID from Y_Pic where YachtID=" + yacht + ";");
            Assert.Contains("图" + u, site.Get("/sys/Yacht/Pic.aspx?a=list&yachtID=" + yacht).Body);
            Assert.Contains("value=\"图" + u + "\"", site.Get("/sys/Yacht/Pic.aspx?a=show&picID=" + pic).Body);
            Assert.Contains("<h1>船" + u + "</h1>", site.Get("/yacht/" + yacht).Body);
            // A series that still has a yacht cannot be deleted, so the deletes below run in
            // order: picture, yacht, then series.
            Assert.Equal("请先删除本系列下的游船", site.Get("/sys/Yacht/Catena.aspx?a=del&catenaID=" + catena).Body);
            Assert.Equal("True", site.Get("/sys/Yacht/Pic.aspx?a=del&picID=" + pic).Body);
            Assert.Equal("True", site.Get("/sys/Yacht/Show.aspx?a=del&yachtID=" + yacht).Body);
            Assert.Equal("True", site.Get("/sys/Yacht/Catena.aspx?a=del&catenaID=" + catena).Body);
            // Deleting the yacht removes its row and its Y_YToT link rows, and the query expects
            // "0|0".
            Assert.Equal("0|0", Q("select (select count(*) from Y_Yacht where YachtID=" + yacht + ")||'|'||(select count(*) from Y_YToT where YachtID=" + yacht + ");"));
            // The key is written as "Y_Yacht.yachtID" with a lowercase y, and two rows are
            // expected: the save and the delete.
            Assert.Equal(2, Logs("Y_Yacht.yachtID" + yacht));
            Assert.Equal(1, Logs("Y_Catena.CatenaID" + catena));
        }

        [Fact]
        public void YachtFacilitiesPortsAndTravelDaysAreSaved()
        {
            var site = Login();
            string u = L(), catena, yacht = NewYacht(site, u, out catena);
            // The facility and port are inserted straight into their tables and deleted in the
            // finally block.
            string facility = Q("insert into Y_Facility(YFName,OrderID) values('设施" + u + "',0); select last_insert_rowid();");
            string port = Q("insert into Y_Port(YPName,OrderID) values('港" + u + "',0); select last_insert_rowid();");
            try
            {
                Assert.Equal("True", site.Post("/sys/Yacht/Show.aspx?a=savefacility", "YachtID", yacht, "YFID", facility).Body);
                Assert.Contains("value=\"" + facility + "\" checked=\"checked\"", site.Get("/sys/Yacht/Show.aspx?a=listfacility&yachtID=" + yacht).Body);
                // The chosen ports are kept apart by isDown. Port lists for isDown 1 show it
                // checked, and lists for isDown 0 show nothing checked.
                Assert.Equal("True", site.Post("/sys/Yacht/Show.aspx?a=saveport", "YachtID", yacht, "isDown", "1", "YPID", port).Body);
                Assert.Contains("value=\"" + port + "\" checked=\"checked\"", site.Get("/sys/Yacht/Show.aspx?a=listport&isDown=1&yachtID=" + yacht).Body);
                Assert.DoesNotContain("checked", site.Get("/sys/Yacht/Show.aspx?a=listport&isDown=0&yachtID=" + yacht).Body);
                // Itinerary days come in Doing/Dinner pairs, one pair per day in posted order, so
                // "游览" becomes day 2.
                Assert.Equal("True", site.Post("/sys/Yacht/Show.aspx?a=savetravel", "YachtID", yacht, "isDown", "0", "Doing", "登船", "Dinner", "晚餐", "Doing", "游览", "Dinner", "早餐").Body);
                // Two Doing values with one Dinner do not pair up, so the save is refused with a
                // message.
                Assert.Equal("行程数据丢失", site.Post("/sys/Yacht/Show.aspx?a=savetravel", "YachtID", yacht, "isDown", "0", "Doing", "a", "Doing", "b", "Dinner", "c").Body);
                var travel = site.Get("/sys/Yacht/Show.aspx?a=listtravel&isDown=0&yachtID=" + yacht).Body;
                Assert.Contains("第2天 <textarea name=\"Doing\">游览</textarea>", travel);
                // A yacht id of 0 asks the user to save the yacht first instead of listing an
                // itinerary.
                Assert.Equal("请先保存游船", site.Get("/sys/Yacht/Show.aspx?a=listtravel&isDown=0&yachtID=0").Body);
                // Four audit rows under the yacht key: the first save plus the facility, port and
                // itinerary saves.
                Assert.Equal(4, Logs("Y_Yacht.yachtID" + yacht));
            }
            finally
            {
                // Cleanup goes through the admin pages in order, yacht first and then series,
                // because a series with a yacht cannot be deleted.
                site.Get("/sys/Yacht/Show.aspx?a=del&yachtID=" + yacht);
                site.Get("/sys/Yacht/Catena.aspx?a=del&catenaID=" + catena);
                Q("delete from Y_Facility where YFID=" + facility + "; delete from Y_Port where YPID=" + port + ";");
            }
        }

        [Fact]
        public void YachtRoomsNationalitiesAndDatePricesAreSaved()
        {
            var site = Login();
            string u = L(), catena, yacht = NewYacht(site, u, out catena);
            try
            {
                Assert.Equal("True", site.Post("/sys/Yacht/Room.aspx?a=save", "yRID", "0", "YachtID", yacht, "YRName", "房" + u, "Quantity", "10", "OrderID", "0", "IsBase", "1").Body);
                Assert.Equal("True", site.Post("/sys/Yacht/Room.aspx?a=save", "yRID", "0", "YachtID", yacht, "YRName", "套" + u, "Quantity", "2", "OrderID", "0", "IsBase", "1").Body);
                // Both rooms were posted with IsBase 1, but only the newer one keeps it. Rows in
                // YRID order read room 1 with 0 and room 2 with 1.
                Assert.Equal("房" + u + "|0,套" + u + "|1", Q("select group_concat(YRName||'|'||IsBase) from (select * from Y_Room where YachtID=" + yacht + " order by YRID);"));
                string room = Q("select YRID from Y_Room where YRName='房" + u + "';");
                Assert.Contains("房" + u, site.Get("/sys/Yacht/Room.aspx?a=list&yachtID=" + yacht).Body);
                Assert.Contains("value=\"房" + u + "\"", site.Get("/sys/Yacht/Room.aspx?a=show&yRID=" + room).Body);
                Assert.Equal("True", site.Post("/sys/Yacht/Nationality.aspx?a=save", "yNID", "0", "YachtID", yacht, "YPNName", "内宾" + u, "ReadMe", "", "OrderID", "0", "IsBase", "1").Body);
                string nat = Q("select YNID from Y_Nationality where YPNName='内宾" + u + "';");
                Assert.Contains("内宾" + u, site.Get("/sys/Yacht/Nationality.aspx?a=list&yachtID=" + yacht).Body);
                Assert.Contains("name=\"IsBase\" value=\"1\" checked=\"checked\"", site.Get("/sys/Yacht/Nationality.aspx?a=show&yNID=" + nat).Body);
                // A price entry must hold four parts: room, nationality, price and the recommend
                // flag. Three parts are refused with a message.
                Assert.Equal("价格参数不完整", site.Post("/sys/Yacht/Show.aspx?a=saveprice&yachtID=" + yacht, "yachtID", yacht, "IsDown", "0", "date", "2030-5-1", "price", room + "," + nat + ",1500").Body);
                // Several dates in one comma-separated field all receive the same entry: room,
                // nationality, 1500 and recommend 1.
                Assert.Equal("True", site.Post("/sys/Yacht/Show.aspx?a=saveprice&yachtID=" + yacht, "yachtID", yacht, "IsDown", "1", "date", "2030-5-1,2030-5-2", "price", room + "," + nat + ",1500,1").Body);
                Func<string> month = () => site.Get("/sys/Yacht/Show.aspx?a=listdateprice&yachtID=" + yacht + "&month=2030-5").Body;
                // The month grid renders a priced day with the class "have" and its entries as
                // data. isDown 1 adds the superscript mark next to the day number.
                Assert.Contains("<li class=\"selectitem have\" date=\"2030-5-1\" data=\"[{'YRID':'" + room + "','YNID':'" + nat + "','Recommend':'1','IsDown':'1',Price:'1500'}]\">1<sup>下</sup></li>", month());
                Assert.Contains("1<sup>下</sup>", site.Get("/sys/Yacht/Show.aspx?a=listprice&yachtID=" + yacht + "&month=2030-5").Body);
                // Deleting the price of one date clears only that day. The second day keeps its
                // data, as the next two checks confirm.
                Assert.Equal("True", site.Post("/sys/Yacht/Show.aspx?a=delprice&yachtID=" + yacht, "yachtID", yacht, "date", "2030-5-1").Body);
                Assert.Contains("<li class=\"selectitem\" date=\"2030-5-1\" data=\"\">1</li>", month());
                Assert.Contains("date=\"2030-5-2\" data=\"[{", month());
                Assert.Equal("True", site.Get("/sys/Yacht/Nationality.aspx?a=del&yNID=" + nat).Body);
                Assert.Equal("True", site.Get("/sys/Yacht/Room.aspx?a=del&yRID=" + room).Body);
                // Once the nationality and the room are deleted, no price rows remain for this
                // yacht.
                Assert.Equal("0", Q("select count(*) from Y_Price where YachtID=" + yacht + ";"));
                // Two audit rows for the room: the save and the delete.
                Assert.Equal(2, Logs("Y_Room.YRID" + room));
            }
            finally
            {
                site.Get("/sys/Yacht/Show.aspx?a=del&yachtID=" + yacht);
                site.Get("/sys/Yacht/Catena.aspx?a=del&catenaID=" + catena);
            }
        }

        [Fact]
        public void FlightsAndPackagesAreSavedJoinedAndDeleted()
        {
            var site = Login();
            string code = "F" + L();
            // A new flight replies with its id as bare digits, and a resave of an existing flight
            // replies with the same id.
            string flight = site.Post("/sys/Flight/Show.aspx?a=save", "FlightID", "0", "FlightCode", code, "AirwaysID", "0", "DepartureAirport", "浦东", "ArrivalAirport", "首都", "DepartureTime", "08:00", "ArrivalTime", "10:00").Body;
            Assert.Matches(@"^\d+$", flight);
            Assert.Contains(code, site.Get("/sys/Flight/List.aspx?keyWord=" + code).Body);
            Assert.Equal(flight, site.Post("/sys/Flight/Show.aspx?a=save", "FlightID", flight, "FlightCode", code, "AirwaysID", "0", "DepartureAirport", "虹桥", "ArrivalAirport", "首都").Body);
            Assert.Contains("value=\"虹桥\"", site.Get("/sys/Flight/Show.aspx?a=show&FlightID=" + flight).Body);
            string package = site.Post("/sys/Flight/PackageShow.aspx?a=save", "PackageID", "0", "PackageName", "套票" + code, "defaultprice", "999", "Tax", "50", "OrderID", "0").Body;
            Assert.Matches(@"^\d+$", package);
            Assert.Contains("套票" + code, site.Get("/sys/Flight/PackageList.aspx?s=1000").Body);
            Assert.Contains("value=\"999\"", site.Get("/sys/Flight/PackageShow.aspx?a=show&PackageID=" + package).Body);
            // Flights join a package by FlightCode, not by id, and a code that matches no flight
            // is refused with a message.
            Assert.Equal("True", site.Post("/sys/Flight/PackageShow.aspx?a=savepackageflight", "PackageID", package, "FlightCode", code, "DayNum", "2", "OrderID", "0").Body);
            Assert.Equal("航班不存在！", site.Post("/sys/Flight/PackageShow.aspx?a=savepackageflight", "PackageID", package, "FlightCode", code + "x", "DayNum", "1", "OrderID", "0").Body);
            // Each row of the package's flight list shows the day number, the order and the code
            // in that order.
            Assert.Contains("<td>2</td><td>0</td><td>" + code + "</td>", site.Get("/sys/Flight/PackageShow.aspx?a=flightlist&PackageID=" + package).Body);
            // Removing a flight from a package uses the FlightID, not the code used when it was
            // added.
            Assert.Equal("True", site.Get("/sys/Flight/PackageShow.aspx?a=packagedelflight&PackageID=" + package + "&FlightID=" + flight).Body);
            Assert.DoesNotContain(code, site.Get("/sys/Flight/PackageShow.aspx?a=flightlist&PackageID=" + package).Body);
            Assert.Equal("True", site.Get("/sys/Flight/PackageShow.aspx?a=del&PackageID=" + package).Body);
            Assert.Equal("True", site.Get("/sys/Flight/Show.aspx?a=del&FlightID=" + flight).Body);
            // Three audit rows each for the flight and the package: the two saves and the delete.
            Assert.Equal(3, Logs("F_Flight.FlightID" + flight));
            Assert.Equal(3, Logs("F_Package.PackageID" + package));
        }
    }
}
