/*
 * Holds one shop's settings as filled by Config.InitConfig, with links to its parent shop and a
 * rule for building page titles for a tag from the shop's title templates.
 */
using System;

namespace ObneBex.Front.COM
{
    public class ShopEntity
    {
        public int ShopID;
        public string ShopName;
        public string ShopDomain;
        public string ViewDir;
        public string MobileDomain;
        public string MobileViewDir;
        public int GroupID;
        public string TitleName;
        public string Mobile;
        public string Mail;
        public string Address;
        public string LYMsgUser;
        public int CityID;
        public string BrandName;
        public string DefaultPhone;
        public string CJPhone;
        public string VisaPhone;
        public string License;
        public string Advantage;
        public string FullName;
        public string LicensePic;
        public string PermitPic;
        public string ICOUrl;
        public string AreaCode;


        public bool IsIndex = false;
        public bool IsMobile = false;

        public string CityPinYin = "";
        public int LinePageSize = 20;
        public int ArticlePageSize = 50;
        public int HotelPageSize = 20;


        /// <summary>
        /// 分公司配置
        /// </summary>
        public string[] HeadWord = null;
        public int TopShopID = 0;
        public string[] ATiTles = null;
        public int UrlCityTypeID = 0;
        public int[] ViewTagIDs = null;

        /// <summary>
        /// Returns the parent shop when TopShopID is set and otherwise the shop itself. The result
        /// can be null if TopShopID names an unused ID.
        /// </summary>
        public ShopEntity TopShopEntity
        {
            get
            {
                if (TopShopID > 0)
                {
                    return Get(TopShopID);
                }
                return this;
            }
        }

        public static ShopEntity Get(int shopID)
        {
            return Config.GetShopEntity(shopID);
        }



        /// <summary>
        /// Makes a shallow copy: value fields are copied, while arrays stay shared with the
        /// original.
        /// </summary>
        public ShopEntity Conle()
        {
            ShopEntity sEntity = (ShopEntity)this.MemberwiseClone();

            return sEntity;
        }


        /// <summary>
        /// With no templates it returns the bare name, and TFID 7 or 12 use the fixed suffixes.
        /// Otherwise the template is chosen from the tag's fields, so the same tag always gets the
        /// same title. Example: Depth 2, OrderID 0, TagID 5, TFID 3 gives 2^0^5^3 = 4; with 3
        /// templates and model 0 that picks index 1. Passing a different model moves the pick
        /// along.
        /// </summary>
        public string GetTagTitle(TagEntity tagEntity,int model = 0)
        {
            if (this.ATiTles==null)
            {
                return tagEntity.TagName;
            }

            if (tagEntity.TFID == 7 || tagEntity.TFID == 12)
            {
                return TagEntity.GetTagTitle(tagEntity, model);
            }

            var d = tagEntity.Depth ^ tagEntity.OrderID ^ tagEntity.TagID ^ tagEntity.TFID;

            d += model;
            if (d < 0)
            {
                d = 0;
            }
            // Any "{Tag名称}" placeholder in the template is replaced with the tag name.
            var s = this.ATiTles[d % this.ATiTles.Length].Trim();
            return s.Replace("{Tag名称}", tagEntity.TagName);
        }
    }
}
