/*
 * Serves the travel-line pages of a shop site. List decodes a dash-separated route parameter into
 * tag, day, price, theme, zd and date filters, then places the tag in the tag tree, builds default
 * SEO text and picks a view. Show, Print and Plan render single lines or top-100 lists, and Search
 * turns a keyword into a redirect or a paged result. Every action first calls GetModel and returns
 * null when the model has no ShopEntity. The static regexes and day/price tables are read-only
 * state shared by all requests. Show and GetJson also answer sub-requests chosen by an action
 * query value; these write straight to Response and return null instead of a view.
 */
using System;
using System.Web.Mvc;
using Obrobex.DBUtility;

using Obrobex.Function;
using ObneBex.Front.Web.Controllers.Help;
using Obrobex;
using ObneBex.Front.COM;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Data;
using System.Text;
using ObneBex.Front.BLL;
using System.Drawing.Imaging;
using EncodeMy;

namespace ObneBex.Front.Web.Controllers
{
    public class LineController : BaseCtl
    {
        /// <summary>
        /// Matches a tag word of 2 to 50 lowercase letters with an optional single digit. "all"
        /// passes, but "d3", "p2" and "z12" do not, because their letter part is one character
        /// long; this keeps AnalyzeParameter's segments apart.
        /// </summary>
        private static Regex tagRegex = new Regex("^[a-z]{2,50}\\d?$", RegexOptions.Compiled);
        /// <summary>
        /// Allows one digit only, so d0 to d9. List also tests the whole parameter with it to
        /// choose the DayList view.
        /// </summary>
        private static Regex dayRegex = new Regex("^d\\d$", RegexOptions.Compiled);
        /// <summary>
        /// Allows p0 to p9, one digit only.
        /// </summary>
        private static Regex priceRegex = new Regex("^p\\d$", RegexOptions.Compiled);
        /// <summary>
        /// Matches z followed by any number of digits. List also tests the whole parameter with it
        /// to choose the ZhuTiList view.
        /// </summary>
        private static Regex zdRegex = new Regex("^z\\d+$", RegexOptions.Compiled);
        /// <summary>
        /// Matches two eight-digit groups joined by an underscore (yyyyMMdd_yyyyMMdd). Only the
        /// digit count is checked here, not whether they form real calendar dates.
        /// </summary>
        private static Regex dateRegex = new Regex("^\\d{8}_\\d{8}$", RegexOptions.Compiled);
        /// <summary>
        /// Matches a year and a one- or two-digit month. Show uses it to guard the month passed to
        /// DatePrice.
        /// </summary>
        private static Regex monthRegex = new Regex("^\\d{4}-\\d{1,2}$", RegexOptions.Compiled);
        /// <summary>
        /// Guards Search's page value, which is later given to int.Parse and Convert.ToInt32.
        /// </summary>
        private static Regex intRegex = new Regex("^\\d+$", RegexOptions.Compiled);

