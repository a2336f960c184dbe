/*
 * Sets up the ASP.NET MVC site. An ordered route table maps friendly URLs for lines, articles,
 * sights, yachts, hotels, cars, visas, cruises, orders, the guest book and payment onto front-end
 * controllers, and maps "sys/..." URLs onto back-office controllers. Application_Start registers
 * those routes and runs site initialisation only when ConfigConst.Config is not "true"; while it
 * is "true", Application_BeginRequest sends requests to the configuration page instead.
 * Application_Error writes each unhandled exception, with request details, to a log folder.
 * GetVaryByCustomString splits output-cache entries into PC and mobile variants and redirects
 * mobile browsers to a shop's mobile domain.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Obrobex.Function;
using ObneBex.SYS.Config;
using ObneBex.Front.BLL;
using Obrobex.WebTest;
using ObneBex.Front.Web.Controllers.Help;
using System.Text.RegularExpressions;
using ObneBex.Front.COM;

namespace ObneBex.Front.Web
{
    // 注意: 有关启用 IIS6 或 IIS7 经典模式的说明，
    // 请访问 http://go.microsoft.com/?LinkId=9394801

    public class MvcApplication : System.Web.HttpApplication
    {
        /// <summary>
        /// Stays at DateTime.MinValue until Application_Start runs its initialisation branch, so it
        /// also remains MinValue when the site starts in configuration mode.
        /// </summary>
        public static DateTime StartDateTime = DateTime.MinValue;
        /// <summary>
        /// Matches messages such as "The file '/old/page.aspx' does not exist"; Application_Error
        /// uses it to send those errors to a separate NotFile log folder.
        /// </summary>
        Regex notFileRegex = new Regex("The file '[^']+' does not exist");
        /// <summary>
        /// Adds no filters, and Application_Start below does not call it, so this class registers
        /// no global MVC filters.
        /// </summary>
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
        }


        // 运行Web环境中的MVC应用程序
        private Regex mobileRegex = new Regex("iPhone|iPod|Android|ios");
        /// <summary>
        /// Passed to every front-end MapRoute so a controller name is looked up first in this
        /// namespace; SYSNameSpaces does the same for the "sys/..." routes, so equal controller
        /// names in the two areas resolve by route.
        /// </summary>
        private static string[] FrontNameSpaces = { "ObneBex.Front.Web.Controllers" };
        private static string[] SYSNameSpaces = { "ObneBex.SYS.Controller" };
        /// <summary>
        /// Routes are tried in the order they are added and the first match wins, so the order
        /// below is part of the behaviour. Fixed URLs such as ".../getjson", ".../print/..." and
        /// "hotel/listpart" come before the generic "{parameter}/{page}" routes that would
        /// otherwise capture them. The single-segment "{view}" route and the
        /// "{TagPinYin}/{classPinYin}/{page}" route come near the end. MVC checks each constraint
        /// as an anchored, case-insensitive regex over the whole segment value.
        /// </summary>
        public static void RegisterRoutes(RouteCollection routes)
        {
            //禁止路由{resource}.axd/{*pathInfo}
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.IgnoreRoute("{*pathInfo}", new { controller = @"[\.\w/-]+\.(jpg|gif|png|txt|js|css|swf)" });
            // Accepts letters optionally followed by one digit: "beijing" and "beijing2" pass,
            // while "beijing12" and "2beijing" fail.
            string ID = "[a-zA-Z]+[0-9]?";
            // Digits only, so routes can tell a numeric record id from a letter slug in the same
            // segment position.
            string IDs = "\\d+";
            // Registered first so bundle-style requests reach Compress/Index before any other
            // route. The whole path must end in ".js.aspx" or ".css.aspx" and may contain commas:
            // for "js/a.js,js/b.js.aspx", the character class takes "js/a.js,js/b" and the suffix
            // takes ".js.aspx".
            routes.MapRoute(
             "Compress.js_css",
              "{*path}",
              new { controller = "Compress", action = "Index" },
               new { path = @"[,|\.\w/-]+\.(js|css)\.aspx" },
               FrontNameSpaces
                );

            routes.MapRoute(
              "ICO",
              "favicon.ico",
              new { controller = "Home", action = "ICO" },
              FrontNameSpaces
               );

            //WebSit后台.aspx静态文件
            routes.MapRoute(
                "SYSMainUrlAspx",
                "sys/{controller}/{action}.aspx",
                new { controller = "Home", action = "Index" },
                new { controller = "[a-zA-Z0-9]+", action = "[a-zA-Z0-9]+" },
                SYSNameSpaces
                );
            //WebSit后台
            routes.MapRoute(
                "SYSDefault",
                "sys/{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = "" },
                new { controller = "[a-zA-Z0-9]+", action = "[a-zA-Z0-9]+", id = @"\d*" },
                SYSNameSpaces
                );

            //会员中心的地址静态文件
            routes.MapRoute(
                "MemberUrlAspx",
                "member/{action}",
                new { controller = "Member", action = "Index" },
                new { controller = "[a-zA-Z0-9]+", action = "[a-zA-Z0-9]+" },
                FrontNameSpaces
                );

            //线路下面添加路由
            routes.MapRoute(
               "LineGetJson",
               "xianlu/getjson",
               new { controller = "Line", action = "GetJson" },
               new { },
               FrontNameSpaces);
            // Must precede LineList, because "xianlu/print/123" also satisfies LineList ("print"
            // as parameter, 123 as page) and would otherwise reach Line/List.
            routes.MapRoute(
                "SiteLinePrint",
                "xianlu/print/{lineID}",
                new { controller = "Line", action = "Print" },
                new { lineID = IDs },
                FrontNameSpaces
            );

            // A single numeric segment such as "xianlu/123" becomes Line/Show; "xianlu/getjson"
            // was already claimed by LineGetJson above.
            routes.MapRoute(
                "SiteLineShow",
                "xianlu/{lineID}",
                new { controller = "Line", action = "Show" },
                new { lineID = IDs },
                FrontNameSpaces
            );

            // The parameter must start with a letter, end with a letter or digit and be at least
            // two characters long. The page defaults to 1, so "xianlu/beijing-3d" lists page 1 and
            // "xianlu/beijing-3d/4" lists page 4. "getjson" also fits this pattern, which is why
            // LineGetJson is registered earlier.
            routes.MapRoute(
                "LineList",
                "xianlu/{parameter}/{page}",
                new { controller = "Line", action = "List", page = "1" },
                new { parameter = @"[a-zA-Z][\-_0-9a-zA-Z]*[0-9a-zA-Z]", page = IDs },
                FrontNameSpaces
            );


            // Unlike the LineList parameter pattern, TagPinYin here does not allow underscores.
            routes.MapRoute(
                "Lineplan",
                "plan/{TagPinYin}",
                new { controller = "Line", action = "Plan" },
                new { TagPinYin = @"[a-zA-Z][\-0-9a-zA-Z]*[0-9a-zA-Z]" },
                FrontNameSpaces
            );

            routes.MapRoute(
                "LineZhuTiList",
                "zhuti/{parameter}/{page}",
                new { controller = "Line", action = "ZhuTiList", page = "1" },
                new { parameter = ID, page = IDs },
                FrontNameSpaces
            );

            // A bare "xianlu" goes to Line/Search; it has to sit above the later "{view}" route,
            // which would also accept that single segment.
            routes.MapRoute(
                "LineSearchList",
                "xianlu",
                new { controller = "Line", action = "Search" },
                null,
                FrontNameSpaces
            );

            // The page defaults to "0" here, not "1" as in the list routes, so "Qunar/Line" calls
            // the action with page 0.
            routes.MapRoute(
                "Qunar",
                "Qunar/Line/{page}",
                new { controller = "Qunar", action = "Line", page = "0" },
                new { page = IDs },
                FrontNameSpaces
            );

            // Same action as LineList with a leading StartCity segment checked by the ID pattern:
            // "sh/xianlu/island/2" gives StartCity "sh", parameter "island" and page 2.
            routes.MapRoute(
                "SiteLineList",
                "{StartCity}/xianlu/{parameter}/{page}",
                new { controller = "Line", action = "List", page = "1" },
                new { StartCity = ID, parameter = @"[a-zA-Z][\-_0-9a-zA-Z]*[0-9a-zA-Z]", page = IDs },
                FrontNameSpaces
            );

            // "beijing/zhuti" would also satisfy the final "{TagPinYin}/{classPinYin}/{page}"
            // route with its default page, so this earlier registration is what sends it to
            // Line/ZhuTi.
            routes.MapRoute(
                "SiteZhuTi",
                "{StartCity}/zhuti",
                new { controller = "Line", action = "ZhuTi" },
                new { StartCity = ID },
                FrontNameSpaces
            );

            // The parameter uses the ID pattern, so "sh/zhuti/haidao2/3" passes, but a hyphenated
            // slug that SiteLineList would accept does not.
            routes.MapRoute(
                "SiteLineZhuTiList",
                "{StartCity}/zhuti/{parameter}/{page}",
                new { controller = "Line", action = "ZhuTiList", page = "1" },
                new { StartCity = ID, parameter = ID, page = IDs },
                FrontNameSpaces
            );

            // StartCity appears only among the defaults and the constraints are null, so the first
            // segment is not pattern-checked here. Any "{segment}/xianlu" reaches Line/Search with
            // that segment as StartCity.
            routes.MapRoute(
                "SiteLineSearchList",
                "{StartCity}/xianlu",
                new { StartCity = ID, controller = "Line", action = "Search" },
                null,
                FrontNameSpaces
            );

            // Like SiteZhuTi, this must precede the final tag route, which would otherwise take
            // "sh/zhoubian".
            routes.MapRoute(
                "Sitezhoubian",
                "{StartCity}/zhoubian",
                new { controller = "Line", action = "zhoubian" },
                new { StartCity = ID },
                FrontNameSpaces
            );

            //资讯
            routes.MapRoute(
                "SiteArticleGetJson",
                "info/getjson",
                new { controller = "Article", action = "GetJson" },
                new { },
                FrontNameSpaces);
            // "info/getjson" also satisfies the classPinYin pattern, so SiteArticleGetJson is
            // registered above. "info/news" lists page 1 and "info/news/3" lists page 3.
            routes.MapRoute(
                "SiteArticleList",
                "info/{classPinYin}/{page}",
                new { controller = "Article", action = "List", page = "1" },
                new { classPinYin = ID, page = IDs },
                FrontNameSpaces
            );
            // "info/4521" fails SiteArticleList's classPinYin check above and lands here as an
            // article id.
            routes.MapRoute(
                "SiteArticleShow",
                "info/{articleID}",
                new { controller = "Article", action = "Show" },
                new { articleID = IDs },
                FrontNameSpaces
            );
            //景点
            routes.MapRoute(
               "SightsList",
               "jingdian/{page}",
               new { controller = "Sights", action = "List", page = "1" },
               new { page = IDs },
               FrontNameSpaces
             );
            // "jingdian" and "jingdian/3" are taken by SightsList above, whose page defaults to 1,
            // so only a letter slug such as "jingdian/xihu" reaches Sights/Show.
            routes.MapRoute(
             "SightsShow",
             "jingdian/{pinyin}",
             new { controller = "Sights", action = "Show" },
             new { pinyin = @"[a-zA-Z]+[0-9]?" },
             FrontNameSpaces
             );

            //游艇
            routes.MapRoute(
                "YachtGetJson",
                "yacht/getjson",
                new { controller = "Yacht", action = "GetJson" },
                new { },
                FrontNameSpaces);
            // Listed before YachtList, which would otherwise accept "timetable" as its parameter
            // with the default page.
            routes.MapRoute(
                "YachtTimetable",
                "yacht/timetable",
                new { controller = "Yacht", action = "timetable" },
                new { },
                FrontNameSpaces
            );

            routes.MapRoute(
                "YachtShow",
                "yacht/{yachtID}",
                new { controller = "Yacht", action = "Show" },
                new { yachtID = IDs },
                FrontNameSpaces
            );

            // Registered before YachtList, since "yacht/print/7" also fits YachtList's parameter
            // and page constraints.
            routes.MapRoute(
                "YachtPrint",
                "yacht/print/{yachtID}",
                new { controller = "Yacht", action = "Print" },
                new { yachtID = IDs },
                FrontNameSpaces
            );

            routes.MapRoute(
                "YachtList",
                "yacht/{parameter}/{page}",
                new { controller = "Yacht", action = "List", page = "1" },
                new { parameter = @"[a-zA-Z][\-_0-9a-zA-Z]*[0-9a-zA-Z]", page = IDs },
                FrontNameSpaces
            );

            //酒店列表部分页
            routes.MapRoute(
                "HotelListPart",
                "hotel/listpart/{parameter}/{page}",
                new { controller = "Hotel", action = "ListPart", parameter = "", page = "1" },
                new { parameter = @"[\-0-9a-zA-Z]*", page = IDs },
                FrontNameSpaces
            );
            // Comes after HotelListPart because "hotel/listpart/..." would also satisfy this
            // parameter. Here the parameter needs at least two characters and no underscores,
            // while ListPart accepts an empty one too: a bare "hotel/listpart" gives parameter ""
            // and page 1 there.
            routes.MapRoute(
                "HotelList",
                "hotel/{parameter}/{page}",
                new { controller = "Hotel", action = "List", page = "1" },
                new { parameter = @"[a-zA-Z][\-0-9a-zA-Z]*[0-9a-zA-Z]", page = IDs },
                FrontNameSpaces
            );

            // "hotel/123" fails HotelList's parameter pattern, which must start with a letter, and
            // so reaches Hotel/Show.
            routes.MapRoute(
                "HotelShow",
                "hotel/{hotelID}",
                new { controller = "Hotel", action = "Show" },
                new { hotelID = IDs },
                FrontNameSpaces
            );

            // A bare "hotel" goes to Hotel/Search and must stay above the "{view}" route.
            routes.MapRoute(
                "HotelSearch",
                "hotel",
                new { controller = "Hotel", action = "Search" },
                null,
                FrontNameSpaces
            );


            //汽车
            routes.MapRoute(
              "CarList",
              "Car/SearchCar",
              new { controller = "Car", action = "SearchCar" },
               FrontNameSpaces
           );

            routes.MapRoute(
                "CarShow",
                "Car/ChooseCar",
                new { controller = "Car", action = "ChooseCar" },
                FrontNameSpaces
            );


            //签证
            routes.MapRoute(
             "VisaGetJson",
             "visa/getjson",
             new { controller = "visa", action = "GetJson" },
             new { },
             FrontNameSpaces);

            // CountryPinYin must be letters with at most one trailing digit, so "visa/japan" shows
            // a country page and "visa/88" falls through to VisaShow. "visa/getjson" would match
            // here too, hence VisaGetJson above.
            routes.MapRoute(
             "VisaCountry",
             "visa/{CountryPinYin}",
             new { controller = "Visa", action = "Country" },
             new { CountryPinYin = @"[a-zA-Z]+[0-9]?" },
             FrontNameSpaces
             );

            routes.MapRoute(
            "VisaShow",
            "visa/{VisaID}",
            new { controller = "Visa", action = "Show" },
            new { VisaID = IDs },
            FrontNameSpaces
            );

            routes.MapRoute(
            "VisaSearch",
            "visa",
            new { controller = "Visa", action = "Search" },
            null,
            FrontNameSpaces
            );

            // "visa/japan.aspx" fails VisaCountry because the dot lies outside its anchored
            // pattern, so it reaches this route with AreaPinYin "japan".
            routes.MapRoute(
              "VisaArea",
              "visa/{AreaPinYin}.aspx",
              new { controller = "Visa", action = "Area" },
              new { AreaPinYin = @"[a-zA-Z]+[0-9]?" },
              FrontNameSpaces
              );


            //邮轮
            routes.MapRoute(
            "CruiseShow",
            "cruise/{cruiseID}",
            new { controller = "Cruise", action = "Show" },
            new { cruiseID = IDs },
            FrontNameSpaces
            );

            // Registered before routeList, so "cruise/route/15" goes to Cruise/Route with cruiseID
            // 15.
            routes.MapRoute(
            "CruiseRoute",
            "cruise/route/{cruiseID}",
            new { controller = "Cruise", action = "Route" },
            new { cruiseID = IDs },
            FrontNameSpaces
            );

            routes.MapRoute(
            "BrandRoute",
            "cruise/brand/{brandID}",
            new { controller = "Cruise", action = "Brand" },
            new { brandID = IDs },
            FrontNameSpaces
            );

            routes.MapRoute(
            "BrandIndex",
            "cruise/brand",
            new { controller = "Cruise", action = "BrandIndex" },
            FrontNameSpaces
            );

            // The parameter is either absent or starts with a hyphen: "cruise/route-asia/2" gives
            // parameter "-asia" and page 2, and the leading hyphen stays in the value passed to
            // RouteList.
            routes.MapRoute(
            "routeList",
            "cruise/route{parameter}/{page}",
            new { controller = "Cruise", action = "RouteList", page = "1" },
            new { parameter = @"([\-][\-0-9a-zA-Z]*)?", page = IDs },
            FrontNameSpaces
            );
            // A bare "cruise/route" reaches RouteList with parameter "" and page "1" through these
            // defaults.
            routes.MapRoute(
            "routeIndex",
            "cruise/route",
            new { controller = "Cruise", action = "RouteList" , parameter = "", page="1"},
            FrontNameSpaces
            );
            //预订
            routes.MapRoute(
                "yuding",
                "yuding/{BSortID}_{ID}",
                new { controller = "Order", action = "Index" },
                new { BSortID = IDs, ID = IDs },
                FrontNameSpaces);
            // The route above splits "yuding/3_105" into BSortID 3 and ID 105; a literal
            // "yuding/Success" has no digits on both sides of an underscore, so the two routes do
            // not compete.
            routes.MapRoute(
                "yuding.Success",
                "yuding/Success",
                new { controller = "Order", action = "Success" },
                FrontNameSpaces);
            //留言板
            routes.MapRoute(
                "liuyanGetJson",
                "guestbook/getjson",
                new { controller = "GuestBook", action = "GetJson" },
                new { },
                FrontNameSpaces);
            // The page is the digits after a literal "p", as in "liuyan/p2". There is no default,
            // so a bare "liuyan" skips this route and is left to the later "{view}" route.
            routes.MapRoute(
                "GuestBookList",
                "liuyan/p{page}",
                new { controller = "GuestBook", action = "List" },
                new { page = IDs },
                FrontNameSpaces
            );

            routes.MapRoute(
               "ShopGuestBookShow",
               "liuyan/{GBID}",
               new { controller = "GuestBook", action = "Show" },
               new { GBID = IDs },
                FrontNameSpaces
           );
            //支付
            routes.MapRoute(
              "Pay",
              "Pay/{action}",
              new { controller = "Pay", action = "Pay" },
              new { action = ID },
              FrontNameSpaces
        );
            //卡
            routes.MapRoute("CardUrlAspx", "Card/{action}.aspx", new { controller = "Card", action = "Index" }, new { controller = "[a-zA-Z0-9]+", action = "[a-zA-Z0-9]+" }, FrontNameSpaces);
            // "tongji" is fixed before the "{view}" route that follows. That route sends the empty
            // path to Home/Index with view "index", and any single letters-plus-optional-digit
            // segment such as "about" to Home/Index with that view. Every single-segment route
            // meant for another controller therefore has to be registered above it.
            routes.MapRoute(
               "ShopTongJi",
               "tongji",
               new { controller = "Home", action = "TongJi" },
               FrontNameSpaces
           );
            //首页
            routes.MapRoute(
                   "ShopTongYong",
                   "{view}",
                   new { controller = "Home", action = "Index", view = "index" },
                   new { view = ID },
                   FrontNameSpaces
           );
            //导航
            routes.MapRoute(
                  "navigation",
                  "navigation/{parameter}.html",
                  new { controller = "Home", action = "Navigation", parameter = "" },
                  new { parameter = @"[a-zA-Z][\-0-9a-zA-Z]*[0-9a-zA-Z]" },
                  FrontNameSpaces
             );

            // "navigation.html" cannot match "{view}" because of the dot, so its place after that
            // route causes no conflict.
            routes.MapRoute(
                   "navigationAll",
                   "navigation.html",
                   new { controller = "Home", action = "Navigation" },
                   FrontNameSpaces
            );

            //Tag
            routes.MapRoute(
                "TagGuestBookList",
                "{TagPinYin}/liuyan/{page}",
                new { controller = "GuestBook", action = "TagList", page = "1" },
                new { TagPinYin = ID, page = IDs },
                FrontNameSpaces
            );

            // The last and broadest route takes two ID-pattern segments and an optional numeric
            // page: "beijing/news" gives TagPinYin "beijing", classPinYin "news" and page 1.
            // Two-segment paths such as "sh/zhuti" or "sh/xianlu" are claimed by earlier routes
            // first.
            routes.MapRoute(
              "SiteTagArticleList",
              "{TagPinYin}/{classPinYin}/{page}",
              new { controller = "Article", action = "TagList", page = "1" },
              new { TagPinYin = ID, classPinYin = ID, page = IDs },
              FrontNameSpaces
          );
        }

        protected void Application_Start()
        {
            // When ConfigConst.Config is "true", nothing in this block runs: no routes, areas or
            // site data are set up, and Application_BeginRequest redirects requests to the
            // configuration page.
            if (ObneBex.SYS.Config.ConfigConst.Config != "true")
            {
                StartDateTime = DateTime.Now;
                RegisterRoutes(RouteTable.Routes);
                // Runs after RegisterRoutes, so area routes are appended behind the whole table
                // above, including "{view}" and the tag routes, and are tried only when none of
                // those match.
                AreaRegistration.RegisterAllAreas();
                ObneBex.Front.COM.Config.InitConfig();
                RunTime.MaxSecondsRecord = 0.2;
                ObneBex.Front.Web.Controllers.Help.SiteMap.Build();
                ObneBex.Web.Controllers.Front.Help.Analysis.TongJi();
                ObneBex.Web.Controllers.Front.Help.Task.TaskStart();

                // Overwrites the virtual paths with physical ones in place. The mapping must
                // therefore run only once per start, and code started earlier in this method sees
                // the unmapped values.
                ObneBex.SYS.Config.ConfigConst.logsDir = Server.MapPath(ObneBex.SYS.Config.ConfigConst.logsDir);
                ObneBex.Front.COM.WebConfig.AlamoLogsDir = Server.MapPath(ObneBex.Front.COM.WebConfig.AlamoLogsDir);
            }
        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {
            // Checked on every request. IndexOf here is case-sensitive, so a path containing
            // "Config.aspx" anywhere passes through, while a lower-case "config.aspx" is still
            // redirected.
            if (ObneBex.SYS.Config.ConfigConst.Config == "true"
                && Request.Url.AbsolutePath.IndexOf("Config.aspx") == -1)
            {
                Response.Redirect("~/Config.aspx");
                Response.End();
            }
        }

        protected void Application_Error(Object sender, EventArgs e)
        {
            // GetBaseException returns the innermost exception, so wrappers around the original
            // error are dropped and the log shows the error that actually occurred.
            Exception ex = Server.GetLastError().GetBaseException();
            string errorMsg = ex.ToString();
            try
            {

                // Each template keeps its "{0}" placeholder until it is filled below. The four
                // lines are appended after the exception text in a fixed order: referrer, current
                // URL, user agent, IP.
                string errorMsgRefererUrl = "\r\n来源地址：{0}";
                string errorMsgCurrentUrl = "\r\n当前地址：{0}";
                string errorMsgBrowserType = "\r\n浏览器类型：{0}";
                string errorMsgUserIP = "\r\nIP：{0}";

                // A request without a Referer header yields the literal text "null" rather than a
                // blank.
                if (Request.UrlReferrer != null)
                {
                    errorMsgRefererUrl = string.Format(errorMsgRefererUrl, Request.UrlReferrer.AbsoluteUri);   //获取用户进入的页面
                }
                else
                {
                    errorMsgRefererUrl = string.Format(errorMsgRefererUrl, "null");
                }
                if (Request.Url != null)
                {
                    errorMsgCurrentUrl = string.Format(errorMsgCurrentUrl, Request.Url.AbsoluteUri);  //获取当前的页面URL
                }
                else
                {
                    errorMsgCurrentUrl = string.Format(errorMsgCurrentUrl, "null");
                }
                // A missing User-Agent is formatted as an empty string.
                errorMsgBrowserType = string.Format(errorMsgBrowserType, Request.UserAgent);   //获取用户的浏览器类型
                errorMsgUserIP = string.Format(errorMsgUserIP, Request.UserHostAddress);        //获取用户IP

                ObneBex.Front.BLL.ServiceBLL serviceBLL = new ObneBex.Front.BLL.ServiceBLL();
                string folder = Server.MapPath("~/App_Data/logs/");
                // The test runs on the base exception's message, so missing-page errors are logged
                // under App_Data/logs/NotFile/ instead of App_Data/logs/.
                if (notFileRegex.IsMatch(ex.Message))
                {
                    folder += "NotFile/";
                }
                FilesOP.WriteErrLog(errorMsg + errorMsgRefererUrl + errorMsgCurrentUrl + errorMsgBrowserType + errorMsgUserIP, folder, true, true);
            }
            catch (Exception exx)
            {
                // If gathering the request details throws, only that secondary exception is
                // written to the main log folder; the original exception text is not part of this
                // entry.
                FilesOP.WriteErrLog(exx.ToString(), Server.MapPath("~/App_Data/logs/"), true, true);
            }
        }



        /// <summary>
        /// Output caching calls this for pages that vary by the custom string "UserAgent". The
        /// returned "Mobile" or "PC" becomes part of the cache key, so such a page is cached in at
        /// most two variants; any other argument goes to the base implementation.
        /// </summary>
        public override string GetVaryByCustomString(HttpContext context, string arg)
        {
            if (arg == "UserAgent")
            {
                // The shop is looked up by the lower-cased host name, so the letter case of the
                // host does not change which shop is found.
                ObneBex.Front.COM.ShopEntity shopEntity = ObneBex.Front.COM.Config.GetShopEntity(context.Request.Url.Host.ToLower());
                // Redirects only when all three hold: the host's shop is not itself mobile, the
                // User-Agent contains "iPhone", "iPod", "Android" or "ios" (case-sensitive), and
                // the query string lacks change=false. An Android browser opening "/?change=false"
                // therefore stays on the PC page and gets "PC". A null User-Agent is treated as
                // empty and never matches.
                if (!shopEntity.IsMobile && mobileRegex.IsMatch(context.Request.UserAgent ?? string.Empty) && Request.QueryString["change"] != "false")
                {
                    // Without a configured MobileDomain, mobile browsers fall through to "PC" with
                    // no redirect.
                    if (!string.IsNullOrWhiteSpace(shopEntity.MobileDomain))
                    {
                        // Sends the browser to the root of the mobile domain over plain HTTP; the
                        // current path and query string are not carried over.
                        Response.Redirect("http://" + shopEntity.MobileDomain + "/");
                        return "Mobile";
                    }
                }
                return "PC";
            }
            else
                return base.GetVaryByCustomString(context, arg);
        }


    }
}
