/*
 * Builds front-site page addresses as strings, mostly by appending fixed path segments, slugs and
 * hyphen-separated filters to the base address passed to the constructor. Two static addresses
 * read from WebConfig, the desktop and mobile site home pages, serve site-wide links, and the shop
 * lookups turn a shop number into that shop's own domain. Instances also carry StartCity, which
 * several line, topic and search builders insert as a path segment, and IsMobile, which chooses
 * mobile addresses in the detail, article and guest book builders. Both are read at call time, so
 * set them before building links.
 */
using System;


using Obrobex.DBUtility;
using ObneBex.Front.COM;

namespace ObneBex.Front.Web.Controllers
{
    /// <summary>
    /// 店铺Url助手类，首页和二级页不一样了，需要一个类来处理URL
    /// </summary>
    public class ShopUrl
    {
        /// <summary>
        /// 默认的网站的首页
        /// </summary>
        public static string WebIndexUrl = WebConfig.WebIndexUrl;
        /// <summary>
        /// 移动端首页，后面也要带/
        /// </summary>
        public static string mobileIndexUrl = WebConfig.MobileIndexUrl;

        /// <summary>
        /// 获取指定店铺的门户首页地址，即店铺域名
        /// </summary>
        /// <param name="shopID">商户编号</param>
        /// <returns></returns>
        public static string GetShopUrl(object shopID)
        {
            // Converts shopID with GetInt and loads the shop on every call. Being static, it can
            // be used without a ShopUrl instance.
            ShopEntity shopEn = ShopEntity.Get(shopID.GetInt());
            // Prefixes the http scheme and ends with a slash, so callers can append relative paths
            // such as xianlu/ directly.
            return "http://" + shopEn.ShopDomain + "/";
        }
        /// <summary>
        /// 获取指定店铺的移动门户首页地址
        /// 如果存在移动域名，则直接返回域名地址
        /// 如果不存在移动域名，则返回移动端首页
        /// </summary>
        /// <param name="shopID">商户编号</param>
        /// <returns></returns>
        public string GetShopMobileUrl(object shopID)
        {
            ShopEntity shopEn = ShopEntity.Get(shopID.GetInt());
            string domain = shopEn.MobileDomain;
            // A null or empty mobile domain falls back to the shared mobile home page, so links
            // still resolve for shops without a mobile site. Otherwise the result has the same
            // scheme-and-slash shape as GetShopUrl.
            if (string.IsNullOrEmpty(domain))
            {
                return mobileIndexUrl;
            }
            return "http://" + domain + "/";
        }
        /// <summary>
        /// Base that almost every builder starts from. The constructor replaces this initial value
        /// with the address it is given. Builders append segments without adding a separator, so
        /// the value must end with a slash.
        /// </summary>
        private string shopIndexUrl = WebConfig.WebIndexUrl;

        /// <summary>
        /// Read by the line, article and guest book builders to choose mobile over desktop
        /// addresses. Set it before calling them.
        /// </summary>
        public bool IsMobile = false;

        /// <summary>
        ///  客户的门户或分站的首页
        /// </summary>
        /// <param name="indexUrl">首页地址，以 / 结尾</param>
        public ShopUrl(string indexUrl)
        {
            shopIndexUrl = indexUrl;
        }
        /// <summary>
        /// 出发城市，拼接在首页地址之后
        /// </summary>
        public string StartCity = string.Empty;
        /// <summary>
        /// 分站的首页
        /// </summary>
        /// <param name="view">结尾</param>
        /// <returns></returns>
        public string Index(string view = null)
        {
            // String.Format turns a null view into an empty string, so Index() returns the base
            // address unchanged.
            return string.Format("{0}{1}", shopIndexUrl, view);
        }
        //线路板块

