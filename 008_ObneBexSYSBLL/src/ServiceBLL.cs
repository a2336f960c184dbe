/*
 * Per-instance service locator for the business objects. Each property creates its object on first
 * access and returns the same instance afterwards. Objects built with this ServiceBLL in their
 * constructor can reach sibling objects through it, so they share one cached shop, view and login
 * object. Others are created standalone. Creation is not synchronised, so the caching holds per
 * instance as used.
 */
using ObneBex.SYS.DAL;
using ObneBex.SYS.DAL.GuestBook;
using ObneBex.SYS.DAL.Map;
using ObneBex.SYS.DAL.Visa;
using ObneBex.SYS.Config;
using Obrobex.Function;
using System;
using System.Web;
using System.Web.SessionState;
using ObneBex.SYS.DAL.Shop;
using ObneBex.SYS.BLL.Shop;
using ObneBex.SYS.BLL.Public;

namespace ObneBex.SYS.BLL
{
    public class ServiceBLL
    {
        #region 业务模块

        #region 系统
        /// <summary>
        /// 获取WebSafe登录对象的实例(单实例)
        /// </summary>
        private DorroDex.IWebSafe websafe = null;
        public DorroDex.IWebSafe WebSafe
        {
            get
            {
                if (websafe == null)
                {
                    // The configured value is multiplied by 10 to get TimeSpan ticks, each 100 ns.
                    // So one config unit is one microsecond; for example, 1000000 gives 10,000,000
                    // ticks, which is one second.
                    TimeSpan ts = new TimeSpan(Convert.ToInt32(ConfigConst.WebSafeCacheTicks) * 10);//将设置Cache的过期时间
                    // Only the exact lowercase string "true" enables this flag.
                    bool localData = ConfigConst.WebSafeLocalData == "true";
                    // Built once with the configured invoke credentials and expiry.
                    // AdvertisementBLL reads the logged-in user ID from this object when writing
                    // its logs.
                    websafe = new DorroDex.WebSafeCache(ConfigConst.invokeUserName, ConfigConst.invokeUserPwd, ts, true, localData);
                }
                return websafe;
            }
        }

        private ObneBex.SYS.BLL.Item.ItemBLL itembll = null;
        public ObneBex.SYS.BLL.Item.ItemBLL ItemBLL
        {
            get
            {
                if (itembll == null)
                {
                    // Created without this ServiceBLL, so ItemBLL has no route back to the other
                    // objects here.
                    itembll = new ObneBex.SYS.BLL.Item.ItemBLL();
                }
                return itembll;
            }
        }
        #endregion;

        #region 地区
        private ObneBex.SYS.BLL.Region.RegionBLL regionbll = null;
        public ObneBex.SYS.BLL.Region.RegionBLL RegionBLL
        {
            get
            {
                if (regionbll == null)
                {
                    regionbll = new ObneBex.SYS.BLL.Region.RegionBLL();
                }
                return regionbll;
            }
        }
        #endregion

        #region Tag

        private ObneBex.SYS.BLL.Tag.TagBLL tagbll = null;
        public ObneBex.SYS.BLL.Tag.TagBLL TagBLL
        {
            get
            {
                if (tagbll == null)
                {
                    // Gets this ServiceBLL, so tag logic can reach the other cached objects here,
                    // such as ShopBLL.
                    tagbll = new ObneBex.SYS.BLL.Tag.TagBLL(this);
                }
                return tagbll;
            }
        }

        #endregion

        #region Article
        private ObneBex.SYS.BLL.Article.ArticleBLL articlebll = null;
        public ObneBex.SYS.BLL.Article.ArticleBLL ArticleBLL
        {
            get
            {
                if (articlebll == null)
                {
                    articlebll = new ObneBex.SYS.BLL.Article.ArticleBLL(this);
                }
                return articlebll;
            }
        }
        #endregion

        #region Visa
        private ObneBex.SYS.BLL.Visa.VisaBLL visabll = null;
        public ObneBex.SYS.BLL.Visa.VisaBLL VisaBLL
        {
            get
            {
                if (visabll == null)
                {
                    visabll = new ObneBex.SYS.BLL.Visa.VisaBLL(this);
                }
                return visabll;
            }
        }

        #endregion