        public LineController()
        {
            // Every view rendered from this controller sees "line" under ViewData["view"].
            ViewData["view"] = "line";
        }
        //国内游天数
        private static string[][] gnDayArray = new string[][]{
            new string[4]{ "1","1", "1天","一日游"},
            new string[4]{ "2", "2", "2天","二日游"},
            new string[4]{ "3", "3", "3天","三日游"},
            new string[4]{ "4", "4", "4天","四日游"},
            new string[4]{ "5", "5", "5天","五日游"},
            new string[4]{ "6", "6", "6天","六日游"},
            new string[4]{ "7", "7", "7天","七日游"},
            new string[4]{ "8", "8a", "8天以上","八日以上"}
        };
        //出境游天数
        private static string[][] cjDayArray = new string[][]{
            new string[4]{ "4", "4z", "4天以下","四日以下旅游"},
            new string[4]{"5", "5", "5天", "五日游"},
            new string[4]{ "6", "6", "6天","六日游"},
            new string[4]{ "7", "7", "7天","七日游"},
            new string[4]{ "8", "8", "8天","八日游"},
            new string[4]{ "9", "9a", "9天以上","九日以上旅游"}
        };
        //国内游价格
        private static string[][] gnPriceArray = new string[][]{
            new string[4]{ "1", "0", "500","500元以下"},
            new string[4]{ "2", "500", "1000", "500-1000元"},
            new string[4]{ "3","1000", "2000", "1000-2000元"},
            new string[4]{ "4", "2000", "3000", "2000-3000元"},
            new string[4]{ "5","3000", "5000", "3000-5000元"},
            new string[4]{ "6","5000",  "1000000", "5000元以上"}
        };
        //出境游价格
        private static string[][] cjPriceArray = new string[][]{
            new string[4]{ "1", "0", "1000","1000元以下"},
            new string[4]{ "2", "1000", "2000", "1000-2000元"},
            new string[4]{ "3","2000", "3000", "2000-3000元"},
            new string[4]{ "4", "3000", "5000", "3000-5000元"},
            new string[4]{ "5","5000", "10000","5000-10000元"},
            new string[4]{ "6","10000",  "1000000", "10000元以上"}
        };
        /*------------------------------------------*/
        //列表页
        [CompressFilter]
        public ActionResult List(string startCity, string parameter, int page)
        {
            // Runs in stages: match the start city, parse the route parameter, validate it,
            // normalise dates, check the theme, place the tag in the tree, build SEO text, then
            // choose the view.
            ViewModel<DataTable> model = GetModel<DataTable>();
            if (model.ShopEntity == null)
                return null;

            ViewData["page"] = page;
            ViewData["parameter"] = parameter;


            string action = RequestParameter.QueryString("action", "").ToLower();

            //所有的Tag
            string cityID = "";

            /*-----------始发地----------*/
            if (!string.IsNullOrWhiteSpace(startCity))
            {
                // Compares the start city case-insensitively with the pinyin of each child of tag
                // 710, and also with the pinyin of each of their children.
                startCity = startCity.ToLower();

                TagEntity startCityTag = TagEntity.Get(710);
                foreach (int id in startCityTag.ChildTagIDArray)
                {
                    TagEntity tag = TagEntity.Get(id);
                    if (startCity == tag.PinYin.ToLower())
                    { //找到拼音相同的城市
                        // A top-level match gives a comma list of the city and its direct
                        // children, and ends the search. For example, city 5 with children 8 and 9
                        // gives "5,8,9".
                        cityID = tag.TagID.ToString();
                        //同时查找出他同城市的所有子城市
                        foreach (int cid in tag.ChildTagIDArray)
                        {
                            cityID += "," + TagEntity.Get(cid).TagID.ToString();
                        }
                        break;
                    }

                    foreach (int id2 in tag.ChildTagIDArray)
                    {
                        if (startCity == TagEntity.Get(id2).PinYin.ToLower())
                        { //找到拼音相同的二级城市
                            // A match among a city's children sets cityID to that child alone.
                            // This break leaves only the inner loop, so the scan over later cities
                            // continues.
                            cityID = TagEntity.Get(id2).TagID.ToString();
                            break;
                        }
                    }
                }
            }
            else
            {
                // A null or blank start city becomes "" so views always receive a string.
                startCity = "";
            }
            ViewData["cityID"] = cityID;
            ViewData["startCity"] = startCity;


            /*----------------------参数解释器-----------------*/
            int[] num = null;
            try
            {
                // Any exception while parsing becomes a 404 page. This includes a null parameter
                // and a theme word whose tag lookup returns null.
                num = AnalyzeParameter(parameter);
            }
            catch (Exception)
            {
                return this.View404("");
            }
            // Slots that the parameter did not supply stay -1. See AnalyzeParameter for the slot
            // order.
            int tagID = num[0];//Tag类
            int day = num[1];
            int price = num[2];
            int ztTagID = num[3];
            int goGotoffDate = num[4];
            int toGotoffDate = num[5];//出发开始时间、结束时间
            int zdTagID = num[6];//自动辅 助填充
            // A real tag given with an explicit d0 or p0 is rejected. A missing day or price stays
            // -1 and passes this check.
            if (tagID > 0)
                if (day == 0 || price == 0)//价格与天数
                    return this.View404("");

            /*----------------------参数解释器-----------------*/

            ViewData["day"] = day;
            ViewData["price"] = price;
            ViewData["ztTagID"] = ztTagID;
            ViewData["zdTagID"] = zdTagID;

            // Both dates must be present as yyyyMMdd integers. Otherwise all three date entries in
            // ViewData are set to blank.
            if (goGotoffDate > 0 && toGotoffDate > 0)
            {
                string dateFormat = "yyyyMMdd";
                IFormatProvider formatProvider = new System.Globalization.CultureInfo("zh-CN");
                DateTime goOffDate = DateTime.ParseExact(goGotoffDate.ToString(), dateFormat, formatProvider);
                DateTime toOffDate = DateTime.ParseExact(toGotoffDate.ToString(), dateFormat, formatProvider);
                //交换
                if (goOffDate > toOffDate)
                {
                    // A reversed range is accepted and swapped, so goOffDate is never later than
                    // toOffDate.
                    DateTime temp = goOffDate;
                    goOffDate = toOffDate;
                    toOffDate = temp;
                }
                ViewData["goGoOffDate"] = goOffDate.ToString("yyyy-MM-dd");
                ViewData["toGoOffDate"] = toOffDate.ToString("yyyy-MM-dd");
                // Rebuilds the route form yyyyMMdd_yyyyMMdd after the swap, so the later date
                // always comes second.
                ViewData["GoOffDate"] = goOffDate.ToString("yyyy-MM-dd").Replace("-", "") + "_" + toOffDate.ToString("yyyy-MM-dd").Replace("-", "");
            }
            else
            {
                ViewData["goGoOffDate"] = "";
                ViewData["toGoOffDate"] = "";
                ViewData["GoOffDate"] = "";
            }
            string ztPinYin = "";
            if (ztTagID > 0)
            {
                TagEntity ztTag = TagEntity.Get(ztTagID);
                // A theme must belong to tag family 7. Any other TFID gives a 404.
                if (ztTag.TFID != 7)
                    return this.View404("");
                else
                    ztPinYin = ztTag.PinYin;
            }
            ViewData["ztTagID"] = ztTagID;
            //顶级标签
            int toptagid = tagID;
            // -1 marks a middle or last tree level that was not found.
            int midTagID = -1;
            int lastTagID = -1;
            if (tagID > 0)
            {
                TagEntity tag = TagEntity.Get(tagID);

                int i = 0;
                // Climbs from the tag toward its root, at most three steps. If the parent is 432,
                // toptagid stays on the current ancestor. If the parent is 38, the top becomes 38.
                // Reaching a root is allowed only when the tag is 38 itself; otherwise the page is
                // a 404. Trace: tag T whose parent M has parent 432 breaks with i = 1 and toptagid
                // = M.
                for (; i < 3; i++)//预先完成搜索，已知路由最多只有两层
                {
                    TagEntity findTag = TagEntity.Get(toptagid);
                    if (findTag.TopTagID == 432)
                        break;
                    if (findTag.TopTagID == 38)
                    {
                        toptagid = findTag.TopTagID;
                        break;
                    }
                    if (findTag.TopTagID == 0)//根节点
                    {
                        if (tagID == 38)
                        {
                            toptagid = 38;
                            break;
                        }
                        else
                        {
                            return this.View404("");
                        }
                    }
                    midTagID = toptagid;
                    toptagid = TagEntity.Get(toptagid).TopTagID;
                }
                ViewData["toptagid"] = toptagid; //顶级标签    
                ViewData["tagID"] = tagID;
                // i is the tag's depth below its top. At 0 the tag is the top and mid/last stay
                // -1. At 1 the tag is the middle level. At 2, the chain T→M→P→432 leaves toptagid
                // P, midTagID M and lastTagID T.
                if (i == 1)
                    midTagID = tagID;
                else if (i == 2)
                {
                    lastTagID = tagID;
                    midTagID = TagEntity.Get(tagID).TopTagID;
                }
                ViewData["lastTagID"] = lastTagID;
                ViewData["midTagID"] = midTagID;
            }
            else
            {
                // With no tag, the theme id fills all four tree entries in ViewData. The local
                // toptagid still holds tagID, which is -1, or 0 for "all".
                ViewData["toptagid"] = ztTagID;    //顶级标签        
                ViewData["tagID"] = ztTagID;
                ViewData["lastTagID"] = ztTagID;
                ViewData["midTagID"] = ztTagID;
            }
            /*-----SEO ------*/
            string kw = "";
            string webTitle = "";
            string webDescription = "";
            string h1 = "";
            string describeTag = "";
            string seoTagName1 = "";
            string seoTagName2 = "";
            string seoTagName4 = "";
            string seoTagName5 = "";

            string parentTagName = "";
            // When the tag sits below its top, the top tag's name fills the {顶级Tag} placeholder.
            if (toptagid != tagID && toptagid > 0)
            {
                parentTagName = TagEntity.Get(toptagid).TagName;
            }
            else if (midTagID != tagID && midTagID > 0 && midTagID != toptagid)
            {
                seoTagName1 = TagEntity.Get(midTagID).TagName;
            }
            if (tagID > 0)
            {
                seoTagName2 = TagEntity.Get(tagID).TagName;
                kw = seoTagName2;
            }
            if (ztTagID > 0 && ztTagID != tagID)
            {
                seoTagName5 = TagEntity.Get(ztTagID).TagName;
                kw += seoTagName5;
            }
            if (zdTagID > 0 && zdTagID != tagID)//周边
            {
                seoTagName4 = TagEntity.Get(zdTagID).TagName;
                kw += seoTagName4;
            }
            // kw joins the names of the tag, theme and zd tag, then appends 旅游 unless it already
            // ends with it. For example, tag name N alone gives "N旅游".
            if (!kw.EndsWith("旅游"))
                kw += "旅游";
            //关键字
            describeTag = kw;
            h1 = describeTag;
            kw += ",";
            ViewData["webKeyWord"] = describeTag;
            // The keyword appears twice, with the comma shared between them. For tag name N on
            // page 2 the title is "N旅游,N旅游线路最新报价第2页_" followed by the shop's TitleName.
            webTitle = kw + describeTag + "线路最新报价";//这部分逗号共用                
            if (page > 1)//页码信息
                webTitle += "第" + page + "页";
            webTitle += "_" + model.ShopEntity.TitleName;
            webDescription = model.ShopEntity.TitleName + "(" + model.ShopEntity.ShopDomain + ")提供" + describeTag + "最新报价、旅游行程、出团日期等," + describeTag + "质量好、服务优、价格合理,让您省心放心。";
            ViewData["webTitle"] = webTitle;
            ViewData["h1"] = h1;
            ViewData["webDescription"] = webDescription;
            // Sets literal placeholder keys that SEOBLL substitutes into stored SEO templates.
            NameValueCollection parameterDic = new NameValueCollection();
            parameterDic["{当前Tag}"] = seoTagName2;
            parameterDic["{二级Tag}"] = seoTagName1;
            parameterDic["{顶级Tag}"] = parentTagName;
            parameterDic["{主题}"] = seoTagName5;
            if (page > 1)//页码信息
                parameterDic["{页码}"] = "第" + page + "页";
            else
                parameterDic["{页码}"] = "";
            string seoDay = "";
            string seoPrice = "";
            string[][] dayArray;
            string[][] priceArray;
            int findIndexDay = -1;
            int findIndexPrice = -1;
            // A top tag of 433 selects the cj tables; any other value selects the gn tables.
            // Column 0 holds the route number and column 3 the SEO text; columns 1 and 2 are not
            // read here. For example, d3 finds "三日游" in gnDayArray but finds nothing in
            // cjDayArray, leaving seoDay empty.
            if (toptagid == 433)
            {
                dayArray = cjDayArray;
                priceArray = cjPriceArray;
            }
            else
            {
                dayArray = gnDayArray;
                priceArray = gnPriceArray;
            }
            if (day > 0)
            {
                for (int i = 0; i < dayArray.Length; i++)
                {
                    if (dayArray[i][0] == day.ToString())
                    {
                        findIndexDay = i;
                        seoDay = dayArray[findIndexDay][3];
                        break;
                    }
                }
            }
            if (price > 0)
            {
                for (int i = 0; i < priceArray.Length; i++)
                {
                    if (priceArray[i][0] == price.ToString())
                    {
                        findIndexPrice = i;
                        seoPrice = priceArray[findIndexPrice][3];
                        break;
                    }
                }
            }
            //天数
            parameterDic["{天数}"] = seoDay;
            //价格区间
            parameterDic["{价格}"] = seoPrice;

            // Without a tag, the SEO lookup uses the theme id instead.
            int findTagIDSEO = tagID;
            if (findTagIDSEO <= 0 && ztTagID > 0)
                findTagIDSEO = ztTagID;

            // First looks for a template by the exact request path, then falls back to the generic
            // type "2" entry. Slots 0 to 3 hold h1, title, keywords and description; a blank slot
            // keeps the default built above.
            string[] data = model.serviceBLL.SEOBLL.GetSEO(Request.Url.AbsolutePath, findTagIDSEO.ToString(), parameterDic);
            if (data == null)
                data = model.serviceBLL.SEOBLL.Read("2", findTagIDSEO.ToString(), parameterDic);
            if (data != null)
            {
                ViewData["test"] = data[1];
                ViewData["h1"] = string.IsNullOrWhiteSpace(data[0]) ? ViewData["h1"] : data[0];
                ViewData["webTitle"] = string.IsNullOrWhiteSpace(data[1]) ? ViewData["webTitle"] : data[1];

                ViewData["webKeyWord"] = string.IsNullOrWhiteSpace(data[2]) ? ViewData["webKeyWord"] : data[2];
                ViewData["webDescription"] = string.IsNullOrWhiteSpace(data[3]) ? ViewData["webDescription"] : data[3];
            }
            string viewName = "list";
            // Views are chosen in this order: the tree under 38 (ZhuTi for 38 itself, ZhuTiList
            // otherwise), then a bare d segment, then a bare z segment, then a negative top id.
            if (toptagid == 38)
            {
                if (tagID == 38)
                    viewName = "ZhuTi";
                else
                    viewName = "ZhuTiList";
            }
            else if (dayRegex.IsMatch(parameter))
            {
                viewName = "DayList";
            }
            else if (zdRegex.IsMatch(parameter))//特殊浏览页面
            {
                // A bare z segment replaces tagID with zdTagID, so the shop override below tests
                // that tag instead.
                ViewData["tagID"] = zdTagID;
                tagID = zdTagID;
                viewName = "ZhuTiList";
            }
            else if (toptagid < 0)
            {
                viewName = "404";
            }
            // The first ViewTagIDs entry equal to tagID or ztTagID ends the scan. Its pinyin-named
            // view is used only if that aspx exists under the shop's ViewDir; otherwise the view
            // chosen earlier stays.
            if (model.ShopEntity.ViewTagIDs != null)
            {
                for (int i = 0; i < model.ShopEntity.ViewTagIDs.Length; i++)
                {
                    if (model.ShopEntity.ViewTagIDs[i] == tagID && tagID > 0)
                    {//优先第二层tag                         
                        if (System.IO.File.Exists(Server.MapPath(string.Format("~/Views/Front/{0}/Line/{1}.aspx", model.ShopEntity.ViewDir, TagEntity.Get(tagID).PinYin))))
                        {
                            viewName = TagEntity.Get(tagID).PinYin;
                        }
                        break;
                    }
                    else if (model.ShopEntity.ViewTagIDs[i] == ztTagID && ztTagID > 0)
                    {
                        if (System.IO.File.Exists(Server.MapPath(string.Format("~/Views/Front/{0}/Line/{1}.aspx", model.ShopEntity.ViewDir, TagEntity.Get(ztTagID).PinYin))))
                        {
                            viewName = TagEntity.Get(ztTagID).PinYin;
                        }
                        break;
                    }
                }
            }
            return View(viewName, model);
        }
        /// <summary>
        /// Lists the latest 100 lines for a tag found by pinyin. "zhoubian" is fixed to tag 458
        /// with no lookup, and an unknown pinyin gives a 404.
        /// </summary>
        [CompressFilter]
        public ActionResult Plan(string TagPinYin)
        {
            ViewModel<DataTable> model = GetModel<DataTable>();
            if (model.ShopEntity == null)
                return null;

            //根据Tag查出最新的100条行程进行展示
            if (TagPinYin == "zhoubian")
            {
                ViewData["name"] = "周边";
                ViewData["tagID"] = "458";
                model.Data = model.serviceBLL.LineBLL.ListTopByTag("100", "458", null, null, null, null);
            }
            else
            {
                TagEntity tag = TagEntity.Get(TagPinYin);
                if (tag == null)
                {
                    return this.View404("");
                }
                ViewData["name"] = tag.TagName;
                ViewData["tagID"] = tag.TagID;
                model.Data = model.serviceBLL.LineBLL.ListTopByTag("100", tag.TagID.ToString(), null, null, null, null);
            }
            return View(model);
        }