        /// <summary>
        /// 出境游线路首页
        /// </summary>
        /// <returns></returns>
        public string ChuJing()
        {
            // Goes through LineList with zero day, zero price and page 1, none of which add a
            // segment. The result is base + [StartCity/] + xianlu/chujing.
            return LineList("chujing", 0, 0, "", 1);
        }
        /// <summary>
        /// 国内游线路首页
        /// </summary>
        /// <returns></returns>
        public string GuoNei()
        {
            // Same shape as ChuJing, with guonei as the slug.
            return LineList("guonei", 0, 0, "", 1);
        }
        /// <summary>
        /// 周边游线路首页
        /// </summary>
        /// <returns></returns>
        public string ZhouBian()
        {
            string result = shopIndexUrl;
            if (!string.IsNullOrEmpty(StartCity))
            {
                result = result + StartCity + "/";
            }
            // Unlike ChuJing and GuoNei, there is no xianlu/ segment. With StartCity cq the result
            // is base + cq/zhoubian.
            result = result + "zhoubian";
            return result;
        }

        /// <summary>
        /// 安全支付介绍
        /// </summary>
        /// <returns></returns>
        public string Pay()
        {
            // Pay and Member ignore StartCity and hang directly off the base address.
            return shopIndexUrl + "pay";
        }
        /// <summary>
        /// 会员中心
        /// </summary>
        /// <returns></returns>
        public string Member()
        {
            return shopIndexUrl + "member/index";
        }

        public string ZhuTi()
        {
            // Delegates with the fixed slug zhuti, giving base + [StartCity/] + xianlu/zhuti.
            return ZhuTi("zhuti");
        }

        /// <summary>
        /// 特价线路
        /// </summary>
        /// <returns></returns>
        public string Special()
        {
            // Special and SanXia use fixed paths and ignore StartCity.
            string result = shopIndexUrl + "tejia";
            return result;
        }

        /// <summary>
        /// 三峡线路
        /// </summary>
        /// <returns></returns>
        public string SanXia()
        {
            string result = shopIndexUrl + "xianlu/sanxia";
            return result;
        }

        /// <summary>
        /// 主题精选列表
        /// </summary>
        /// <param name="zhuTiPinYin"></param>
        /// <returns></returns>
        public string ZhuTi(string zhuTiPinYin)
        {
            string result = shopIndexUrl;
            if (!string.IsNullOrEmpty(StartCity))
            {
                result = result + StartCity + "/";
            }
            result = result + "xianlu";
            // An empty slug leaves the path as xianlu with no trailing slash. Otherwise the slug
            // follows after a slash.
            if (!string.IsNullOrEmpty(zhuTiPinYin))
            {
                result = result + "/" + zhuTiPinYin;
            }
            return result;
            
        }
        /// <summary>
        /// 跨境自驾游
        /// </summary>
        /// <param name="JingDianPinYin"></param>
        /// <param name="ZhuTiPinYin"></param>
        /// <returns></returns>
        public string Navigation(string JingDianPinYin, string ZhuTiPinYin)
        {
            string url = string.Format("{0}navigation/", shopIndexUrl); 
            if (!string.IsNullOrWhiteSpace(JingDianPinYin))
            {
                url += JingDianPinYin + "-";
            }
            if (!string.IsNullOrWhiteSpace(ZhuTiPinYin))
            {
                url += ZhuTiPinYin + "-";
            }
            // Each present part is followed by a hyphen, and trailing hyphens are then trimmed: a
            // and b give navigation/a-b-, then navigation/a-b. With both parts blank, navigation/
            // loses its slash and becomes navigation.
            url = url.TrimEnd('-').TrimEnd('/');
            // The .html suffix is added only when at least one part was present, so the bare
            // navigation address has no extension.
            if (!string.IsNullOrWhiteSpace(JingDianPinYin) || !string.IsNullOrWhiteSpace(ZhuTiPinYin))
            {
                url += ".html";
            }
            return url;
        }
        /// <summary>
        /// 线路列表
        /// </summary>
        /// <param name="jdPinYin">景点的拼音名称</param>
        /// <param name="day">线路天数</param>
        /// <param name="price">线路价格</param>
        /// <param name="ztPinYin">专题，主题变量</param>
        /// <param name="page">当前页</param>
        /// <returns></returns>
        public string LineList(string jdPinYin, int day, int price, string ztPinYin, int page, string GoOffDate = "")
        {
            // Takes the start city from the StartCity field and leaves zdID at 0, so no -z segment
            // is added.
            return LineList(this.StartCity , jdPinYin, day, price, ztPinYin, page, GoOffDate);
        }