        #region 图片
        private ObneBex.SYS.BLL.Pic.PicBLL picbll = null;
        public ObneBex.SYS.BLL.Pic.PicBLL PicBLL
        {
            get
            {
                if (picbll == null)
                {
                    picbll = new ObneBex.SYS.BLL.Pic.PicBLL();
                }
                return picbll;
            }
        }
        #endregion

        #region 线路
        private ObneBex.SYS.BLL.Line.LineBLL linebll = null;
        public ObneBex.SYS.BLL.Line.LineBLL LineBLL
        {
            get
            {
                if (linebll == null)
                {
                    linebll = new ObneBex.SYS.BLL.Line.LineBLL(this);
                }
                return linebll;
            }
        }
        #endregion

        #region GuestBook
        private ObneBex.SYS.BLL.GuestBook.GuestBookBLL guestbookbll = null;
        public ObneBex.SYS.BLL.GuestBook.GuestBookBLL GuestBookBLL
        {
            get
            {
                if (guestbookbll == null)
                {
                    guestbookbll = new ObneBex.SYS.BLL.GuestBook.GuestBookBLL();
                }
                return guestbookbll;
            }
        }
        #endregion

        #region Map
        private ObneBex.SYS.BLL.Map.MapBLL  mapbll = null;
        public ObneBex.SYS.BLL.Map.MapBLL MapBLL
        {
            get
            {
                if (mapbll == null)
                {
                    mapbll = new ObneBex.SYS.BLL.Map.MapBLL();
                }
                return mapbll;
            }
        }
        #endregion

        #region 天气
        private ObneBex.SYS.BLL.Weather.WeatherBLL weatherbll = null;
        public ObneBex.SYS.BLL.Weather.WeatherBLL WeatherBLL
        {
            get
            {
                if (weatherbll == null)
                {
                    weatherbll = new ObneBex.SYS.BLL.Weather.WeatherBLL();
                }
                return weatherbll;
            }
        }
        #endregion

        #region Yacht
        private ObneBex.SYS.BLL.Yacht.YachtBLL yachtbll = null;
        public ObneBex.SYS.BLL.Yacht.YachtBLL YachtBLL
        {
            get
            {
                if (yachtbll == null)
                {
                    yachtbll = new ObneBex.SYS.BLL.Yacht.YachtBLL();
                }
                return yachtbll;
            }
        }
        #endregion

        #region 游船
        private ObneBex.SYS.BLL.Cruise.CruiseBLL cruisebll = null;
        public ObneBex.SYS.BLL.Cruise.CruiseBLL CruiseBLL
        {
            get
            {
                if (cruisebll == null)
                {
                    // Created without this ServiceBLL. Its brand, room, line, price and picture
                    // objects are cached inside that CruiseBLL, apart from those held here.
                    cruisebll = new  ObneBex.SYS.BLL.Cruise.CruiseBLL();
                }
                return cruisebll;
            }
        }
        #endregion

        #region 酒店

        private ObneBex.SYS.BLL.Hotel.HotelBLL hotelbll = null;
        public ObneBex.SYS.BLL.Hotel.HotelBLL HotelBLL
        {
            get
            {
                if (hotelbll == null)
                {
                    hotelbll = new ObneBex.SYS.BLL.Hotel.HotelBLL();
                }
                return hotelbll;
            }
        }

        #endregion

        #region SEO
        private ObneBex.SYS.BLL.SEO.SEOBLL seobll = null;
        public ObneBex.SYS.BLL.SEO.SEOBLL SEOBLL
        {
            get
            {
                if (seobll == null)
                {
                    seobll = new ObneBex.SYS.BLL.SEO.SEOBLL();
                }
                return seobll;
            }
        }
        #endregion

        #region  机票
        private ObneBex.SYS.BLL.Flight.FlightBLL flightbll=null;
        public ObneBex.SYS.BLL.Flight.FlightBLL FlightBLL
        {
            get
            {
                if (flightbll == null)
                {
                    flightbll = new  ObneBex.SYS.BLL.Flight.FlightBLL();
                }
                return flightbll;
            }
        }
        #endregion

        #region 网店

        private ObneBex.SYS.BLL.Shop.ShopBLL shopbll = null;
        public ObneBex.SYS.BLL.Shop.ShopBLL  ShopBLL
        {
            get
            {
                if (shopbll == null)
                {
                    // Shop, view and contact objects all receive this ServiceBLL. AdvertisementBLL
                    // uses ShopBLL for view IDs and shop rows, and ViewBLL for a mobile view's ad
                    // view, so these must be the same instances it reaches through its ServiceBLL.
                    shopbll = new ObneBex.SYS.BLL.Shop.ShopBLL(this);
                }
                return shopbll;
            }
        }