        /// <summary>
        /// Splits on '-' and reads segments in a fixed order: tag, day, price, theme, zd, dates,
        /// each optional. A segment that fails its regex is not consumed and is tried against the
        /// next slot; any leftover segments are ignored. Slots are 0 tag, 1 day, 2 price, 3 theme,
        /// 4 and 5 dates, 6 zd, each defaulting to -1. If no tag is named "all", "all-d3-z12" gives
        /// {0,3,-1,-1,-1,-1,12}.
        /// </summary>
        private int[] AnalyzeParameter(string parameter)
        {
            int[] num = new int[] { -1, -1, -1, -1, -1, -1, -1 };
            string[] pue = parameter.Split('-');
            int i = 0;

            if (pue.Length > i)
            {
                string tagStr = pue[i];
                if (tagRegex.IsMatch(tagStr))
                {
                    TagEntity tag = Config.GetTagEntity(tagStr);
                    if (tag != null)
                    {
                        num[0] = tag.TagID;
                    }
                    else if (tagStr.ToLower() == "all")
                    {
                        num[0] = 0;
                    }
                    // A tag word that matches the regex is consumed even when it is unknown and
                    // not "all"; slot 0 then stays -1.
                    i++;
                }
            }
            if (pue.Length > i)
            {
                string dayStr = pue[i];
                if (dayRegex.IsMatch(dayStr))
                {
                    num[1] = int.Parse(dayStr.TrimStart('d'));
                    i++;
                }
            }
            if (pue.Length > i)
            {
                string priceStr = pue[i];
                if (priceRegex.IsMatch(priceStr))
                {
                    num[2] = int.Parse(priceStr.TrimStart('p'));
                    i++;
                }
            }
            if (pue.Length > i)
            {
                string themeStr = pue[i];
                if (tagRegex.IsMatch(themeStr))
                {
                    // If GetTagEntity returns null here, reading TagID throws, and List turns that
                    // into a 404.
                    num[3] = Config.GetTagEntity(themeStr).TagID;
                    i++;
                }
            }
            if (pue.Length > i)
            {
                string zdStr = pue[i];
                if (zdRegex.IsMatch(zdStr))
                {
                    num[6] = int.Parse(zdStr.TrimStart('z'));
                    i++;
                }
            }
            if (pue.Length > i)
            {
                string dateStr = pue[i];
                if (dateRegex.IsMatch(dateStr))
                {
                    string[] goOffDate = dateStr.Split('_');
                    // Eight-digit dates fit in an int and are kept as yyyyMMdd numbers. List
                    // parses them back into DateTime values.
                    num[4] = Convert.ToInt32(goOffDate[0]);
                    num[5] = Convert.ToInt32(goOffDate[1]);
                    i++;
                }
            }
            return num;
        }