        /// <summary>
        /// “行程计划”页面URL
        /// </summary>
        /// <param name="jdPinYin">景点的拼音名称</param>
        /// <returns></returns>
        public string LinePlan(string jdPinYin)
        {
            // Neither StartCity nor an empty jdPinYin is checked; an empty slug yields base +
            // plan/.
            string url = shopIndexUrl + "plan/" + jdPinYin;
            return url;
        }
        /// <summary>
        /// 线路列表
        /// </summary>
        /// <param name="jdPinYin">景点的拼音名称</param>
        /// <param name="day">线路天数</param>
        /// <param name="price">线路价格</param>
        /// <param name="ztPinYin">专题，主题变量</param>
        /// <param name="page">当前页</param>
        /// <returns></returns>
        public string LineList(string startCity, string jdPinYin, int day, int price, string ztPinYin, int page, string GoOffDate = "",int zdID =0)
        {
            string result = shopIndexUrl;
            // An empty startCity adds nothing; otherwise the city comes before xianlu/ as its own
            // path segment.
            if (!string.IsNullOrEmpty(startCity))
            {
                result = result + startCity + "/";
            }
            result = result + "xianlu/";

            if (!string.IsNullOrWhiteSpace(jdPinYin) )
            {
                result += jdPinYin;
            }


            // Filters are appended in a fixed order (day, price, topic, zdID, date), each behind a
            // hyphen and only when set. Zero or negative numbers count as unset. The hyphen is
            // added even when jdPinYin is empty, so day 3 alone gives xianlu/-d3.
            if (day > 0)
            {
                result = result + "-d" + day.ToString();
            }
            if (price > 0)
            {
                result = result + "-p" + price.ToString();
            }
            if (!string.IsNullOrEmpty(ztPinYin))
            {
                result = result + "-" + ztPinYin;
            }
            if (zdID > 0)
            {
                result = result + "-z" + zdID.ToString();
            }
            if (!string.IsNullOrWhiteSpace(GoOffDate))
            {
                result = result + "-" + GoOffDate;
            }
            // Page 1 or lower adds nothing, so the first page has no page segment. For example,
            // city cq, slug sanya, day 5, price 3000 and page 2 give base +
            // cq/xianlu/sanya-d5-p3000/2.
            if (page > 1)
            {
                result = result + "/" + page.ToString();
            }
            return result;
        }

