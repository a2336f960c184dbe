/*
 * Serves advertisement content for the front end by forwarding lookups to
 * serviceDAL.AdvertisementDAL, most of them scoped to the current ShopID from BaseBLL.
 * GetAdContent is the core path: it reads one ad and either returns its stored Content or, for
 * TypeID "1", builds an HTML link list from the ad's items. ReplaceAdContent runs that content
 * through adReplaceRegex, and CapText resolves each placeholder with a FrontBaseDAL lookup. The
 * int overload of GetAdContent converts to text so both entry points share one path.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Text;

using Obrobex.DBUtility;
using ObneBex.Front.DAL;
using ObneBex.Front.COM;
using ObneBex.Front.BLL;

namespace ObneBex.Front.BLL.Advertisement
{
    public class AdvertisementBLL : BaseBLL
    {
        public AdvertisementBLL(ServiceBLL _serviceBLL)
            : base(_serviceBLL)
        {
            // Table and key-column names kept on BaseBLL for this business object.
            tbName = "AD_Place";
            pk = "PlaceID";
        }

        public DataTable ReadAd(string adID, string tagID = "0")
        {
            return serviceDAL.AdvertisementDAL.ReadAd(this.ShopID, adID, tagID);
        }

        public DataSet ReadList(string placeID, string tagID, string pageSize = "15", string pageIndex = "1")
        {
            return serviceDAL.AdvertisementDAL.ReadList(ShopID, placeID, tagID, pageSize, pageIndex);
        }

        public DataTable ReadByName(string name, string placeID = null)
        {
            return serviceDAL.AdvertisementDAL.ReadByName(name, placeID);
        }

		/// <summary>
        /// 查询列表型广告
		/// </summary>
		/// <param name="PlaceID">栏目ID</param>
		/// <returns></returns>
        public DataTable ReadListAdTag(string placeID, string tagID = "0")
        {
            DataTable tbList = serviceDAL.AdvertisementDAL.ReadListAdTag(this.ShopID, placeID, tagID);
            return tbList;
        }

        /// <summary>
        /// 查最新公告
        /// </summary>
        /// <param name="PlaceID">栏目ID</param>
        /// <returns></returns>
        public DataTable ReadNewAd(string placeID)
        {
            DataTable tbAd = serviceDAL.AdvertisementDAL.ReadNewAd(this.ShopID, placeID);
            return tbAd;
        }

        /// <summary>
        /// 查询广告内容
        /// </summary>
        /// <param name="placeID"></param>
        /// <returns></returns>
        public string GetAdContent(string placeID, string tagID = "0")
        {
            // The ad is looked up by shop, the given placeID and tagID (default "0"); TypeID on
            // the returned table decides which branch runs.
            DataTable tbAd = serviceDAL.AdvertisementDAL.ReadAd(this.ShopID, placeID, tagID);
            // 如果广告类别为分类广告
            if (ReadTableField.GetStringT1Row(tbAd, "TypeID") == "1")
            {
                StringBuilder sb = new StringBuilder();
                // Items are fetched by the ad's adid column, and each becomes one anchor that
                // opens in a new window with itemName as its title.
                DataTable tbItem = serviceDAL.AdvertisementDAL.ItemList(ReadTableField.GetStringT1Row(tbAd, "adid"));
                foreach (DataRow drItem in tbItem.Rows)
                {
                    // The anchor body is an img tag when PicUrl is non-blank, otherwise the plain
                    // itemName; e.g. itemName "Lake" with an empty PicUrl gives <a href="url"
                    // target="_blank" title="Lake">Lake</a>. Anchors are concatenated with no
                    // separator.
                    sb.AppendFormat("<a href=\"{0}\" target=\"_blank\" title=\"{1}\">{2}</a>", 
                                        ReadTableField.GetString(drItem["url"]), 
                                        ReadTableField.GetString(drItem["itemName"]), 
                                        string.IsNullOrWhiteSpace(ReadTableField.GetString(drItem["PicUrl"])) ? ReadTableField.GetString(drItem["itemName"]) : "<img src=\""+ ReadTableField.GetString(drItem["PicUrl"]) + "\" alt=\""+ ReadTableField.GetString(drItem["itemName"]) + "\" >"
                                    );
                }
                return sb.ToString();
            }
            else
            {
                return ReadTableField.GetStringT1Row(tbAd, "Content");
            }
        }
        /// <summary>
        /// 查询广告内容
        /// </summary>
        /// <param name="placeID"></param>
        /// <returns></returns>
        public string GetAdContent(int placeID, string tagID = "0")
        {
            // Converts the number to text and reuses the string overload, so both behave the same.
            return GetAdContent(placeID.ToString(),tagID);
        }

        /// <summary>
        /// 替换广告语。
        /// </summary>
        /// <param name="adID"></param>
        /// <returns></returns>
        public string ReplaceAdContent(int adID)
        {
            try
            {
                // adID reaches GetAdContent's placeID parameter, and tagID stays "0".
                string temp = GetAdContent(adID);
                // Every {a#b#c} placeholder is replaced by CapText's lookup; text without
                // placeholders comes back unchanged.
                return adReplaceRegex.Replace(temp, CapText);
            }
            catch (Exception ex)
            {
                // Any failure in the lookup or the replacement yields an empty string instead of
                // propagating.
                return "";
            }
        }

        /// <summary>
        /// Captures a word, a middle part of word characters, spaces and '=', and a word, e.g.
        /// "{T#ID = 5#Name}" gives "T", "ID = 5" and "Name". Static, so it is built once and shared
        /// by all instances.
        /// </summary>
        static Regex adReplaceRegex = new Regex("\\{([\\w]+)#([=\\s\\w]+)#([\\w]+)\\}");

        string CapText(Match m)
        {
            // The three groups go to FrontBaseDAL.Get in order, and its result, converted to
            // string, replaces the whole placeholder.
            return ReadTableField.GetString(serviceDAL.FrontBaseDAL.Get(m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value));
        }

        /// <summary>
        /// 查询广告内容
        /// </summary>
        /// <param name="name"></param>
        /// <param name="placeID"></param>
        /// <returns></returns>
        public string GetAdContentByName(string name, string placeID = null)
        {
            // Returns the Content column regardless of TypeID; no item links are built here.
            return ReadTableField.GetStringT1Row(serviceDAL.AdvertisementDAL.ReadByName(name, placeID), "Content");
        }

        /// <summary>
        /// 读取景区图片信息，taglist=景区，map=景区地图
        /// </summary>
        /// <param name="placeID">列表ID</param>
        /// <param name="tagID">Tag</param>
        /// <returns>Datatable</returns>
        public DataTable ReadSights(string placeID, string tagID)
        {
            // Fetches through ServiceDAL.GetServiceDAL() rather than the serviceDAL field, still
            // scoped to ShopID.
            return ServiceDAL.GetServiceDAL().AdvertisementDAL.ReadSights(this.ShopID, placeID, tagID);
        }
    }
}