        [CompressFilter]
        public ActionResult Show(int lineID)
        {
            ViewModel<DataSet> model = GetModel<DataSet>();
            if (model.ShopEntity == null)
                return null;
            //处理子功能
            string action = RequestParameter.QueryString("action");
            // Writes DatePrice rows as JSON for a month that matches monthRegex. Any other month
            // value gets an empty response.
            if (action == "dataprice")
            {
                Response.ContentType = "text/html";
                Response.Charset = "utf-8";
                string month = RequestParameter.QueryString("month");

                if (monthRegex.IsMatch(month))
                {
                    DataTable dt = model.serviceBLL.LineBLL.DatePrice(lineID.ToString(), month, 2);
                    Response.Write(Obrobex.Function.WebUI.ToJson(dt));
                }
                return null;
            }
            else if (action == "ListMonthMinPrice")
            {
                Response.ContentType = "text/html";
                Response.Charset = "utf-8";
                string month = RequestParameter.QueryString("month");
                // Passes the month and the value 5 straight to ListMonthMinPrice and writes the
                // rows as JSON.
                DataTable dt = model.serviceBLL.LineBLL.ListMonthMinPrice(lineID.ToString(), month, 5);
                Response.Write(Obrobex.Function.WebUI.ToJson(dt));
                return null;
            }
            else if (action == "SendMain")
            {
                Response.ContentType = "text/html";
                Response.Charset = "utf-8";

                // Mails the line's print page. A relative print URL is made absolute on the
                // current host before it is fetched.
                string url = model.ShopUrl.LinePrint("0", lineID.ToString());
                if (!url.StartsWith("http://"))
                {
                    url = "http://" + Request.Url.Authority + url;
                }

                string html = Obrobex.Function.NetOP.AubOrgCnGetUrltoHtml(url, Encoding.UTF8);
                if (string.IsNullOrEmpty(html))
                {
                    // If the fetch returns no HTML, the URL itself is written back instead of a
                    // mail result.
                    Response.Write(url);
                    return null;
                }
                // Removing line breaks first lets the lazy .+? span text that was on several
                // lines, because . does not match \n by default. Only the part between the
                // printbegine and printend markers is mailed.
                html = StringOP.ExecuteRegReplace(html, "\r|\n|\t", "");
                html = StringOP.GetRegValue(@"<!--printbegine-->(.+?)<!--printend-->", html, "1");
                //邮件标题用线路名称
                string title = ReadTableField.GetStringT1Row(model.serviceBLL.LineBLL.Read(lineID.ToString()), "LTitle");
                Response.Write(ObneBex.Front.Web.Controllers.Help.MailSend.SendMail(title, html, HttpContext.Request.QueryString["email"], true));
                return null;
            }
            /*------------*/
            model.Data = model.serviceBLL.LineBLL.ReadAllInfo(lineID.ToString());
            // A line id with no L_Line row gives a 404.
            if (model.Data.Tables["L_Line"].Rows.Count == 0)
            {
                return this.View404("");
            }
            DataTable goOffDateTable = model.serviceBLL.LineBLL.GetGoOffDateList(lineID.ToString(), "1");
            // Takes the first departure date, or the current time if there is none, formatted
            // yyyy-M-d without zero padding.
            ViewData["GoOffDate"] = ReadTableField.GetDateTimeT1Row(goOffDateTable, "GoOffDate", DateTime.Now).ToString("yyyy-M-d");
            model.serviceBLL.LineBLL.AddLineAlready(lineID.ToString());
            //统计国内外
            int tagID = ReadTableField.GetInt(model.Data.Tables["L_Line"].Rows[0]["mainTagID"]);
            //给国内出境打标签
            if (tagID > 0)
            {
                TagEntity tag = TagEntity.Get(tagID);
                // Climbs up to five levels from the main tag. Meeting tag 433 while it still has a
                // parent records "cj"; reaching a top-level tag, or a null tag, records "gn". A
                // main tag of 0 or less records nothing.
                for (int j = 0; j < 5; j++)//预先完成搜索，已知路由最多只有两层
                {
                    if (tag != null && tag.TopTagID > 0)//非顶级
                    {
                        if (tag.TagID == 433)
                        {//出境游
                            model.serviceBLL.AnalysisBLL.TongJi(this.GetClientID(), "ll", "cj", lineID.ToString());
                            break;
                        }
                        else
                            tag = TagEntity.Get(tag.TopTagID);
                    }
                    else
                    {//国内
                        model.serviceBLL.AnalysisBLL.TongJi(this.GetClientID(), "ll", "gn", lineID.ToString());
                        break;
                    }
                }
            }
            // The line's ShowView column names its view, defaulting to Show.
            string viewName = ReadTableField.GetStringT1Row(model.Data.Tables["L_Line"], "ShowView", "Show");
            return View(viewName, model);
        }