        /// <summary>
        /// 线路列表按照天数筛选
        /// </summary>
        /// <param name="day">线路天数</param>
        /// <param name="page">当前页</param>
        /// <returns></returns>
        public string LineListByDay(int day, int page = 1)
        {
            string result = shopIndexUrl;
            result = result + "xianlu/";
            // Unlike LineList, there is no StartCity prefix and no hyphen before the day, so day 4
            // and page 2 give base + xianlu/d4/2. Day 0 leaves xianlu/ with its trailing slash.
            if (day > 0)
            {
                result = result + "d" + day.ToString();
            }
            if (page > 1)
            {
                result = result + "/" + page.ToString();
            }
            return result;
            
        }
        /// <summary>
        /// 线路列表按专题筛选
        /// </summary>
        /// <param name="zdTagID">专题编号</param>
        /// <param name="page">当前页</param>
        /// <returns></returns>
        public string LineListByZD(int zdTagID, int page = 1)
        {
            string result = shopIndexUrl;
            result = result + "xianlu/";
            // Same layout as LineListByDay with a z prefix: tag 12 and page 1 give base +
            // xianlu/z12.
            if (zdTagID > 0)
            {
                result = result + "z" + zdTagID.ToString();
            }
            if (page > 1)
            {
                result = result + "/" + page.ToString();
            }
            return result;

        }
        #region 产品详细部分
        /// <summary>
        /// 线路内宿详细信息页
        /// </summary>
        /// <param name="urlTypeID"></param>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public string LineShow(object urlTypeID, object lineID)
        {
            // Passes no shop, so a urlTypeID other than 1 resolves against this instance's base
            // address rather than a shop domain.
            return LineShow(null, urlTypeID, lineID);
        }
        /// <summary>
        /// 线路内宿详细信息页
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public string LineShow(object shopID, object urlTypeID, object lineID)
        {
            
            // urlTypeID 1 is handled first and returns a site-wide address, mobile or desktop
            // according to IsMobile. Any other value falls through the empty branch to the shop
            // check below.
            int urlType = urlTypeID.GetInt();
            if (urlType != 1)
            {
            }
            else
            {
                
                //是展会地址
                if (IsMobile)
                {
                    return mobileIndexUrl + "xianlu/" + lineID.GetString();
                }
                else
                {
                    return WebIndexUrl + "xianlu/" + lineID.GetString();
                }
            }
            // With no shop (null, or DBNull from a data row), the link uses this instance's base.
            // Otherwise the shop's own domain is looked up, using the mobile domain when IsMobile
            // is set.
            if (shopID == null || shopID == System.DBNull.Value)
            {
                //是展会地址
                return shopIndexUrl + "xianlu/" + lineID.GetString();
            }
            else
            {
                //是跟团地址
                if (IsMobile)
                {
                    return string.Concat(GetShopMobileUrl(shopID), "xianlu/", lineID);
                }
                else
                {
                    return string.Concat(GetShopUrl(shopID), "xianlu/", lineID);
                }
                
            }
        }
        /// <summary>
        /// 线路打印地址
        /// </summary>
        /// <param name="urlTypeID"></param>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public string LinePrint(object urlTypeID, object lineID)
        {
            // As with LineShow, a missing shop sends types other than 1 to this instance's base.
            return LinePrint(null, urlTypeID, lineID);
        }
        /// <summary>
        /// 线路打印地址
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public string LinePrint(object shopID, object urlTypeID, object lineID)
        {
            // Type 1 returns the desktop print address even when IsMobile is set. IsMobile is not
            // read anywhere in this method, so shop links also use the desktop domain from
            // GetShopUrl.
            int urlType = urlTypeID.GetInt();
            if (urlType != 1)
            {
                
            }
            else
                return WebIndexUrl + "xianlu/print/" + lineID.GetString();
                
            if (shopID == null || shopID == System.DBNull.Value)
            {
                return shopIndexUrl + "xianlu/print/" + lineID.GetString();
            }
            else
            {
                return GetShopUrl(shopID) + "xianlu/print/" + lineID.GetString();
            }
            
        }
        #endregion

        #region 搜索地址
        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="kw"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public string Search(string kw, string page)
        {
            string result = shopIndexUrl;
            if (!string.IsNullOrEmpty(StartCity))
            {
                result = result + StartCity + "/";
            }
            result = result + "xianlu/?kw=" + kw;
            // Page is compared as text, and only exactly 1 is omitted. A value such as 01, or a
            // null page, still appends &page= followed by that value.
            if (page != "1")
            {
                result = result + "&page=" + page;
            }
            return result;
        }
        #endregion

        #region 文章和网站动态资讯