        private ObneBex.SYS.BLL.Shop.ViewBLL viewBLL = null;
        public ObneBex.SYS.BLL.Shop.ViewBLL ViewBLL
        {
            get
            {
                if (viewBLL == null)
                {
                    viewBLL = new ObneBex.SYS.BLL.Shop.ViewBLL(this);
                }
                return viewBLL;
            }
        }

        private ObneBex.SYS.BLL.Shop.ContactBLL contactBLL = null;
        public ObneBex.SYS.BLL.Shop.ContactBLL ContactBLL
        {
            get
            {
                if (contactBLL == null)
                {
                    contactBLL = new ObneBex.SYS.BLL.Shop.ContactBLL(this);
                }
                return contactBLL;
            }
        }

        #endregion

        #region 广告 
        private ObneBex.SYS.BLL.Advertisement.AdvertisementBLL advertisementbll = null;
        public ObneBex.SYS.BLL.Advertisement.AdvertisementBLL AdvertisementBLL
        {
            get
            {
                if (advertisementbll == null)
                {
                    // Receives this ServiceBLL and uses it for ShopBLL, ViewBLL and WebSafe when
                    // listing groups, deleting ads and writing logs.
                    advertisementbll = new ObneBex.SYS.BLL.Advertisement.AdvertisementBLL(this);
                }
                return advertisementbll;
            }
        }
        #endregion


        #region 网站信息
        private ObneBex.SYS.BLL.Analysis.AnalysisBLL analysisbll = null;
        public ObneBex.SYS.BLL.Analysis.AnalysisBLL AnalysisBLL
        {
            get
            {
                if (analysisbll == null)
                {
                    analysisbll = new ObneBex.SYS.BLL.Analysis.AnalysisBLL(this);
                }
                return analysisbll;
            }
        }
        #endregion


        #region 零售价
        private ObneBex.SYS.BLL.PriceControl.PriceControlBLL priceControlBLL = null;
        public ObneBex.SYS.BLL.PriceControl.PriceControlBLL PriceControlBLL
        {
            get
            {
                if (priceControlBLL == null)
                {
                    priceControlBLL = new ObneBex.SYS.BLL.PriceControl.PriceControlBLL();
                }
                return priceControlBLL;
            }
        }
        #endregion
        #region 有赞
        private ObneBex.SYS.BLL.YouZan.YouZanBLL youzanBLL = null;
        public ObneBex.SYS.BLL.YouZan.YouZanBLL YouZanBLL
        {
            get
            {
                if (youzanBLL == null)
                {
                    youzanBLL = new ObneBex.SYS.BLL.YouZan.YouZanBLL(this);
                }
                return youzanBLL;
            }
        }
        #endregion


        #region 发送邮件和短信
       
        private ObneBex.SYS.BLL.Public.MailSender mailsender = null;
        public ObneBex.SYS.BLL.Public.MailSender MailSender
        {
            get
            {
                if (mailsender == null)
                {
                    // The mail and SMS senders receive this ServiceBLL, so they use the same
                    // cached objects as the rest of the request.
                    mailsender = new ObneBex.SYS.BLL.Public.MailSender(this);
                }
                return mailsender;
            }
        }

        private ObneBex.SYS.BLL.Public.SmsSender smssender = null;
        public ObneBex.SYS.BLL.Public.SmsSender SmsSender
        {
            get
            {
                if (smssender == null)
                {
                    smssender = new ObneBex.SYS.BLL.Public.SmsSender(this);
                }
                return smssender;
            }
        }
        #endregion

        #region 用户模块
        private ObneBex.SYS.BLL.Public.UserBLL userBLL = null;
        public ObneBex.SYS.BLL.Public.UserBLL UserBLL
        {
            get
            {
                if (userBLL == null)
                {
                    // Receives this ServiceBLL like the other shared objects. Callers get one
                    // UserBLL per ServiceBLL instance.
                    userBLL = new ObneBex.SYS.BLL.Public.UserBLL(this);
                }
                return userBLL;
            }
        }

        #endregion



        #endregion
    }
}