        [CompressFilter]
        public ActionResult Print(int lineID)
        {
            ViewModel<DataSet> model = GetModel<DataSet>();
            if (model.ShopEntity == null)
                return null;
            model.Data = model.serviceBLL.LineBLL.ReadAllInfo(lineID.ToString());
            if (model.Data.Tables["L_Line"].Rows.Count == 0)
            {
                return this.View404("");
            }
            // A non-empty template query value switches to the printzx view; otherwise the default
            // Print view is used.
            if (RequestParameter.QueryString("template") != "")
            {

                return View("printzx", model);
            }
            else
                return View(model);
        }

        /// <summary>
        /// Redirects through GoUrl301 to the ZhuTi URL built from the same parameter, then returns
        /// null.
        /// </summary>
        [CompressFilter]
        public ActionResult ZhuTiList(string startCity, string parameter, int page)
        {
            ViewModel<DataTable> model = GetModel<DataTable>();
            if (model.ShopEntity == null)
                return null;
            GoUrl301(model.ShopUrl.ZhuTi(parameter));
            return null;
         
        }
        /*-------------------------------------------*/
        [CompressFilter]
        public ActionResult Search(string startCity)
        {
            // Strips and converts the keyword, then tries, in order: the tongji logging call, a
            // stored redirect for the keyword, a redirect to a matching tag's page, and finally a
            // paged keyword search.
            ViewModel<DataTable> model = GetModel<DataTable>();
            if (model.ShopEntity == null)
                return null;
            //本地出发城市检测
            if (model.RequestDomain == "www.travelsite.example" || model.RequestDomain == "m.travelsite.example")
            { }
            else
            {
                //分站点出发城市检测
                if (!string.IsNullOrEmpty(startCity))
                {
                    // Outside the two hard-coded domains any start city is refused with a 404. On
                    // those two domains the start city is not checked.
                    return View404("出发城市错误");
                } 
            }
            string kw = RequestParameter.QueryString("kw", "");
            string page = RequestParameter.QueryString("page", "1");
            // Quotes, dashes, parentheses and angle brackets are removed before kw is shown or
            // queried.
            kw = kw.Replace("'", "").Replace("-", "").Replace("(", "").Replace(")", "").
                Replace("\"", "").Replace("<", "").Replace(">", "");
            // The view echoes the stripped keyword; the traditional-to-simplified conversion below
            // applies only to lookups and queries.
            ViewData["kw"] = kw;
            EncodeRobert encode = new EncodeRobert();
            kw = encode.SCTCConvert(ConvertType.Traditional, ConvertType.Simplified, kw);

            if (!intRegex.IsMatch(page))
                return View404("");
            TagEntity findTag = TagEntity.Get(kw);
            // IndexOf > 0 retries without 旅游 only when it appears after the first character. For
            // example, "X旅游" is retried as "X", but a keyword starting with 旅游 is not.
            if (findTag == null && kw.IndexOf("旅游")>0)
            {
                string rkw = kw;
                rkw = rkw.Replace("旅游", "");
                if (!string.IsNullOrWhiteSpace(rkw))
                {
                    findTag = TagEntity.Get(rkw);
                }
            }
            string url = "";
            if (findTag != null)
            {
                // A tag outside family 12 that has at least one line gets UpdateTagOrderIDandDepth
                // with depth 2.
                if (findTag.TFID != 12
                    && model.serviceBLL.LineBLL.ListTopByTagALL("1","1", findTag.TagID.ToString(),"", "", "", "").Rows.Count > 0)
                {
                    model.serviceBLL.TagBLL.UpdateTagOrderIDandDepth(findTag.TagID.ToString(), 2);
                }
                // A family-7 tag leads to its theme page; any other tag leads to the line list for
                // its pinyin.
                if (findTag.TFID == 7)
                {
                    url = model.ShopUrl.ZhuTi(findTag.PinYin);
                }
                else
                {
                    url = model.ShopUrl.LineList(findTag.PinYin, 0, 0, "", 1, "");
                }
            }

            string acttion = RequestParameter.QueryString("a", "").ToLower();

            // Runs only on page 1 with a non-empty keyword. It records the keyword and the
            // resolved URL, writes "True" and skips everything below.
            if (!string.IsNullOrWhiteSpace(acttion) && page == "1" &&
              !string.IsNullOrWhiteSpace(kw))
            {
                switch (acttion)
                {
                    case "tongji":
                        model.serviceBLL.AnalysisBLL.Search(kw.Trim(), url);
                        Response.Write("True");
                        return null;
                }
            }
            if (!string.IsNullOrWhiteSpace(kw))
            {
                DataTable goToUrl = model.serviceBLL.AnalysisBLL.ReadSearchNum("", kw);
                if (goToUrl.Rows.Count > 0 && !string.IsNullOrWhiteSpace(ReadTableField.GetStringT1Row(goToUrl, "GoToUrl")))
                {
                    // Compares the stored target with the decoded raw URL, ignoring case and
                    // trailing slashes, so a page already at its target does not redirect to
                    // itself.
                    if (HttpContext.Server.UrlDecode(Request.RawUrl.ToString()).TrimEnd('/').ToLower() !=
                        ReadTableField.GetStringT1Row(goToUrl, "GoToUrl").TrimEnd('/').ToLower())
                    {
                        GoUrl301(ReadTableField.GetStringT1Row(goToUrl, "GoToUrl"));
                        return null;
                    }
                }
            }

            // A tag redirect happens only when no stored redirect was taken.
            if (!string.IsNullOrWhiteSpace(url))
            {
                GoUrl301(url);
                return null;
            }

            // Table 0, row 0, column 1 holds the total record count; table 1, when present, holds
            // the page's rows.
            DataSet ds = model.serviceBLL.LineBLL.ListPage(model.ShopEntity.LinePageSize.ToString(),
                    page, "", kw, "", "", "", "", "", "", "", "", "", "");
            if (ds.Tables.Count >= 2)
                model.Data = ds.Tables[1];
            int totalRecord = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            ViewData["TotalRecord"] = totalRecord;
            string search_Url = model.ShopUrl.Search(kw, "1");

            // pagestr pages by the shop's LinePageSize, while pagestr2 and pagestr3 assume 20 rows
            // per page.
            string pageStr = Help.WebUI.Pagination(search_Url + "&page={0}", search_Url,
                int.Parse(page), model.ShopEntity.LinePageSize, totalRecord, 3);
            ViewData["pagestr2"] = Help.WebUI.PaginationUpOrDown((search_Url.TrimEnd('/')) + @"/{0}"+ base.Request.Url.Query, search_Url+ base.Request.Url.Query, Convert.ToInt32(page), 20, totalRecord);
            ViewData["pagestr3"] = Help.WebUI.Pagination(search_Url + "&page={0}", search_Url,
                int.Parse(page), 20, totalRecord, 3);
            ViewData["pagestr"] = pageStr;
            return View(model);
        }