        #region 文档列表
        /// <summary>
        /// 文档列表
        /// </summary>
        /// <param name="classPinYin"></param>
        /// <param name="shopID"></param>
        /// <returns></returns>
        public string ArticleList(object classPinYin, string shopID = null)
        {
            // A blank or whitespace-only shopID counts as no shop, and the list hangs off this
            // instance's base as info/{class}. A shop ID switches to that shop's domain, using the
            // mobile domain when IsMobile is set.
            if (!string.IsNullOrWhiteSpace(shopID))
            {
                if (IsMobile)
                {
                    return string.Concat(GetShopMobileUrl(shopID), "info/", classPinYin);
                }
                else
                {
                    return string.Concat(GetShopUrl(shopID), "info/", classPinYin);
                }
            }
            else
                return string.Format(shopIndexUrl + "info/{0}", classPinYin);
        }
        #endregion
        #region 按照标签筛选列表
        /// <summary>
        /// 按照标签筛选列表
        /// </summary>
        /// <param name="tagPinYin"></param>
        /// <param name="classPinYin"></param>
        /// <returns></returns>
        public string ArticleTagList(object tagPinYin, object classPinYin, string shopID=null)
        {
            // The tag comes first and the class second, with no info/ segment: tag t and class c
            // give base + t/c.
            if (!string.IsNullOrWhiteSpace(shopID))
            {
                if (IsMobile)
                {
                    return string.Format(GetShopMobileUrl(shopID) + "{0}/{1}", tagPinYin, classPinYin);
                }
                else
                {
                    return string.Format(GetShopUrl(shopID) + "{0}/{1}", tagPinYin, classPinYin);
                }
            }
            else
                return string.Format(shopIndexUrl + "{0}/{1}", tagPinYin, classPinYin);
        }

        #endregion
        #region 详细地址
        public string ArticleShow(object urlTypeID, object articleID)
        {
            // Overload without a shop, so a urlTypeID other than 1 resolves against this
            // instance's base.
            return ArticleShow(null, urlTypeID, articleID);
            
        }
        /// <summary>
        /// 文档详细页
        /// </summary>
        /// <param name="articleID"></param>
        /// <returns></returns>
        public string ArticleShow(object shopID, object urlTypeID, object articleID)
        {
            // Same branching as LineShow with info/ in place of xianlu/. Type 1 gives the
            // site-wide mobile or desktop address; otherwise no shop uses the base, and a shop
            // uses its own domain.
            int urlType = urlTypeID.GetInt();
            if (urlType != 1)
            {
            }
            else
            {
                //是展会地址
                if (IsMobile)
                {
                    return mobileIndexUrl + "info/" + articleID.GetString();
                }
                else
                {
                    return WebIndexUrl + "info/" + articleID.GetString();
                }
            }

            if (shopID == null || shopID == DBNull.Value)
            {
                return string.Format(shopIndexUrl + "info/{0}", articleID);
            }
            else
            {
                //是跟团地址
                if (IsMobile)
                {
                    return string.Concat(GetShopMobileUrl(shopID), "info/", articleID);
                }
                else
                {
                    return string.Concat(GetShopUrl(shopID), "info/", articleID);
                }
            }
        }
        #endregion
        #endregion

        #region 员工留言地址

        #region 员工留言列表
        /// <summary>
        /// 留言列表
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public string GuestBookList(object page, string shopID=null)
        {
            // The page is written after a p on every call, so page 1 gives liuyan/p1. A blank
            // shopID means no shop, as in ArticleList.
            if (!string.IsNullOrWhiteSpace(shopID))
            {
                if (IsMobile)
                {
                    return  string.Format (GetShopMobileUrl(shopID)+"liuyan/p{0}", page);
                }
                else
                {
                    return string.Format(GetShopUrl(shopID) + "liuyan/p{0}", page);
                }
            }
            else
            {
                return string.Format(shopIndexUrl + "liuyan/p{0}", page);
            }
        }
        #endregion

        #region 员工留言列表
        /// <summary>
        /// 留言列表
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public string GuestBookTagList(object tagPinYin, int page, string shopID = null)
        {
            // Page 1 or lower drops the page part entirely (tag/liuyan). Higher pages add it
            // without a p: tag t and page 3 give t/liuyan/3.
            if (page > 1)
            {
                if (!string.IsNullOrWhiteSpace(shopID))
                {
                    if (IsMobile)
                    {
                        return string.Format(GetShopMobileUrl(shopID) + "{0}/liuyan/{1}", tagPinYin, page);
                    }
                    else
                    {
                        return string.Format(GetShopUrl(shopID) + "{0}/liuyan/{1}", tagPinYin, page);
                    }
                }
                else
                {
                    return string.Format(shopIndexUrl + "{0}/liuyan/{1}", tagPinYin, page);
                }
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(shopID))
                {
                    if (IsMobile)
                    {
                        return string.Format(GetShopMobileUrl(shopID) + "{0}/liuyan", tagPinYin);
                    }
                    else
                    {
                        return string.Format(GetShopUrl(shopID) + "{0}/liuyan", tagPinYin);
                    }
                }
                else
                {
                    return string.Format(shopIndexUrl + "{0}/liuyan", tagPinYin);
                }
            }
        }
        #endregion

