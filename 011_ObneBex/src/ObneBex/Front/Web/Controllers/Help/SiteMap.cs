/*
 * Writes XML sitemap files under the site's sitemap folder for each shop, in a background pass
 * started by Build. Build records the application root and arms a one-shot timer. Its handler
 * takes a static lock and runs BuildSiteMap on a fresh instance. BuildSiteMap loads or creates a
 * global index and a per-shop index, then for each enabled content type appends url entries to a
 * shared buffer and flushes them with BaiduSiteMapSaveFile. That method writes the file when it is
 * new or stale and registers it in both indexes via AddIndexDoc; both indexes are saved at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Obrobex;
using Obrobex.Function;
using Obrobex.DBUtility;
using ObneBex.Front.BLL;
using System.Data;
using ObneBex.Front.COM;
using ObneBex.Front.DAL;
using System.Xml;
using System.IO;
namespace ObneBex.Front.Web.Controllers.Help
{
    public class SiteMap
    {
        /// <summary>
        /// Newest lastmod among the entries buffered in sb since the last flush;
        /// BaiduSiteMapSaveFile compares it with the file's write time and then resets it to
        /// MinValue.
        /// </summary>
        private DateTime lastUpdateTime = DateTime.MinValue;
        /// <summary>
        /// Wrapper for one sitemap file: the buffered url entries replace {0}, and the second
        /// namespace declares the mobile prefix that BuildSiteMapUrlNodeMobile writes.
        /// </summary>
        private string xmlStr = "<?xml version=\"1.0\" encoding=\"utf-8\"?><urlset xmlns=\"http://www.sitemaps.org/schemas/sitemap/0.9\" xmlns:mobile=\"http://www.baidu.com/schemas/sitemap-mobile/1/\">{0}</urlset>";
        StringBuilder sitemapIndexSB = new StringBuilder();
        /// <summary>
        /// Buffer of url entries for the file being built; every node builder appends here and each
        /// save writes it out and replaces it.
        /// </summary>
        StringBuilder sb = new StringBuilder();
        /// <summary>
        /// Global index listing every saved file under WebConfig.WebIndexUrl; indexRootNode is its
        /// root and must be set before AddIndexDoc runs.
        /// </summary>
        XmlDocument indexDoc = new XmlDocument();
        XmlElement indexRootNode = null;
        /// <summary>
        /// Per-shop index, replaced for each shop in the BuildSiteMap loop, so AddIndexDoc writes
        /// into the current shop's document.
        /// </summary>
        XmlDocument indexDocShop = new XmlDocument();
        XmlElement indexRootNodeShop = null;
        /// <summary>
        /// Static so all timer callbacks share it and no two builds touch the sitemap files or the
        /// static maxUrlCount at the same time.
        /// </summary>
        private static object lockObj = new object();
        /// <summary>
        /// Set in Build from the request context, because the timer thread has no HttpContext;
        /// every file path is combined with it.
        /// </summary>
        private static string appPath = null;

        //单个文件最大5000个，超过次数变为sitemap列表文件
        private static int maxUrlCount = 5000;

        public static void Build()
        {
            // Must be called during a request, since it reads HttpContext.Current.
            appPath = System.Web.HttpContext.Current.Server.MapPath("/");
            System.Timers.Timer timer = new System.Timers.Timer();
            timer.Interval = 1200;
            // AutoReset false makes the timer fire once, about 1.2 seconds later on a pool thread,
            // so the calling request does not wait for the build.
            timer.AutoReset = false;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            timer.Enabled = true;
            timer.Start();
        }

        private static void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                lock (lockObj)
                {
                    // A new instance per run, so the buffers, lastUpdateTime and the XML documents
                    // start empty.
                    SiteMap siteMap = new SiteMap();
                    siteMap.BuildSiteMap();
                }
            }
            catch (Exception ex)
            {
                // Any failure ends the whole run; the error text goes to the log folder under
                // appPath and is not rethrown, as the timer thread has no caller to receive it.
                FilesOP.WriteErrLog(ex.ToString(), appPath + WebConfig.logsDir);
            }
        }


        public void BuildSiteMap()
        {
            //判断文件是否存在及是否需要重新创建文件
            string siteFile = Path.Combine(appPath, "sitemap/index.xml");
            DateTime createTime = new DateTime(2000, 1, 1);
            if (File.Exists(siteFile))
            {
                createTime = File.GetLastWriteTime(siteFile);
                if (createTime.Date == DateTime.Now.Date)
                {
                }

                // Existing entries are kept, and AddIndexDoc updates them by loc instead of adding
                // duplicates.
                indexDoc.Load(siteFile);
            }
            else
            {
                // Created without a namespace so the unprefixed XPath in AddIndexDoc finds these
                // nodes when the file is reloaded on a later run.
                indexDoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><sitemapindex></sitemapindex>");
            }
            indexRootNode = indexDoc.DocumentElement;

            var dtShopInfo = ServiceDAL.GetServiceDAL().ShopDAL.ListAll();
            DataTable dt = null;

            foreach (DataRow dr in dtShopInfo.Rows)
            {
                string shopID = dr["ShopID"].ToString();
                // Kept as the raw column value so each section can test it against DBNull and skip
                // mobile entries for shops without a mobile domain.
                var mobileDomain = dr["MobileDomain"];
                var shopDomain = "http://" + ReadTableField.GetString(dr["ShopDomain"]) + "/";
                var shopMobileDomain = "http://" + ReadTableField.GetString(dr["MobileDomain"]) + "/";
                var urlInfo = new ShopUrl(shopDomain);
                var urlInfoMobile = new ShopUrl(shopMobileDomain);
                urlInfoMobile.IsMobile = true;
                // Set when any section finds rows; decides at the end whether the per-shop index
                // is saved or its file deleted.
                var hasSite = false;
                indexDocShop = new XmlDocument();
                var siteFileShop = Path.Combine(appPath, "sitemap/index" + shopID + ".xml");
                DateTime createTimeShop = new DateTime(2000, 1, 1);
                if (File.Exists(siteFileShop))
                {
                    createTimeShop = File.GetLastWriteTime(siteFileShop);
                    indexDocShop.Load(siteFileShop);
                }
                else
                {
                    indexDocShop.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><sitemapindex></sitemapindex>");
                }
                indexRootNodeShop = indexDocShop.DocumentElement;

                //线路
                if (ReadTableField.GetInt(dr["LineSiteMap"], 0) != 0)
                {
                    // Each section runs only when the shop's flag column reads as nonzero and asks
                    // for the top 10000 rows; desktop and mobile entries for a row go into the
                    // same buffer and file.
                    dt = ServiceDAL.GetServiceDAL().LineDAL.ListTop(shopID, "10000");
                    if (dt.Rows.Count > 0)
                    {
                        hasSite = true;
                        var mapcount = 0;
                        foreach (DataRow dr_line in dt.Rows)
                        {
                            var shopIndexUrl = urlInfo.LineShow(dr_line["UrlTypeID"], dr_line["LineID"]);
                            BuildSiteMapUrlNode(shopIndexUrl, dr_line["UpDateTime"], "always", "0.7");

                            if (DBNull.Value != mobileDomain)
                            {
                                string shopMIndexUrl = urlInfoMobile.LineShow(dr_line["UrlTypeID"], dr_line["LineID"]);
                                BuildSiteMapUrlNodeMobile(shopMIndexUrl, dr_line["UpDateTime"], "always", "0.7");
                            }
                            mapcount++;
                            // Integer division: with maxUrlCount at 5000, the 5000th row gives 1,
                            // so the entries so far go to line{shopID}file1.xml and the threshold
                            // doubles to 10000. The 10000th row then writes file2 and the
                            // threshold becomes 20000. Each save empties sb, so later rows start a
                            // new file.
                            if ((int)(mapcount / maxUrlCount) > 0)
                            {
                                BaiduSiteMapSaveFile(shopDomain, "sitemap/line" + shopID + "file" + (int)(maxUrlCount / 5000) + ".xml");
                                maxUrlCount = maxUrlCount + maxUrlCount;
                            }
                            // Pauses 10 ms per row, so 10000 rows add about 100 seconds to the
                            // run.
                            System.Threading.Thread.Sleep(10);
                        }
                        // The remaining entries go to line{shopID}.xml, and the shared threshold
                        // is reset so the next content type starts splitting at 5000 again.
                        BaiduSiteMapSaveFile(shopDomain, "sitemap/line" + shopID + ".xml");
                        maxUrlCount = 5000;
                    }
                }

                //游轮
                if (ReadTableField.GetInt(dr["YachtSiteMap"], 0) != 0)
                {
                    dt = ServiceDAL.GetServiceDAL().YachtDAL.ListTop(shopID, "10000");
                    if (dt.Rows.Count > 0)
                    {
                        hasSite = true;
                        var mapcount = 0;
                        foreach (DataRow dr_line in dt.Rows)
                        {
                            var shopIndexUrl = urlInfo.YachtShow(dr_line["YachtID"], "1");
                            // Yacht rows pass DateTime.Now as lastmod, so lastUpdateTime is newer
                            // than any existing file and the yacht file is rewritten on every run.
                            BuildSiteMapUrlNode(shopIndexUrl, DateTime.Now, "always", "0.7");

                            if (DBNull.Value != mobileDomain)
                            {
                                string shopMIndexUrl = urlInfoMobile.YachtShow(dr_line["YachtID"], "1");
                                BuildSiteMapUrlNodeMobile(shopMIndexUrl, DateTime.Now, "always", "0.7");
                            }
                            mapcount++;
                            if ((int)(mapcount / maxUrlCount) > 0)
                            {
                                BaiduSiteMapSaveFile(shopDomain, "sitemap/yacht" + shopID + "file" + (int)(maxUrlCount / 5000) + ".xml");
                                maxUrlCount = maxUrlCount + maxUrlCount;
                            }
                            System.Threading.Thread.Sleep(10);
                        }
                        BaiduSiteMapSaveFile(shopDomain, "sitemap/yacht" + shopID + ".xml");
                        maxUrlCount = 5000;
                    }
                }

                //酒店
                if (ReadTableField.GetInt(dr["HotelSiteMap"], 0) != 0)
                {
                    dt = ServiceDAL.GetServiceDAL().HotelDAL.ListTop(shopID, "10000");
                    if (dt.Rows.Count > 0)
                    {
                        hasSite = true;
                        var mapcount = 0;
                        foreach (DataRow dr_line in dt.Rows)
                        {
                            var shopIndexUrl = urlInfo.HotelShow(dr_line["HotelID"].ToString());
                            // Hotels use AddDate as lastmod and a lower priority of 0.6.
                            BuildSiteMapUrlNode(shopIndexUrl, dr_line["AddDate"], "always", "0.6");

                            if (DBNull.Value != mobileDomain)
                            {
                                string shopMIndexUrl = urlInfoMobile.HotelShow(dr_line["HotelID"].ToString());
                                BuildSiteMapUrlNodeMobile(shopMIndexUrl, dr_line["AddDate"], "always", "0.6");
                            }
                            mapcount++;
                            if ((int)(mapcount / maxUrlCount) > 0)
                            {
                                BaiduSiteMapSaveFile(shopDomain, "sitemap/hotel" + shopID + "file" + (int)(maxUrlCount / 5000) + ".xml");
                                maxUrlCount = maxUrlCount + maxUrlCount;
                            }
                            System.Threading.Thread.Sleep(10);

                        }
                        BaiduSiteMapSaveFile(shopDomain, "sitemap/hotel" + shopID + ".xml");
                        maxUrlCount = 5000;
                    }
                }

                //文章
                if (ReadTableField.GetInt(dr["ArticleSiteMap"], 0) != 0)
                {
                    dt = ServiceDAL.GetServiceDAL().ArticleDAL.ListSiteMap(shopID);
                    if (dt.Rows.Count > 0)
                    {
                        hasSite = true;
                        int mapcount = 0;
                        foreach (DataRow dr_line in dt.Rows)
                        {
                            var shopIndexUrl = urlInfo.ArticleShow(shopID, ReadTableField.GetString(dr_line["UrlTypeID"], ""), ReadTableField.GetString(dr_line["ArticleID"], ""));
                            // Articles pass the update time as a string; BuildSiteMapUrlNode
                            // converts it back with ReadTableField.GetDateTime.
                            BuildSiteMapUrlNode(shopIndexUrl, ReadTableField.GetString(dr_line["UpdateTime"], ""), "never", "0.5");
                            if (DBNull.Value != mobileDomain)
                            {
                                var shopMIndexUrl = urlInfoMobile.ArticleShow(shopID, ReadTableField.GetString(dr_line["UrlTypeID"], ""), ReadTableField.GetString(dr_line["ArticleID"]));
                                BuildSiteMapUrlNodeMobile(shopMIndexUrl, ReadTableField.GetString(dr_line["UpdateTime"], ""), "never", "0.5");
                            }
                            mapcount++;
                            if ((int)(mapcount / maxUrlCount) > 0)
                            {
                                BaiduSiteMapSaveFile(shopDomain, "sitemap/article" + shopID + "file" + (int)(maxUrlCount / 5000) + ".xml");
                                maxUrlCount = maxUrlCount + maxUrlCount;
                            }
                            System.Threading.Thread.Sleep(10);
                        }
                        BaiduSiteMapSaveFile(shopDomain, "sitemap/article" + shopID + ".xml");
                        maxUrlCount = 5000;
                    }
                }

                //签证
                if (ReadTableField.GetInt(dr["VisaSiteMap"], 0) != 0)
                {
                    // This query takes no shop argument, so every shop with VisaSiteMap set gets
                    // the same visa list; entries use DateTime.Now, so the file is rewritten each
                    // run.
                    dt = ServiceDAL.GetServiceDAL().VisaDAL.List("10000", "", "", null, null, null);
                    if (dt.Rows.Count > 0)
                    {
                        hasSite = true;
                        int mapcount = 0;
                        foreach (DataRow dr_line in dt.Rows)
                        {
                            var shopIndexUrl = urlInfo.VisaShow(ReadTableField.GetString(dr_line["VisaID"]));
                            BuildSiteMapUrlNode(shopIndexUrl, DateTime.Now, "never", "0.5");
                            if (DBNull.Value != mobileDomain)
                            {
                                var shopMIndexUrl = urlInfoMobile.VisaShow(ReadTableField.GetString(dr_line["VisaID"]));
                                BuildSiteMapUrlNodeMobile(shopMIndexUrl, DateTime.Now, "never", "0.5");
                            }
                            mapcount++;
                            if ((int)(mapcount / maxUrlCount) > 0)
                            {
                                BaiduSiteMapSaveFile(shopDomain, "sitemap/visa" + shopID + "file" + (int)(maxUrlCount / 5000) + ".xml");
                                maxUrlCount = maxUrlCount + maxUrlCount;
                            }
                            System.Threading.Thread.Sleep(10);
                        }
                        BaiduSiteMapSaveFile(shopDomain, "sitemap/visa" + shopID + ".xml");
                        maxUrlCount = 5000;
                    }
                }

                //签证国家
                if (ReadTableField.GetInt(dr["VisaSiteMap"], 0) != 0)
                {
                    // Countries share the VisaSiteMap flag and are linked by their pinyin column.
                    dt = ServiceDAL.GetServiceDAL().VisaDAL.Country.List("", "");
                    if (dt.Rows.Count > 0)
                    {
                        hasSite = true;
                        int mapcount = 0;
                        foreach (DataRow dr_line in dt.Rows)
                        {
                            var shopIndexUrl = urlInfo.VisaCountry(ReadTableField.GetString(dr_line["pinyin"]));
                            BuildSiteMapUrlNode(shopIndexUrl, DateTime.Now, "never", "0.5");
                            if (DBNull.Value != mobileDomain)
                            {
                                var shopMIndexUrl = urlInfoMobile.VisaCountry(ReadTableField.GetString(dr_line["pinyin"]));
                                BuildSiteMapUrlNodeMobile(shopMIndexUrl, DateTime.Now, "never", "0.5");
                            }
                            mapcount++;
                            if ((int)(mapcount / maxUrlCount) > 0)
                            {
                                BaiduSiteMapSaveFile(shopDomain, "sitemap/visaCountry" + shopID + "file" + (int)(maxUrlCount / 5000) + ".xml");
                                maxUrlCount = maxUrlCount + maxUrlCount;
                            }
                            System.Threading.Thread.Sleep(10);
                        }
                        BaiduSiteMapSaveFile(shopDomain, "sitemap/visaCountry" + shopID + ".xml");
                        maxUrlCount = 5000;
                    }
                }
                //问答
                if (!"1".Equals(shopID) && !"5".Equals(shopID) && !"7".Equals(shopID) && !"9".Equals(shopID))
                {
                    // Question entries are built for every shop except IDs 1, 5, 7 and 9, with no
                    // flag check and no split at 5000 entries.
                    dt = ServiceDAL.GetServiceDAL().GuestBookDAL.ListTop("10000", "", "", shopID);
                    if (dt.Rows.Count > 0)
                    {
                        hasSite = true;
                        foreach (DataRow dr_line in dt.Rows)
                        {
                            var siteUrl = urlInfo.GuestBookShow(shopID, ReadTableField.GetString(dr_line["GBID"]));

                            // BuildWenDaUrlNode writes the fuller question format, and no mobile
                            // entries are added here.
                            BuildWenDaUrlNode(dr_line, dr_line["ReBookDate"], siteUrl);
                        }
                        // isSaveIndex is false, so this file is written but listed in neither
                        // index.
                        BaiduSiteMapSaveFile(shopDomain, "sitemap/facedbook" + shopID + ".xml", false);
                    }
                }


                if (hasSite)
                {
                    // Saved only after all sections, so every entry AddIndexDoc added or updated
                    // for this shop is written together.
                    indexDocShop.Save(siteFileShop);
                }
                else
                {
                    // A shop with no rows in any section loses its old index file.
                    if (File.Exists(siteFileShop))
                        File.Delete(siteFileShop);
                }
            }
            // The global index is written once, after all shops; an exception earlier in the loop
            // skips this save.
            indexDoc.Save(siteFile);
        }
        private void BuildSiteMapUrlNode(string loc, object lastmod, string changefreq, string priority)
        {
            // The lastmod value is converted by ReadTableField.GetDateTime; only the date part is
            // written, but the full value updates lastUpdateTime.
            DateTime lmDate = ReadTableField.GetDateTime(lastmod);
            if (lmDate > lastUpdateTime) lastUpdateTime = lmDate;
            // loc is inserted as given, with no escaping.
            sb.AppendFormat("<url><loc>{0}</loc>" +
                            "<lastmod>{1}</lastmod>" +
                            "<changefreq>{2}</changefreq>" +
                            "<priority>{3}</priority></url>",
                            loc, lmDate.ToString("yyyy-MM-dd"), changefreq, priority);
        }
        private void BuildSiteMapUrlNodeMobile(string loc, object lastmod, string changefreq, string priority)
        {
            DateTime lmDate = ReadTableField.GetDateTime(lastmod);
            if (lmDate > lastUpdateTime) lastUpdateTime = lmDate;
            // The mobile:mobile element relies on the prefix declared in xmlStr; the quoted
            // "mobile" argument supplies the attribute value with its quotes.
            sb.AppendFormat("<url><loc>{0}</loc>" +
                            "<mobile:mobile type={1}/>" +
                            "<lastmod>{2}</lastmod>" +
                            "<changefreq>{3}</changefreq>" +
                            "<priority>{4}</priority></url>",
                            loc, "\"mobile\"", lmDate.ToString("yyyy-MM-dd"), changefreq, priority);
        }

        private void BaiduSiteMapSaveFile(string shopIndexUrl, string fileName, bool isSaveIndex = true)
        {
            var fileSitemap = Path.Combine(appPath, fileName);
            var upDate = DateTime.MinValue;

            // An existing file is rewritten only when its last write time is older than the newest
            // buffered lastmod. For example, a file written yesterday and a row updated this
            // morning trigger a rewrite. A file written after all the rows keeps its content, and
            // its write time is what the index gets.
            if (File.Exists(fileSitemap))
            {
                upDate = File.GetLastWriteTime(fileSitemap);
                //最后更新时间为文档修改时间
                if (upDate < lastUpdateTime)
                {
                    File.WriteAllText(fileSitemap, string.Format(xmlStr, sb.ToString()), System.Text.Encoding.UTF8);
                    upDate = DateTime.Now;
                }
            }
            else
            {
                File.WriteAllText(fileSitemap, string.Format(xmlStr, sb.ToString()), System.Text.Encoding.UTF8);
                upDate = DateTime.Now;
            }

            // Cleared whether or not the file was written, so skipped entries are dropped and the
            // next file starts empty.
            sb = new StringBuilder();
            lastUpdateTime = DateTime.MinValue;

            //保存索引文档
            if (isSaveIndex)
            {
                // upDate is the file's write time or now, so the index lastmod follows the file
                // rather than the rows.
                AddIndexDoc(shopIndexUrl, fileName, upDate.ToString("yyyy-MM-dd"));
            }
        }

        private void AddIndexDoc(string shopIndexUrl, string fileName, string ut)
        {
            //检查是否已存在节点
            string url = WebConfig.WebIndexUrl + fileName;
            // Finds an existing entry by its exact loc text, so repeat runs update lastmod instead
            // of appending duplicates.
            XmlNode cnode = indexRootNode.SelectSingleNode("sitemap[loc='" + url + "']");

            if (cnode == null)
            {
                // Nodes are created with no namespace to match the index root and the XPath
                // lookup.
                cnode = indexDoc.CreateNode(XmlNodeType.Element, "sitemap", null);
                cnode.AppendChild(indexDoc.CreateNode(XmlNodeType.Element, "loc", null));
                cnode.AppendChild(indexDoc.CreateNode(XmlNodeType.Element, "lastmod", null));
                cnode.SelectSingleNode("loc").InnerText = url;
                cnode.SelectSingleNode("lastmod").InnerText = ut;
                indexRootNode.AppendChild(cnode);
            }
            else
            {
                cnode.SelectSingleNode("lastmod").InnerText = ut;
            }


            //检查是否已存在节点
            string shopUrl = shopIndexUrl.TrimEnd('/') + WebConfig.installDir + fileName;
            // Per-shop loc: the shop domain loses its trailing slash, then WebConfig.installDir
            // and the file name are appended; lookup and update work as for the global index.
            XmlNode cnodeShop = indexRootNodeShop.SelectSingleNode("sitemap[loc='" + shopUrl + "']");
            if (cnodeShop == null)
            {
                cnodeShop = indexDocShop.CreateNode(XmlNodeType.Element, "sitemap", null);
                cnodeShop.AppendChild(indexDocShop.CreateNode(XmlNodeType.Element, "loc", null));
                cnodeShop.AppendChild(indexDocShop.CreateNode(XmlNodeType.Element, "lastmod", null));
                cnodeShop.SelectSingleNode("loc").InnerText = shopUrl;
                cnodeShop.SelectSingleNode("lastmod").InnerText = ut;
                indexRootNodeShop.AppendChild(cnodeShop);
            }
            else
            {
                cnodeShop.SelectSingleNode("lastmod").InnerText = ut;
            }
        }

        private void BuildWenDaUrlNode(DataRow dr, object lastmod, string guestbookUrl)
        {
            // The lastmod parameter only feeds lastUpdateTime; the lastmod written below re-reads
            // ReBookDate with both date and time.
            DateTime lmDate = ReadTableField.GetDateTime(lastmod);
            if (lmDate > lastUpdateTime) lastUpdateTime = lmDate;
            // This local string hides the xmlStr field; it holds one question entry with ten
            // placeholders: url, lastmod, title, link, content, questioner, post time, reply
            // content, replier and reply time.
            var xmlStr = "<url><loc><![CDATA[{0}]]></loc><lastmod>{1}</lastmod><changefreq>always</changefreq><priority>1.0</priority><data><display><title>{2}</title><link><![CDATA[{3}]]></link><status>已解决</status><content>{4}</content><questioner><accountName>{5}</accountName></questioner><post_time>{6}</post_time><has_reply><content>{7}</content><status>最佳答案</status><replier><accountName>{8}</accountName></replier><reply_time>{9}</reply_time></has_reply></display></data></url>";
            // Content serves as both title and body. Angle brackets are removed and & becomes
            // &amp;, so a<b>&c is written as ab&amp;c. The url appears twice inside CDATA, and the
            // account names and status texts are fixed.
            sb.AppendFormat(xmlStr, guestbookUrl, ReadTableField.GetDateTimeAsString(dr["ReBookDate"], "yyyy-MM-ddTHH:mm:ss"), ReadTableField.GetString(dr["Content"]).Replace("<", "").Replace(">", "").Replace("&", "&amp;"),
                            guestbookUrl, ReadTableField.GetString(dr["Content"]).Replace("<", "").Replace(">", "").Replace("&", "&amp;"),
                            "askuser01", ReadTableField.GetDateTimeAsString(dr["BookDate"], "yyyy-MM-ddTHH:mm:ss"),
                            ReadTableField.GetString(dr["ReContent"]).Replace("<", "").Replace(">", "").Replace("&", "&amp;"),
                            "客服小组", ReadTableField.GetDateTimeAsString(dr["ReBookDate"], "yyyy-MM-ddTHH:mm:ss"));
        }

    }
}