        [CompressFilter]
        public ActionResult ZhouBian(string startCity)
        {
            // An IsIndex shop requires startCity to be exactly "chongqing" and stores it on the
            // model. Any other shop rejects every non-empty startCity.
            ViewModel model = GetModel();
            if (model.ShopEntity == null)
                return null;

            //重庆
            if (model.ShopEntity.IsIndex)
            {
                if (startCity != "chongqing")
                {
                    return View404("出发城市错误");
                }
                model.StartCity = startCity;
            }
            else
            {
                //分站点出发城市检测
                if (!string.IsNullOrEmpty(startCity))
                {
                    return View404("出发城市错误");
                }
            }
            return View(model);
        }
        [CompressFilter]
        public ActionResult ZhuTi(string startCity)
        {
            // Applies the same start-city rules as ZhouBian before rendering the theme view.
            ViewModel model = GetModel();
            if (model.ShopEntity == null)
                return null;

            //重庆
            if (model.ShopEntity.IsIndex)
            {
                if (startCity != "chongqing")
                {
                    return View404("出发城市错误");
                }
                model.StartCity = startCity;
            }
            else
            {
                //分站点出发城市检测
                if (!string.IsNullOrEmpty(startCity))
                {
                    return View404("出发城市错误");
                }
            }
            return View(model);
        }
        //辅助功能/Line/Line/GetJson?{1}&CityID={2}&pageSize={3}&pageIndex={4}&kw={5}&tagStr={6}&page_tloc={7}","
        [CompressFilter]
        public ActionResult GetJson()
        {
            ViewModel<DataSet> model = GetModel<DataSet>();
            if (model.ShopEntity == null)
                return null;
            // The action value is lowercased, so matching "linelist" and "comment" ignores case.
            string action = RequestParameter.QueryString("action", "").ToLower();
            string cityID = RequestParameter.QueryString("CityID");
            string pageIndex = RequestParameter.QueryString("pageIndex", "1");

            // Writes list HTML built by LineListHtml. If ListPage returns fewer than two tables,
            // the response stays empty.
            if (action == "linelist")//天天购物使用
            {
                string pageSize = RequestParameter.QueryString("pageSize", "20");
                string tagID = RequestParameter.QueryString("tagID");
                string ztTagIDStr = RequestParameter.QueryString("ztTagIDStr");
                string kw = RequestParameter.QueryString("kw");
                string dayStr = RequestParameter.QueryString("dayStr");
                string startPrice = RequestParameter.QueryString("startPrice");
                string endPrice = RequestParameter.QueryString("endPrice");
                string goGoOffDate = RequestParameter.QueryString("goGoOffDate");
                string toGoOffDate = RequestParameter.QueryString("toGoOffDate");

                DataSet ds = model.serviceBLL.LineBLL.ListPage(pageSize, pageIndex, cityID, kw, tagID.ToString(), ztTagIDStr,
dayStr, "", "", startPrice, endPrice, "", goGoOffDate, toGoOffDate);
                if (ds.Tables.Count >= 2)
                    Response.Write(Help.WebUI.LineListHtml(ds.Tables[1], model));
            }
            else if (action == "comment")
            {
                // Comments from addresses that IsInteriorIP flags get "0" and are not saved.
                if (model.serviceBLL.AnalysisBLL.IsInteriorIP(Request.UserHostAddress))
                {//屏蔽内网IP评论
                    Response.Write("0");
                    return null;
                }
                string lineID = RequestParameter.QueryString("LineID", "");
                string isPraise = RequestParameter.QueryString("IsPraise", "");
                // The remark comes from the form body and the other values from the query. The
                // caller's address is attached as IP before SaveComment, whose result is written
                // back.
                string remark = RequestParameter.Form("remark", "");
                NameValueCollection data = new NameValueCollection();
                data["LineID"] = lineID;
                data["IsPraise"] = isPraise;
                data["remark"] = remark;
                data["IP"] = Request.UserHostAddress;
                Response.Write(model.serviceBLL.LineBLL.SaveComment(data));
            }
            else
            {
                // With any other action, writes five lines of the requested page for the city as
                // JSON from table 1.
                DataSet ds = model.serviceBLL.LineBLL.ListPage("5", pageIndex, cityID, "", "", "",
               "", "", "", "", "", "", "", "");
                DataTable dt = ds.Tables[1];
                Response.Write(Obrobex.Function.WebUI.ToJson(dt));
            }
            return null;
        }
    }
}