        #region 员工留言详细
        /// <summary>
        /// 留言详细
        /// </summary>
        /// <param name="gbID"></param>
        /// <returns></returns>
        public string GuestBookShow(object gbID)
        {
            // No shop is given, so the detail hangs off this instance's base.
            return GuestBookShow(null, gbID);
            
        }
        /// <summary>
        /// 留言详细
        /// </summary>
        /// <param name="gbID"></param>
        /// <returns></returns>
        public string GuestBookShow(object shopID, object gbID)
        {
            // Detail addresses are liuyan/{id} with no p, which keeps them apart from
            // GuestBookList's liuyan/p{page}. Here a missing shop is detected by null or DBNull,
            // while the list builders test a blank string.
            if (shopID == null || shopID == System.DBNull.Value)
            {
                return string.Format(shopIndexUrl + "liuyan/{0}", gbID);
            }
            else
            {
                if (IsMobile)
                {
                    return string.Format(GetShopMobileUrl(shopID)+"liuyan/{0}", gbID);
                }
                else
                {
                    return string.Format(GetShopUrl(shopID) + "liuyan/{0}", gbID);
                }
            }
        }
        #endregion


        #endregion

        /// <summary>
        /// 酒店列表
        /// </summary>
        /// <param name="jdPinYin"></param>
        /// <param name="starID"></param>
        /// <returns></returns>
        public string HotelList(string jdPinYin,string starID)
        {
            // A blank slug becomes all, so the list path always has a first part: no slug and star
            // 5 give base + hotel/all-s5.
            if (string.IsNullOrWhiteSpace(jdPinYin))
            {
                jdPinYin = "all";
            }
            string result = string.Format(shopIndexUrl + "hotel/{0}", jdPinYin);
            if (!string.IsNullOrEmpty(starID))
            {
                result = result + "-s" + starID;
        }
            return result;
        }

        /// <summary>
        /// 酒店详情
        /// </summary>
        /// <param name="hotelID"></param>
        /// <returns></returns>
        public string HotelShow(string hotelID)
        {
            // Shares the hotel/ prefix with HotelList, with the ID in the slug's place.
            string result = string.Format(shopIndexUrl + "hotel/{0}", hotelID);
            return result;
        }

        /// <summary>
        /// 酒店搜索
        /// </summary>
        /// <param name="kw"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public string HotelSearch(string kw, string page)
        {
            string result = shopIndexUrl;
            if (!string.IsNullOrEmpty(StartCity))
            {
                result = result + StartCity + "/";
            }
            result = result + "hotel/?kw=" + kw;

            // Same page rules as Search, under hotel/ instead of xianlu/.
            if (page != "1")
            {
                result = result + "&page=" + page;
            }
            return result;
        }

        /// <summary>
        /// 景点列表默认
        /// </summary>
        /// <returns></returns>
        public string SightsIndex()
        {
            // Ends with a slash, unlike most other list roots built here.
            string result = string.Format( shopIndexUrl + "jingdian/");
            return result;
        }

        /// <summary>
        /// 景点列表
        /// </summary>
        /// <returns></returns>
        public string SightsList(object page)
        {
            // ToString is called on page, so page must not be null. Page 1 maps to the index with
            // its trailing slash; other values give jingdian/{page}.
            if (page.ToString() == "1")
            {
                return SightsIndex();
            }
            else
            {
                string result = string.Format(shopIndexUrl + "jingdian/{0}", page);
                return result;
            }
        }

