/*
 * Creates data-access objects by reflection and keeps each one in WebCache under its full type
 * name, so repeated calls return the same instance until the cache drops it. Every Get method
 * passes an assembly name and a full type name to CreateObject and casts the result to the
 * expected DAL type. BLL classes call these methods from field initialisers, so a type that cannot
 * be loaded shows up as an exception while those BLL classes are being constructed.
 */
using Obrobex.CacheCls;
using System;
using ObneBex.SYS.DAL;
using ObneBex.SYS.DAL.Item;
using ObneBex.SYS.DAL.Region;
using ObneBex.SYS.DAL.Tag;
using ObneBex.SYS.DAL.Article;
using ObneBex.SYS.DAL.Visa;
using ObneBex.SYS.DAL.Pic;
using PicDAL = ObneBex.SYS.DAL.Pic.PicDAL;
using ObneBex.SYS.DAL.Line;
using ObneBex.SYS.DAL.GuestBook;
using ObneBex.SYS.DAL.Map;
using ObneBex.SYS.DAL.Weather;
using ObneBex.SYS.DAL.Yacht;

using ObneBex.SYS.DAL.Hotel;
using ObneBex.SYS.DAL.Flight;
using ObneBex.SYS.DAL.Shop;
using ObneBex.SYS.DAL.SEO;
using ObneBex.SYS.DAL.Advertisement;

using OAService;

namespace ObneBex.SYS.BLL
{
    public sealed class ClassFactory
    {
        /// <summary>
        /// 基类访问类
        /// </summary>
        /// <returns></returns>
        public static BaseDAL GetBaseDAL()
        {
            // The cache key is the type name alone, so if some other object were stored under the
            // same key, this cast would throw InvalidCastException.
            return (BaseDAL)ClassFactory.CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.BaseDAL");
        }

        /// <summary>
        /// 营销访问类
        /// </summary>
        /// <returns></returns>
        public static ItemDAL GetItemDAL()
        {
            // Lives in a sub-namespace, yet is loaded from the ObneBex.SYS.DAL assembly like every
            // other DAL here.
            return (ItemDAL)ClassFactory.CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.Item.ItemDAL");
        }

        /// <summary>
        /// 标签访问类
        /// </summary>
        /// <returns></returns>
        public static TagDAL GetTagDAL()
        {
            return (TagDAL)ClassFactory.CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.Tag.TagDAL");
        }

        /// <summary>
        /// 文章类访问类
        /// </summary>
        /// <returns></returns>
        public static ArticleDAL GetArticleDAL()
        {
            return (ArticleDAL)ClassFactory.CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.Article.ArticleDAL");
        }

        /// <summary>
        /// 签证访问类
        /// </summary>
        /// <returns></returns>
        public static VisaDAL GetVisaDAL()
        {
            return (VisaDAL)ClassFactory.CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.Visa.VisaDAL");
        }

        /// <summary>
        /// 图片类获取访问
        /// </summary>
        /// <returns></returns>
        public static PicDAL GetPicDAL()
        {
            return (PicDAL)ClassFactory.CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.Pic.PicDAL");
        }

        /// <summary>
        /// 路线访问类
        /// </summary>
        /// <returns></returns>
        public static LineDAL GetLineDAL()
        {
            return (LineDAL)ClassFactory.CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.Line.LineDAL");
        }

        /// <summary>
        /// 百问访问类
        /// </summary>
        /// <returns></returns>
        public static GuestBookDAL GetGuestBookDAL()
        {
            return (GuestBookDAL)ClassFactory.CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.GuestBook.GuestBookDAL");
        }

        /// <summary>
        /// 地图DAL
        /// </summary>
        /// <returns></returns>
        public static MapDAL GetMapDAL()
        {
            return (MapDAL)ClassFactory.CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.Map.MapDAL");
        }

        /// <summary>
        /// 天气DAL
        /// </summary>
        /// <returns></returns>
        public static WeatherDAL GetWeatherDAL()
        {
            return (WeatherDAL)ClassFactory.CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.Weather.WeatherDAL");
        }

