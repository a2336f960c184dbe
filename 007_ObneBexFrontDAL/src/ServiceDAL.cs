/*
 * Gives callers one shared object through which each front-end data-access class is reached.
 * GetServiceDAL creates the single ServiceDAL on first use and returns the same one afterwards.
 * Its field initializers build one instance of each DAL class, so each property returns the same
 * DAL object for as long as the static instance lives. Callers on different threads therefore
 * share these DAL instances and any state held inside them.
 */
namespace ObneBex.Front.DAL
{
    /// <summary>
    /// 初始化DAL实例类
    /// </summary>
    public class ServiceDAL
    {
        /// <summary>
        /// Because the constructor is private, code outside the class can get an instance only
        /// through GetServiceDAL.
        /// </summary>
        private ServiceDAL()
        {
        }
        /// <summary>
        /// This stays null until the first GetServiceDAL call completes, and nothing here reassigns
        /// it afterwards.
        /// </summary>
        private static ServiceDAL instance = null;
        //实例化一个对象

        private static object instanceLock = new object();
        /// <summary>
        /// The outer null test skips the lock once the instance exists. The inner test stops a
        /// thread that waited on the lock from creating a second object after the first thread
        /// finished. Two threads arriving together therefore receive the same instance.
        /// </summary>
        public static ServiceDAL GetServiceDAL()
        {
            if (instance == null)
            {
                lock (instanceLock)
                {
                    if (instance == null)
                        instance = new ServiceDAL();
                }
            }
            return instance;
        }

        //基类
        BaseDAL frontbasedal = new BaseDAL();
        /// <summary>
        /// Field initializers run as part of the private constructor, so building the singleton
        /// builds every DAL below in declaration order. If any of those constructors throws,
        /// GetServiceDAL throws and instance stays null, so the next call tries again.
        /// </summary>
        public BaseDAL FrontBaseDAL
        {
            get
            {
                return frontbasedal;
            }
        }



        //图片
        ObneBex.Front.DAL.Pic.PicDAL picdal = new Pic.PicDAL();
        /// <summary>
        /// PicDAL derives from BaseDAL, so this object and FrontBaseDAL are two separate BaseDAL
        /// instances.
        /// </summary>
        public ObneBex.Front.DAL.Pic.PicDAL PicDAL
        {
            get
            {
                return picdal;
            }
        }


        //游艇
        ObneBex.Front.DAL.Yacht.YachtDAL yachtdal = new Yacht.YachtDAL();
        public ObneBex.Front.DAL.Yacht.YachtDAL YachtDAL
        {
            get
            {
                return yachtdal;
            }
        }


        //路线
        ObneBex.Front.DAL.Line.LineDAL linedal = new Line.LineDAL();
        public ObneBex.Front.DAL.Line.LineDAL LineDAL
        {
            get
            {
                return linedal;
            }
        }


        //酒店
        ObneBex.Front.DAL.Hotel.HotelDAL hotelDAL = new Hotel.HotelDAL();
        public ObneBex.Front.DAL.Hotel.HotelDAL HotelDAL
        {
            get
            {
                return hotelDAL;
            }
        }


        //SEO
        ObneBex.Front.DAL.SEO.SEODAL seoDAL = new SEO.SEODAL();
        public ObneBex.Front.DAL.SEO.SEODAL SEODAL
        {
            get
            {
                return seoDAL;
            }
        }


        //资讯文章
        Article.ArticleDAL articledal = new Article.ArticleDAL();

        /// <summary>
        /// 获取资讯文章操作类的实例
        /// </summary>
        public ObneBex.Front.DAL.Article.ArticleDAL ArticleDAL
        {
            get
            {
                return articledal;
            }
        }


        // 签证
        Visa.VisaDAL visadal = new Visa.VisaDAL();
        public ObneBex.Front.DAL.Visa.VisaDAL VisaDAL
        {
            get
            {
                return visadal;
            }
        }
        // 门票
        Tickets.TicketsDAL ticketsdal = new Tickets.TicketsDAL();
        public ObneBex.Front.DAL.Tickets.TicketsDAL TicketsDAL
        {
            get
            {
                return ticketsdal;
            }
        }
        // 租车
        CarRental.CarRentalDAL carrentaldal = new CarRental.CarRentalDAL();
        public ObneBex.Front.DAL.CarRental.CarRentalDAL CarRentalDAL
        {
            get
            {
                return carrentaldal;
            }
        }
        // 机票
        Flight.FlightDAL flightdal = new Flight.FlightDAL();
        public ObneBex.Front.DAL.Flight.FlightDAL FlightDAL
        {
            get
            {
                return flightdal;
            }
        }
        //留言
        GuestBook.GuestBookDAL guestbookdal = new GuestBook.GuestBookDAL();
        /// <summary>
        /// 获取留言操作类的实例
        /// </summary>
        public ObneBex.Front.DAL.GuestBook.GuestBookDAL GuestBookDAL
        {
            get
            {
                return guestbookdal;
            }
        }
        //导游
        Guide.GuideDAL guidedal = new Guide.GuideDAL();
        /// <summary>
        /// 获取导游操作类的实例
        /// </summary>
        public ObneBex.Front.DAL.Guide.GuideDAL GuideDAL
        {
            get
            {
                return guidedal;
            }
        }


        //邮轮
        ObneBex.Front.DAL.Cruise.CruiseDAL cruiseDAL = new Cruise.CruiseDAL();
        public ObneBex.Front.DAL.Cruise.CruiseDAL CruiseDAL
        {
            get
            {
                return cruiseDAL;
            }
        }
        
        /// <summary>
        /// 广告操作DAL
        /// </summary>
        Advertisement.AdvertisementDAL advertisementdal = new Advertisement.AdvertisementDAL();
        public ObneBex.Front.DAL.Advertisement.AdvertisementDAL AdvertisementDAL
        {
            get
            {
                return advertisementdal;
            }
        }
        /// <summary>
        /// 统计DAL
        /// </summary>
        Analysis.AnalysisDAL analysisdal = new Analysis.AnalysisDAL();
        public ObneBex.Front.DAL.Analysis.AnalysisDAL AnalysisDAL
        {
            get
            {
                return analysisdal;
            }
        }
        
        /// <summary>
        /// 不同购物业务上下文ShopDAL
        /// </summary>
        Shop.ShopDAL shopDAL = new Shop.ShopDAL();
        public ObneBex.Front.DAL.Shop.ShopDAL ShopDAL
        {
            get
            {
                return shopDAL;
            }
        }
        /// <summary>
        /// 标签上下文TagDAL
        /// </summary>
        Tag.TagDAL tagDAL = new Tag.TagDAL();
        public ObneBex.Front.DAL.Tag.TagDAL TagDAL
        {
            get
            {
                return tagDAL;
            }
        }
        
        /// <summary>
        /// 商家任务上下文TaskDAL
        /// </summary>
        Task.TaskDAL taskDAL = new Task.TaskDAL();
        /// <summary>
        /// Like every getter here, this one only returns a field assigned with new during
        /// construction. It therefore never yields null once GetServiceDAL has returned.
        /// </summary>
        public ObneBex.Front.DAL.Task.TaskDAL TaskDAL
        {
            get
            {
                return taskDAL;
            }
        }
        
    }
}