        /// <summary>
        /// 景点详情
        /// </summary>
        /// <returns></returns>
        public string SightsShow(Object pinyin)
        {
            // Uses the same jingdian/{x} shape as SightsList, so a page number and a sight slug
            // share one path position.
            string result = string.Format(shopIndexUrl + "jingdian/{0}", pinyin);
            return result;
        }

        /// <summary>
        /// 国家列表首页
        /// </summary>
        /// <returns></returns>
        public string VisaIndex()
        {
            // The configured VisaUrl is used when it is not blank; otherwise the result is base +
            // visa. Trailing slashes are trimmed from either result.
            string result = string.Format(WebConfig.VisaUrl);
            if (string.IsNullOrWhiteSpace(result))
            {
                result = string.Format(shopIndexUrl + "visa");
            }
            return result.TrimEnd('/');
        }

        /// <summary>
        /// 国家列表某地区
        /// </summary>
        /// <param name="pinyin"></param>
        /// <returns></returns>
        public string VisaArea(object pinyin)
        {
            // Adds the area as a fragment on VisaIndex, so the browser stays on the index page and
            // jumps to that anchor. When no VisaUrl is set, slug ouzhou gives base + visa#ouzhou.
            string result = string.Format(VisaIndex() +"#{0}", pinyin);
            return result;
        }
        /// <summary>
        /// 国家列表某地区,第二种形式
        /// </summary>
        /// <param name="pinyin"></param>
        /// <returns></returns>
        public string VisaArea2(object pinyin)
        {
            // Unlike VisaArea, this always uses the base address, ignores VisaUrl, and ends in
            // .aspx.
            string result = string.Format(shopIndexUrl + "visa/{0}.aspx", pinyin);
            return result;
        }
        /// <summary>
        /// 某国家的详情
        /// </summary>
        /// <param name="pinyin"></param>
        /// <returns></returns>
        public string VisaCountry(object pinyin)
        {
            // VisaCountry and VisaShow build the same visa/{x} shape, so a country slug and a visa
            // ID share one path position.
            string result = string.Format(shopIndexUrl+ "visa/{0}",pinyin);
            return result;
        }

        /// <summary>
        /// 签证的详情
        /// </summary>
        /// <param name="VisaID"></param>
        /// <returns></returns>
        public string VisaShow(object VisaID)
        {
            string result = string.Format(shopIndexUrl + "visa/{0}", VisaID);
            return result;
        }

        /// <summary>
        /// 国家搜索
        /// </summary>
        /// <param name="kw"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public string VisaSearch(string kw,string page)
        {
            string result = shopIndexUrl;
            if (!string.IsNullOrEmpty(StartCity))
            {
                result = result + StartCity + "/";
            }
            result = result + "visa/?kw=" + kw;

            // Same page rules as Search, under visa/.
            if (page != "1")
            {
                result = result + "&page=" + page;
            }
            return result;
        }

        /// <summary>
        /// 邮轮详情
        /// </summary>
        /// <param name="cruiseID"></param>
        /// <returns></returns>
        public string CruiseShow(string cruiseID)
        {
            string result = string.Format(shopIndexUrl + "cruise/{0}", cruiseID);
            return result;
        }

        /// <summary>
        /// 邮轮航线查看
        /// </summary>
        /// <param name="cruiseID"></param>
        /// <returns></returns>
        public string CruiseRouteShow(string cruiseID)
        {
            // Route details sit under cruise/route/, one level deeper than the route list at
            // cruise/route.
            string result = string.Format(shopIndexUrl + "cruise/route/{0}", cruiseID);
            return result;
        }