        /// <summary>
        /// 游艇DAL
        /// </summary>
        /// <returns></returns>
        public static YachtDAL GetYachtDAL()
        {
            return (YachtDAL)ClassFactory.CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.Yacht.YachtDAL");
        }

        /// <summary>
        /// 酒店DAL
        /// </summary>
        /// <returns></returns>
        public static HotelDAL GetHotelDAL()
        {
            return (HotelDAL)ClassFactory.CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.Hotel.HotelDAL");
        }

        /// <summary>
        /// 航班DAL
        /// </summary>
        /// <returns></returns>
        public static FlightDAL GetFlightDAL()
        {
            return (FlightDAL)ClassFactory.CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.Flight.FlightDAL");
        }

        #region


        /// <summary>
        /// 商铺DAL
        /// </summary>
        /// <returns></returns>
        public static ShopDAL GetShopDAL()
        {
            // ShopDAL, ViewDAL and ContactDAL all sit in the Shop namespace of the same assembly,
            // and each is cached separately under its own type name.
            return (ShopDAL)CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.Shop.ShopDAL");
        }

        /// <summary>
        /// 商铺模板DAL
        /// </summary>
        /// <returns></returns>
        public static ViewDAL GetViewDAL()
        {
            return (ViewDAL)CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.Shop.ViewDAL");
        }

        /// <summary>
        /// 联系方式 DAL
        /// </summary>
        /// <returns></returns>
        public static ContactDAL GetContactDAL()
        {
            return (ContactDAL)CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.Shop.ContactDAL");
        }

        /// <summary>
        /// SEO访问类
        /// </summary>
        /// <returns></returns>
        public static SEODAL GetSEODAL()
        {
            return (SEODAL)ClassFactory.CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.SEO.SEODAL");
        }

        /// <summary>
        /// 反射并缓存对象
        /// </summary>
        /// <param name="CacheKey"></param>
        /// <returns></returns>
        public static object CreateObject(string CacheKey)
        {
            // Treats everything before the last dot as the assembly name.
            // "ObneBex.SYS.DAL.BaseDAL" gives "ObneBex.SYS.DAL", while
            // "ObneBex.SYS.DAL.Item.ItemDAL" gives "ObneBex.SYS.DAL.Item". A key with no dot makes
            // LastIndexOf return -1, and Substring then throws ArgumentOutOfRangeException.
            string path = CacheKey.Substring(0, CacheKey.LastIndexOf('.'));
            return CreateObject(path, CacheKey);
        }

        /// <summary>
        /// 反射并缓存对象
        /// </summary>
        /// <param name="path"></param>
        /// <param name="cacheKey"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public static object CreateObject(string path, string cacheKey, params object[] args)
        {
            // On a cache hit the stored instance is returned and args is ignored, so constructor
            // arguments only matter for the first creation under a given key.
            object oCache = WebCache.GetCache(cacheKey);
            if (oCache == null)
            {
                try
                {
                    // Builds an assembly-qualified name of the form "Type,Assembly". Type.GetType
                    // returns null when the type or assembly cannot be found, and
                    // Activator.CreateInstance then throws ArgumentNullException.
                    Type item = Type.GetType(string.Format("{0},{1}", cacheKey, path));
                    oCache = Activator.CreateInstance(item, args);
                    // The instance is stored only after construction succeeds, so a failed attempt
                    // leaves nothing cached and the next call tries again.
                    WebCache.SetCache(cacheKey, oCache);
                }
                catch
                {
                    // Rethrows with the original stack trace, so construction failures reach the
                    // calling Get method unchanged.
                    throw;
                }
            }
            return oCache;
        }
        #endregion

        /// <summary>
        /// 区域DAL
        /// </summary>
        /// <returns></returns>
        public static RegionDAL GetRegionDAL()
        {
            return (RegionDAL)CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.Region.RegionDAL");
        }

        /// <summary>
        /// 广告DAL
        /// </summary>
        /// <returns></returns>
        public static AdvertisementDAL GetAdvertisementDAL()
        {
            return (AdvertisementDAL)ClassFactory.CreateObject("ObneBex.SYS.DAL", "ObneBex.SYS.DAL.Advertisement.AdvertisementDAL");
        }
    }
}
