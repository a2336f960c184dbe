/*
 * Loads tags and shops from the database into static lookup tables that the rest of the front end
 * reads for the life of the process. InitConfig fills everything in one pass: WebConfig first,
 * then the tag array and name dictionary, then the per-destination sight lists, then tag
 * expansions, and last the shop and mobile-shop arrays. The shop pass reads the finished tag
 * array, so tags must load first. The Get methods, and TagEntity and ShopEntity through them, only
 * read these tables and assume InitConfig has already run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Web;
using ObneBex.Front.DAL;
using Obrobex.DBUtility;

namespace ObneBex.Front.COM
{
    public class Config
    {
        /// <summary>
        /// Indexed directly by ShopID or TagID, not by position, so IDs with no row stay null;
        /// every array is null until InitConfig fills it.
        /// </summary>
        private static ShopEntity[] shopEntityArray = null;
        /// <summary>
        /// Holds a copy of each shop at the same index with the mobile domain and view directory
        /// swapped in.
        /// </summary>
        private static ShopEntity[] MobileEntityArray = null;
        private static TagEntity[] tagEntityArray = null;

		/// <summary>
		/// 国内精典目的地ID集
		/// </summary>
		private static int[] _gnJinDianTagIDArray = null;
		public static int[] gnJinDianTagIDArray
		{
			// Returns the list precomputed for key "2" when InitConfig stored one, and otherwise
			// computes it again on every read; the backing field is not consulted.
			get { return Config.GetJinDianTagIDArray("2"); }
			set { _gnJinDianTagIDArray = value; }
		}
		/// <summary>
		/// 出境精典目的地ID集
		/// </summary>
		private static int[] _cjJinDianTagIDArray = null;
		public static int[] cjJinDianTagIDArray
		{
			get { return Config.GetJinDianTagIDArray("433"); }
			set { _cjJinDianTagIDArray = value; }
		}

        #region InitConfig
        /// <summary>
        /// Run once per process. The dictionaries are never cleared, so a second call adds the same
        /// keys again and Dictionary.Add throws.
        /// </summary>
        public static void InitConfig()
        {

            ServiceDAL serviceDAL = ServiceDAL.GetServiceDAL();

            // Also sets AppPath from HttpContext.Current, so this must run inside a request.
            WebConfig.InitConfig();

            #region 获取基础数据库
           // Kept public because the loops below run DataTable.Select against it to find children.
           TagDT = serviceDAL.TagDAL.ListAll();

            if (TagDT.Rows.Count > 0)
            {
                // Sized from the last row's TagID, so ListAll must return rows in ascending TagID
                // order: if the last ID is 500, the array has 501 slots and any larger ID would be
                // out of range.
                tagEntityArray = new TagEntity[ReadTableField.GetInt(TagDT.Rows[TagDT.Rows.Count - 1]["TagID"])+1];

                foreach (DataRow dataRow in TagDT.Rows)
                {
                    TagEntity tagEntity = new TagEntity();
                    tagEntity.TagID = ReadTableField.GetInt(dataRow["TagID"]);
                    tagEntity.PinYin = ReadTableField.GetString(dataRow["PinYin"]).ToLower();
                    tagEntity.TagName = ReadTableField.GetString(dataRow["TagName"]);
                    tagEntity.TopTagID = ReadTableField.GetInt(dataRow["TopTagID"]);
                    tagEntity.OrderID = ReadTableField.GetInt(dataRow["OrderID"]);
                    tagEntity.Depth = ReadTableField.GetInt(dataRow["Depth"]);
                    tagEntity.TFID = ReadTableField.GetInt(dataRow["TFID"]);
                    tagEntity.EName = ReadTableField.GetString(dataRow["EName"]);
                    // Tags with TFID 12 get no dictionary entry, so they are reachable only by ID.
                    // Among the rest, each lowercased pinyin must be unique, because Add throws on
                    // a repeated key.
                    if (tagEntity.TFID != 12)
                    {
                        TagDictionary.Add(tagEntity.PinYin, tagEntity);

                        // A name is added only when no key equal to it exists yet. A name that
                        // matches an earlier pinyin or name keeps pointing at the earlier tag.
                        if (!TagDictionary.ContainsKey(tagEntity.TagName))
                        {
                            TagDictionary.Add(tagEntity.TagName, tagEntity);
                        }
                    }

                    if (tagEntity.TFID == 6 || tagEntity.TFID == 8)
                    {
                        tagEntity.IsSights = true;
                    }
                    tagEntity.ABCIndex = ReadTableField.GetString(dataRow["ABCIndex"]);

                    // Children with negative OrderID are left out. The rest are ordered by OrderID
                    // descending, then TagID, and that order becomes ChildTagIDArray.
                    DataRow[] childTagRows = TagDT.Select("OrderID>=0 and TopTagID=" + tagEntity.TagID.ToString(), "OrderID desc,TagID");
                    tagEntity.ChildCount = childTagRows.Length;
                    tagEntity.ChildTagIDArray = new int[tagEntity.ChildCount];
                    for (int i = 0; i < childTagRows.Length; i++)
                    {
                        tagEntity.ChildTagIDArray[i] = ReadTableField.GetInt(childTagRows[i]["tagID"]);
                    }

                    // This runs before the sight pass below, which reads ChildTagIDArray from this
                    // array.
                    tagEntityArray[tagEntity.TagID] = tagEntity;

                }

                // For each first-level destination under tag 432, collects the grandchildren and
                // marks them as sights. A tag with no children yields an empty array.
                DataRow[] tagArray = TagDT.Select("TopTagID=432");//找到一级目的地ID
                foreach (DataRow dataRow in tagArray)
                {
                    string allChildTagID = "-1,";//无下级时 IN 列表不为空
                    // Example: children 3 and 4 build "-1,3,4,", which is trimmed to "-1,3,4" for
                    // the IN filter.
                    foreach (var item in tagEntityArray[ReadTableField.GetInt(dataRow["TagID"])].ChildTagIDArray)
                    {
                        allChildTagID += item + ",";
                    }
                    DataRow[] childTagRows = TagDT.Select("OrderID>=0 and TopTagID in(" + allChildTagID.Trim(',') + ")", "Depth desc,OrderID desc,TagID");//找到二级目的地ID
                    int[] tmpTagIDArray = new int[childTagRows.Length];
                    for (int i = 0; i < tmpTagIDArray.Length; i++)
                    {
                        var tagid = ReadTableField.GetInt(childTagRows[i]["tagID"]);
                        tmpTagIDArray[i] = tagid;
                        // Every grandchild found here is flagged as a sight, whatever its TFID.
                        tagEntityArray[tagid].IsSights = true;
                    }
                    // Keyed by the tag ID as a string, which is the form GetJinDianTagIDArray uses
                    // to look it up.
                    JinDianTagIDArray.Add(ReadTableField.GetString(dataRow["TagID"]), tmpTagIDArray);
                }

                //获取标签扩展
                DataTable dt = serviceDAL.TagDAL.ListAllExpand();
                if (dt.Rows.Count>0)
                {
                    List<TagEntity> tagELi = new List<TagEntity>();

                    // Expansion rows must come grouped by tagID, because a group ends as soon as
                    // the ID changes. Example: rows (5,10),(5,11),(7,12) give tag 5 the tags 10
                    // and 11, and tag 7 gets 12 when the loop ends.
                    int tmpTagID = ReadTableField.GetIntT1Row(dt, "tagID");

                    foreach (DataRow dataRow in dt.Rows)
	                {
		                int tmpTagIDA = ReadTableField.GetInt(dataRow["tagID"]);
                        if (tmpTagIDA == tmpTagID)
                        {
                            tagELi.Add(tagEntityArray[ReadTableField.GetInt(dataRow["SubTagID"])]);
                        }
                        else
                        {
                            // Saves the finished group before starting the next one. A tagID that
                            // appears again in a later, separate run replaces its earlier array.
                            tagEntityArray[tmpTagID].ExpandTagEntityArray = tagELi.ToArray();

                            tmpTagID = tmpTagIDA;
                            tagELi = new List<TagEntity>();
                            tagELi.Add(tagEntityArray[ReadTableField.GetInt(dataRow["SubTagID"])]);
                        }
	                }
                    // Saves the last group, because the loop only saves a group when the tagID
                    // changes.
                    tagEntityArray[tmpTagID].ExpandTagEntityArray = tagELi.ToArray();
                }

            }

            #endregion

            DataTable shopDT = serviceDAL.ShopDAL.ListAll();
            // Shops need loaded tags, because CityPinYin is resolved through the tag array.
            if (TagDT.Rows.Count > 0 && shopDT.Rows.Count > 0)
            {
                // Follows the same rule as the tag array: the last row must carry the largest
                // ShopID.
                shopEntityArray = new ShopEntity[Convert.ToInt32(shopDT.Rows[shopDT.Rows.Count - 1]["ShopID"]) + 1];
                MobileEntityArray = new ShopEntity[Convert.ToInt32(shopDT.Rows[shopDT.Rows.Count - 1]["ShopID"]) + 1];

                foreach (DataRow dataRow in shopDT.Rows)
                {
                    ShopEntity shopEntity = new ShopEntity();
                    shopEntity.ShopID = ReadTableField.GetInt(dataRow["ShopID"]);
                    shopEntity.ShopName = ReadTableField.GetString(dataRow["ShopName"]);
                    if (!string.IsNullOrWhiteSpace(ReadTableField.GetString(dataRow["ShopDomain"])))
                    {
                        // Lowercasing comes first, so an upper-case scheme is stripped too.
                        // Trailing slashes are removed, which gives the form that
                        // GetShopEntity(string) compares against.
                        shopEntity.ShopDomain = ReadTableField.GetString(dataRow["ShopDomain"]).ToLower().Replace("http://", "").TrimEnd('/');
                    }
                    shopEntity.ViewDir = ReadTableField.GetString(dataRow["ViewDir"]);
                    if (!string.IsNullOrWhiteSpace(ReadTableField.GetString(dataRow["MobileDomain"])))
                    {
                        shopEntity.MobileDomain = ReadTableField.GetString(dataRow["MobileDomain"]).ToLower().Replace("http://", "").TrimEnd('/');
                    }
                    shopEntity.MobileViewDir = ReadTableField.GetString(dataRow["MobileViewDir"]);
                    shopEntity.GroupID = ReadTableField.GetInt(dataRow["GroupID"]);
                    shopEntity.TitleName = ReadTableField.GetString(dataRow["TitleName"]);
                    shopEntity.Mobile = ReadTableField.GetString(dataRow["Mobile"]);
                    shopEntity.Mail = ReadTableField.GetString(dataRow["Mail"]);
                    shopEntity.Address = ReadTableField.GetString(dataRow["Address"]);
                    shopEntity.LYMsgUser = ReadTableField.GetString(dataRow["LYMsgUser"]);
                    shopEntity.CityID = ReadTableField.GetInt(dataRow["CityID"],0);
                    // A CityID of 0 means no city. Any other value must be a loaded tag ID,
                    // because the lookup indexes the tag array directly.
                    if (shopEntity.CityID!=0)
                    {
                        shopEntity.CityPinYin = TagEntity.Get(shopEntity.CityID).PinYin;
                    }
                    // Shop 1 is the only one flagged IsIndex.
                    if (ReadTableField.GetInt(dataRow["ShopID"]) == 1)
                    {
                        shopEntity.IsIndex = true;
                    }
                    shopEntity.BrandName = ReadTableField.GetString(dataRow["BrandName"]);
                    shopEntity.DefaultPhone = ReadTableField.GetString(dataRow["DefaultPhone"]);
                    shopEntity.CJPhone = ReadTableField.GetString(dataRow["CJPhone"]);
                    shopEntity.VisaPhone = ReadTableField.GetString(dataRow["VisaPhone"]);
                    shopEntity.License = ReadTableField.GetString(dataRow["License"]);
                    shopEntity.Advantage = ReadTableField.GetString(dataRow["Advantage"]);
                    shopEntity.FullName = ReadTableField.GetString(dataRow["FullName"]);
                    shopEntity.LicensePic = ReadTableField.GetString(dataRow["LicensePic"]);
                    shopEntity.PermitPic = ReadTableField.GetString(dataRow["PermitPic"]);

                    // 20, 50, 20 and 0 are passed as fallbacks and match ShopEntity's own field
                    // defaults.
                    shopEntity.LinePageSize = ReadTableField.GetInt(dataRow["LinePageSize"], 20);
                    shopEntity.ArticlePageSize = ReadTableField.GetInt(dataRow["ArticlePageSize"], 50);
                    shopEntity.HotelPageSize = ReadTableField.GetInt(dataRow["HotelPageSize"], 20);
                    shopEntity.UrlCityTypeID = ReadTableField.GetInt(dataRow["UrlCityTypeID"], 0);

                    var viewTagIDs = ReadTableField.GetString(dataRow["ViewTagIDs"]);
                    if (!string.IsNullOrWhiteSpace(viewTagIDs))
                    {
                        // Example: "3,5," becomes [3, 5]. int.Parse throws on any entry that is
                        // not a number, including an empty one between two commas.
                        var l = viewTagIDs.Trim(',').Split(',');
                        shopEntity.ViewTagIDs = new int[l.Length];
                        for (int i = 0; i < l.Length; i++)
                        {
                            shopEntity.ViewTagIDs[i] = int.Parse(l[i]);
                        }
                        
                    }

                    var headWord = ReadTableField.GetString(dataRow["HeadWord"]);
                    if (!string.IsNullOrWhiteSpace(headWord))
                    {
                        // Splits on '\n' only, so text with CRLF line ends leaves '\r' on each
                        // entry. GetTagTitle trims the template it picks.
                        shopEntity.HeadWord = headWord.Trim().Split('\n');
                    }

                    var aTiTles = ReadTableField.GetString(dataRow["ATiTles"]);
                    if (!string.IsNullOrWhiteSpace(aTiTles))
                    {
                        shopEntity.ATiTles = aTiTles.Trim().Split('\n');
                    }
                    

                    // Turned into a physical path, defaulting to "/favicon.ico", so this also
                    // needs HttpContext.Current.
                    shopEntity.ICOUrl = HttpContext.Current.Server.MapPath(ReadTableField.GetString(dataRow["ICOUrl"], "/favicon.ico"));
                    shopEntity.AreaCode = ReadTableField.GetString(dataRow["AreaCode"],"023");
                    shopEntity.TopShopID = ReadTableField.GetInt(dataRow["TopShopID"], 0);
                    shopEntityArray[shopEntity.ShopID] = shopEntity;

                    // MemberwiseClone makes a shallow copy, so arrays such as ViewTagIDs, HeadWord
                    // and ATiTles are shared between the desktop and mobile entries.
                    var mEntity = shopEntity.Conle();
                    mEntity.IsMobile = true;
                    // After the swap, a mobile entry matches on its mobile domain in
                    // GetShopEntity(string).
                    mEntity.ShopDomain = mEntity.MobileDomain;
                    mEntity.ViewDir = mEntity.MobileViewDir;
                    MobileEntityArray[shopEntity.ShopID] = mEntity;
                }
            }

        }
        #endregion
        /// <summary>
        /// Returns the array stored for a tag under 432. Any other ID is computed again on each
        /// call from the child lists, and the result is not cached.
        /// </summary>
        public static int[] GetJinDianTagIDArray(string tagID)
        {
            if (JinDianTagIDArray.ContainsKey(tagID))
            {
                return JinDianTagIDArray[tagID];
            }
            return TagEntity.GetJinDianTagIDArray(Convert.ToInt32(tagID));
        }
        #region 标签

        /// <summary>
        /// 标签列表
        /// </summary>
        public static DataTable TagDT = null;
        /// <summary>
        /// Holds both lowercased pinyins and tag names as keys, all pointing at the same TagEntity
        /// objects as the array.
        /// </summary>
        private static Dictionary<string, TagEntity> TagDictionary = new Dictionary<string, TagEntity>();
        private static Dictionary<string, int[]> JinDianTagIDArray = new Dictionary<string, int[]>();

        /// <summary>
        /// Throws when the ID is beyond the array and returns null for an unused ID.
        /// </summary>
        public static TagEntity GetTagEntity(int tagID)
        {
            return tagEntityArray[tagID];
        }
        /// <summary>
        /// Lookup is case-sensitive, so pinyin must be passed in lowercase to match the stored
        /// keys.
        /// </summary>
        public static TagEntity GetTagEntity(string pinYin)
        {
            if (TagDictionary.ContainsKey(pinYin))
            {
                return TagDictionary[pinYin];
            }
            return null;
        }
        #endregion

        public static ShopEntity GetShopEntity(int shopID)
        {
            return shopEntityArray[shopID];

        }

        /// <summary>
        /// Scans in ShopID order and returns the first match. When nothing matches, it returns a
        /// new empty ShopEntity, not null.
        /// </summary>
        public static ShopEntity GetShopEntityByGroupID(int groupID)
        {
            foreach (var shopEntity in shopEntityArray)
            {
                if (shopEntity != null && shopEntity.GroupID == groupID)
                {
                    return shopEntity;
                }
            }
            return new ShopEntity();
        }

        public static ShopEntity GetShopEntity(string shopDomain)
        {
            foreach (var shopEntity in shopEntityArray)
            {
                if (shopEntity != null && shopEntity.ShopDomain == shopDomain)
                {
                    return shopEntity;
                }
            }
            foreach (var shopEntity in MobileEntityArray)
            {
                if (shopEntity != null && shopEntity.ShopDomain == shopDomain)
                {
                    return shopEntity;
                }
            }
            return null;
        }

    }
}
