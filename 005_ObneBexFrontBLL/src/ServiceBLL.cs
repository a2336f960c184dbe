/*
 * Acts as the hub from which pages reach each business-logic object. Each property creates its BLL
 * on first access, passing this instance, and afterwards returns that same object. Every BLL
 * therefore shares this ServiceBLL and sees the shopEntity it was built with. A static instance
 * built with no shop is available through GetServiceBLLSingle. The ShopEntity constructor yields
 * shop-specific hubs, and their BLLs are separate from those of the static one. TagMap differs
 * from the rest: it holds a DAL object created without any reference back to the hub.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ObneBex.Front.COM;
using ObneBex.Front.DAL;

namespace ObneBex.Front.BLL
{
    /// <summary>
    /// ServiceBLL 的摘要说明
    /// </summary>
    public class ServiceBLL
    {
        /// <summary>
        /// Public and assignable; stays null for the static instance and for any object made with
        /// the parameterless constructor.
        /// </summary>
        public ShopEntity shopEntity = null;
        /// <summary>
        /// Created once when the type initialises, through the parameterless constructor, so its
        /// shopEntity is null.
        /// </summary>
        private static ServiceBLL ServiceBLLSingle = new ServiceBLL();

        /// <summary>
        /// Returns the same static object on every call; nothing in this class replaces it.
        /// </summary>
        public static ServiceBLL GetServiceBLLSingle()
        {
            return ServiceBLLSingle;
        }

        public ServiceBLL()
        {
        }

        /// <summary>
        /// Each instance made here keeps its own set of lazily created BLLs, so objects are not
        /// shared between hubs for different shops.
        /// </summary>
        public ServiceBLL(ShopEntity shopEntity)
        {
            this.shopEntity = shopEntity;
        }

        /// <summary>
        /// This and every backing field below starts null and is filled by its property on first
        /// read.
        /// </summary>
        private BaseBLL basebll = null;
        /// <summary>
        /// 公共BLL对象
        /// </summary>
        public BaseBLL BaseBLL
        {
            get
            {
                // The null check makes creation lazy: the first read builds the object and later
                // reads reuse it for the life of this ServiceBLL.
                if (basebll == null)
                {
                    // Passing this lets BaseBLL reach back to the hub and, through it, the
                    // shopEntity.
                    basebll = new BaseBLL(this);
                }
                // Callers that keep the returned reference hold the same instance that later reads
                // of this property return.
                return basebll;
            }
        }

        private ObneBex.Front.BLL.Pic.PicBLL picbll = null;
        /// <summary>
        /// 图片BLL对象
        /// </summary>
        public ObneBex.Front.BLL.Pic.PicBLL PicBLL
        {
            get
            {
                if (picbll == null)
                {
                    // PicBLL's constructor hands this to BaseBLL and sets its table and key, so
                    // the cached object already carries those settings.
                    picbll = new ObneBex.Front.BLL.Pic.PicBLL(this);
                }
                return picbll;
            }
        }


        private ObneBex.Front.BLL.Yacht.YachtBLL yachtbll = null;
        /// <summary>
        /// 邮轮BLL对象
        /// </summary>
        public ObneBex.Front.BLL.Yacht.YachtBLL YachtBLL
        {
            get
            {
                if (yachtbll == null)
                {
                    // YachtBLL and CruiseBLL below are separate types with separate cached
                    // instances, though both serve cruise data.
                    yachtbll = new ObneBex.Front.BLL.Yacht.YachtBLL(this);
                }
                return yachtbll;
            }
        }


        private ObneBex.Front.BLL.Line.LineBLL linebll = null;
        /// <summary>
        /// 航线BLL对象
        /// </summary>
        public ObneBex.Front.BLL.Line.LineBLL LineBLL
        {
            get
            {
                if (linebll == null)
                {
                    linebll = new ObneBex.Front.BLL.Line.LineBLL(this);
                }
                return linebll;
            }
        }

        private ObneBex.Front.BLL.Hotel.HotelBLL hotelbll = null;
        /// <summary>
        /// 酒店BLL对象
        /// </summary>
        public ObneBex.Front.BLL.Hotel.HotelBLL HotelBLL
        {
            get
            {
                if (hotelbll == null)
                {
                    hotelbll = new ObneBex.Front.BLL.Hotel.HotelBLL(this);
                }
                return hotelbll;
            }
        }

        private ObneBex.Front.BLL.SEO.SEOBLL seobll = null;
        /// <summary>
        /// SEO BLL对象
        /// </summary>
        public ObneBex.Front.BLL.SEO.SEOBLL SEOBLL
        {
            get
            {
                if (seobll == null)
                {
                    seobll = new ObneBex.Front.BLL.SEO.SEOBLL(this);
                }
                return seobll;
            }
        }

        private ObneBex.Front.BLL.Cruise.CruiseBLL cruisebll = null;
        /// <summary>
        /// 国内游轮BLL对象
        /// </summary>
        public ObneBex.Front.BLL.Cruise.CruiseBLL CruiseBLL
        {
            get
            {
                if (cruisebll == null)
                {
                    // CruiseBLL's constructor likewise passes this to BaseBLL and sets its own
                    // table and key before the object is cached.
                    cruisebll = new ObneBex.Front.BLL.Cruise.CruiseBLL(this);
                }
                return cruisebll;
            }
        }

        private ObneBex.Front.BLL.Article.ArticleBLL articleBLL = null;
        /// <summary>
        /// 文章资讯BLL
        /// </summary>
        public ObneBex.Front.BLL.Article.ArticleBLL ArticleBLL
        {
            get
            {
                if (articleBLL == null)
                {
                    articleBLL = new ObneBex.Front.BLL.Article.ArticleBLL(this);
                }
                return articleBLL;
            }
        }

        private ObneBex.Front.BLL.Analysis.AnalysisBLL analysisBLL = null;
        /// <summary>
        /// 航线后台功能Analysis
        /// </summary>
        public ObneBex.Front.BLL.Analysis.AnalysisBLL AnalysisBLL
        {
            get
            {
                if (analysisBLL == null)
                {
                    analysisBLL = new ObneBex.Front.BLL.Analysis.AnalysisBLL(this);
                }
                return analysisBLL;
            }
        }

        private ObneBex.Front.BLL.Visa.VisaBLL visaBLL = null;
        /// <summary>
        /// 签证BLL
        /// </summary>
        public ObneBex.Front.BLL.Visa.VisaBLL VisaBLL
        {
            get
            {
                if (visaBLL == null)
                {
                    visaBLL = new ObneBex.Front.BLL.Visa.VisaBLL(this);
                }
                return visaBLL;
            }
        }

        private ObneBex.Front.BLL.Tickets.TicketsBLL ticketsbll = null;
        /// <summary>
        /// 门票BLL
        /// </summary>
        public ObneBex.Front.BLL.Tickets.TicketsBLL TicketsBLL
        {
            get
            {
                if (ticketsbll == null)
                {
                    ticketsbll = new ObneBex.Front.BLL.Tickets.TicketsBLL(this);
                }
                return ticketsbll;
            }
        }

        private ObneBex.Front.BLL.CarRental.CarRentalBLL carrentalbll = null;
        /// <summary>
        /// 租车BLL
        /// </summary>
        public ObneBex.Front.BLL.CarRental.CarRentalBLL CarRentalBLL
        {
            get
            {
                if (carrentalbll == null)
                {
                    // CarRentalBLL and AlamoBLL further down are separate types with separate
                    // backing fields, though both are described as car rental.
                    carrentalbll = new ObneBex.Front.BLL.CarRental.CarRentalBLL(this);
                }
                return carrentalbll;
            }
        }

        private ObneBex.Front.BLL.Flight.FlightBLL flightbll = null;
        /// <summary>
        /// 机票BLL
        /// </summary>
        public ObneBex.Front.BLL.Flight.FlightBLL FlightBLL
        {
            get
            {
                if (flightbll == null)
                {
                    flightbll = new ObneBex.Front.BLL.Flight.FlightBLL(this);
                }
                return flightbll;
            }
        }

        private ObneBex.Front.BLL.GuestBook.GuestBookBLL guestbookbll = null;
        /// <summary>
        /// 留言BLL
        /// </summary>
        public ObneBex.Front.BLL.GuestBook.GuestBookBLL GuestBookBLL
        {
            get
            {
                if (guestbookbll == null)
                {
                    guestbookbll = new ObneBex.Front.BLL.GuestBook.GuestBookBLL(this);
                }
                return guestbookbll;
            }
        }

        private ObneBex.Front.BLL.Guide.GuideBLL guidebll = null;
        /// <summary>
        /// 文章BLL
        /// </summary>
        public ObneBex.Front.BLL.Guide.GuideBLL GuideBLL
        {
            get
            {
                if (guidebll == null)
                {
                    guidebll = new ObneBex.Front.BLL.Guide.GuideBLL(this);
                }
                return guidebll;
            }
        }

        private ObneBex.Front.BLL.Advertisement.AdvertisementBLL advertisementbll = null;
        /// <summary>
        /// 广告BLL
        /// </summary>
        public ObneBex.Front.BLL.Advertisement.AdvertisementBLL AdvertisementBLL
        {
            get
            {
                if (advertisementbll == null)
                {
                    advertisementbll = new ObneBex.Front.BLL.Advertisement.AdvertisementBLL(this);
                }
                return advertisementbll;
            }
        }

        private ObneBex.Front.BLL.Shop.ShopBLL shopbll = null;
        /// <summary>
        /// 门店业务
        /// </summary>
        public ObneBex.Front.BLL.Shop.ShopBLL ShopBLL
        {
            get
            {
                if (shopbll == null)
                {
                    shopbll = new ObneBex.Front.BLL.Shop.ShopBLL(this);
                }
                return shopbll;
            }
        }

        private ObneBex.Front.BLL.Car.AlamoBLL alamoBLL = null;
        /// <summary>
        /// 租车
        /// </summary>        
        public ObneBex.Front.BLL.Car.AlamoBLL AlamoBLL
        {
            get
            {
                if (alamoBLL == null)
                {
                    // Held per hub instance; QueryParameters calls AlamoBLL.GetDomain on the type,
                    // so it does not go through this property.
                    alamoBLL = new ObneBex.Front.BLL.Car.AlamoBLL(this);
                }
                return alamoBLL;
            }
        }

        private ObneBex.Front.BLL.Tag.TagBLL tagBLL = null;
        /// <summary>
        /// 各种标签 
        /// </summary>
        public ObneBex.Front.BLL.Tag.TagBLL TagBLL
        {
            get
            {
                if (tagBLL == null)
                {
                    tagBLL = new ObneBex.Front.BLL.Tag.TagBLL(this);
                }
                return tagBLL;
            }
        }

        private ObneBex.Front.DAL.Tag.TagDAL tagmap = null;
        /// <summary>
        /// 各种标签的表关系 
        /// </summary>
        public ObneBex.Front.DAL.Tag.TagDAL TagMap
        {
            get
            {
                if (tagmap == null)
                {
                    // Created with no constructor arguments, unlike the BLLs above, so it holds no
                    // link to this hub or its shopEntity.
                    tagmap = new ObneBex.Front.DAL.Tag.TagDAL();
                }
                return tagmap;
            }
        }

    }
}