        /// <summary>
        /// 邮轮航线，默认查看所有
        /// </summary>
        /// <param name="areaID"></param>
        /// <param name="brandID"></param>
        /// <param name="cityID"></param>
        /// <returns></returns>
        public string CruiseRouteList(string areaID,string brandID,string cityID)
        {
            string result =string.Format(shopIndexUrl+"cruise/route");
            // Each filter is added only when not blank, in area, brand, city order: area 3 and
            // city 7 give cruise/route-a3-c7.
            if (!string.IsNullOrWhiteSpace(areaID))
            {
                result = result + "-a" + areaID;
            }
            if (!string.IsNullOrWhiteSpace(brandID))
            {
                result = result + "-b" + brandID;
            } 
            if (!string.IsNullOrWhiteSpace(cityID))
            {
                result = result + "-c" + cityID;
            }

            return result;
        }

        /// <summary>
        /// 所请品牌详情
        /// </summary>
        public string CruiseBrandShow(string brandID)
        {
            // Brand detail is cruise/brand/{id}; CruiseBrandIndex gives the same path without the
            // ID.
            string result = string.Format(shopIndexUrl + "cruise/brand/{0}", brandID);
            return result;
        }

        /// <summary>
        /// 所有所请品牌
        /// </summary>
        public string CruiseBrandIndex()
        {
            string result = string.Format(shopIndexUrl + "cruise/brand");
            return result;
        }
        /// <summary>
        /// 游艇首页
        /// </summary>
        /// <returns></returns>
        public string YatchIndex()
        {
            string result = shopIndexUrl + "yacht";
            return result;
        }
        /// <summary>
        /// 游艇时刻表
        /// </summary>
        /// <returns></returns>
        public string YatchTimetable()
        {
            string result = string.Format(shopIndexUrl + "yacht/timetable");
            return result;
        }

        /// <summary>
        /// 游艇详情
        /// </summary>
        /// <param name="yatchID"></param>
        /// <returns></returns>
        public string YachtShow(object yatchID,string isdown="1")
        {
            string result = string.Format(shopIndexUrl + "yacht/{0}", yatchID);
            // Only the text 0 adds ?isdown=0. The default 1, or any other value, leaves the plain
            // detail address.
            if (isdown == "0")
            {
                result += "?isdown=0";
            }
            return result;
        }
        /// <summary>
        /// 游艇打印
        /// </summary>
        /// <param name="yatchID"></param>
        /// <returns></returns>
        public string YachtPrint(object yatchID)
        {
            string result = string.Format(shopIndexUrl + "yacht/print/{0}", yatchID);
            return result;
        }

        /// <summary>
        /// 游艇列表
        /// </summary>
        /// <param name="catenaPinYin">类别的拼音名称</param>
        /// <param name="day">线路天数</param>
        /// <param name="price">线路价格</param>
        /// <param name="page">当前页</param>
        /// <returns></returns>
        public string YachtList(string catenaPinYin, int day, int price, int page, string GoOffDate = "")
        {
            
            string result = shopIndexUrl;
            result = result + "yacht/";
            // A blank category becomes all, and filters follow as in LineList but with no topic or
            // city. No category, day 2 and page 3 give base + yacht/all-d2/3.
            if (!string.IsNullOrWhiteSpace(catenaPinYin))
            {
                result += catenaPinYin;
            }
            else
            {
                result += "all";
            }
            if (day > 0)
            {
                result = result + "-d" + day.ToString();
            }
            if (price > 0)
            {
                result = result + "-p" + price.ToString();
            }
            if (!string.IsNullOrWhiteSpace(GoOffDate))
            {
                result = result + "-" + GoOffDate;
            }
            if (page > 1)
            {
                result = result + "/" + page.ToString();
            }
            return result;
            
        }

        /// <summary>
        /// 自由行车辆的搜索表单页面
        /// </summary>
        /// <returns></returns>
        public string CarSearch()
        {
            // CarSearch and ChooseCar use a capitalized Car/ segment, unlike the lowercase paths
            // elsewhere.
            string result = string.Format(shopIndexUrl + "Car/SearchCar");
            return result;
        }

        /// <summary>
        /// 自由行车辆之预定选择车辆页面
        /// </summary>
        /// <returns></returns>
        public string ChooseCar()
        {
            string result = string.Format(shopIndexUrl + "Car/ChooseCar");
            return result;
        }
    }
}
