/*
 * Records visit and search statistics for the current shop and reads cached per-category counts.
 * The current HTTP request's client address is used to skip private-network visitors. Visits and
 * searches are written through serviceDAL.AnalysisDAL. Searches are first deduplicated per IP and
 * keyword, then counted in a keyword ranking that either increments an existing row or starts a
 * new one at 1. The statistics table is built once per shop from the shop's article classes and
 * kept in WebCache under a shop-specific key.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Net;
using System.Web;
using Obrobex.CacheCls;
using Obrobex.DBUtility;

namespace ObneBex.Front.BLL.Analysis
{
    /// <summary>
    /// 访问、搜索统计
    /// </summary>
    public class AnalysisBLL : BaseBLL
    {
        /// <summary>
        /// tbName and pk are base-class fields that tell BaseBLL which table and key this object
        /// works with.
        /// </summary>
        public AnalysisBLL(ServiceBLL _serviceBLL)
            : base(_serviceBLL)
        {
            tbName = "AS_Analysis";
            pk = "SiteID";
        }

        /// <summary>
        /// 记录一次访问(每个访客每天每个产品只计一次)，内网IP不统计
        /// </summary>
        /// <param name="clientID">访客标识(cookie)</param>
        /// <param name="typeCode">类型，如ll浏览,xd下单</param>
        /// <param name="categoryCode">栏目，如gn,cj,sx</param>
        /// <param name="productID">产品ID</param>
        public void TongJi(string clientID, string typeCode, string categoryCode, string productID)
        {
            string ip = HttpContext.Current.Request.UserHostAddress;
            if (IsInteriorIP(ip))
            {
                return;
            }
            // The day string is part of the hash key, so a repeat visit on the same day produces
            // the same key: clientID "abc", type "ll", category "gn" and product "15" give
            // abc_<day>_ll_gn_15.
            string aDate = DateTime.Now.ToString("yyyy-MM-dd");
            string hashKey = string.Join("_", clientID, aDate, typeCode, categoryCode, productID);
            serviceDAL.AnalysisDAL.Save(hashKey, ShopID, aDate, typeCode, categoryCode);
            // Product-level records are written only when a product ID is given; category-only
            // visits stop after the summary save.
            if (!string.IsNullOrWhiteSpace(productID))
            {
                serviceDAL.AnalysisDAL.SaveProduct(categoryCode, productID, ip);
            }
        }

        /// <summary>
        /// 记录一次搜索(同一IP一天内同一关键词只计一次)并累加搜索排行，新词的跳转地址为url
        /// </summary>
        public void Search(string searchKey, string url)
        {
            HttpRequest request = HttpContext.Current.Request;
            string ip = request.UserHostAddress;
            // The || short-circuits, so the per-IP keyword lookup runs only for non-internal
            // addresses, and any existing row for this keyword and IP ends the call without
            // saving.
            if (IsInteriorIP(ip) || serviceDAL.AnalysisDAL.SearchList(searchKey, ip).Rows.Count > 0)
            {
                return;
            }
            NameValueCollection values = new NameValueCollection();
            values["SearchKey"] = searchKey;
            values["Referer"] = request.UrlReferrer == null ? "" : request.UrlReferrer.ToString();
            values["SearchDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            values["IP"] = ip;
            values["ShopID"] = ShopID;
            serviceDAL.AnalysisDAL.SaveSearch(values);
            DataTable dt = serviceDAL.AnalysisDAL.ReadSearchKeyword(searchKey);
            // An existing keyword has its Num raised by one (7 becomes 8) and the url argument is
            // ignored; a new keyword starts at "1" with url stored as its target.
            if (dt.Rows.Count > 0)
            {
                serviceDAL.AnalysisDAL.UpdateSearchNum((ReadTableField.GetIntT1Row(dt, "Num") + 1).ToString(), ReadTableField.GetStringT1Row(dt, "SearchKeyID"), "");
            }
            else
            {
                serviceDAL.AnalysisDAL.SaveSearchNum(searchKey, "1", url);
            }
        }

        /// <summary>
        /// 是否内网IP(10.x,172.16-31.x,192.168.x)
        /// </summary>
        public bool IsInteriorIP(string ip)
        {
            IPAddress address;
            // Input that does not parse, including null, counts as external and is recorded.
            if (!IPAddress.TryParse(ip, out address))
            {
                return false;
            }
            byte[] b = address.GetAddressBytes();
            return b.Length == 4 && (b[0] == 10 || (b[0] == 172 && b[1] >= 16 && b[1] <= 31) || (b[0] == 192 && b[1] == 168));
        }

        /// <summary>
        /// 读取搜索词(含GoToUrl)
        /// </summary>
        public DataTable ReadSearchNum(string searchKeyID, string searchKey)
        {
            return serviceDAL.AnalysisDAL.ReadSearchNum(searchKeyID, searchKey);
        }

        /// <summary>
        /// 各标签的信息量统计(列以本站点文章分类的拼音命名)，从缓存读取
        /// </summary>
        public DataTable GetStatisticalAnalysis()
        {
            string key = "StatisticalAnalysis_" + ShopID;
            // If the entry is missing or is not a DataTable, the table is rebuilt; how long it
            // then stays cached is up to WebCache.
            DataTable dt = WebCache.GetCache(key) as DataTable;
            if (dt == null)
            {
                Dictionary<string, string> classIDsPinYin = new Dictionary<string, string>();
                foreach (DataRow dr in serviceDAL.ArticleDAL.Class.List(ShopID).Rows)
                {
                    // Maps each class's PinYin to its ClassID; when two classes share a PinYin,
                    // the last one read wins.
                    classIDsPinYin[ReadTableField.GetString(dr["PinYin"])] = ReadTableField.GetString(dr["ClassID"]);
                }
                dt = serviceDAL.AnalysisDAL.StatisticalAnalysis(ShopID, classIDsPinYin);
                WebCache.SetCache(key, dt);
            }
            return dt;
        }
    }
}
