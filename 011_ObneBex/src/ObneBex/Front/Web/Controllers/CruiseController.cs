/*
 * Serves the public cruise pages: the detail and route pages for one cruise, a paged route list
 * filtered by area, brand and departure city, and the detail and index pages for brands. Each
 * action first builds the shop view model with GetModel and returns nothing when no shop entity is
 * resolved. The detail actions read one row through CruiseBLL and switch to the 404 view when the
 * lookup finds no row. RouteList reads its filters and page number from one dash-separated URL
 * segment through AnalyzeParameter, then uses the names it looks up to build the page title and
 * the paging links.
 */
using System;
using System.Web.Mvc;
using System.Text.RegularExpressions;
using DorroDex;
using Obrobex.DBUtility;
using Obrobex.Function;

namespace ObneBex.Front.Web.Controllers
{
    /// <summary>
    /// 邮轮控制器
    /// </summary>
    public class CruiseController : BaseCtl
    {
        private static Regex intRegex = new Regex("^\\d+$", RegexOptions.Compiled);

        /// <summary>
        /// 邮轮详情页
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Show(string cruiseID)
        {
            #region 邮轮详情
            var model = this.GetModel<System.Data.DataRow>();
            // A null ActionResult makes MVC send an empty body, so no page is rendered when no
            // shop is resolved.
            if (model.ShopEntity == null) return null;
            System.Data.DataTable dt = model.serviceBLL.CruiseBLL.Read(cruiseID);
            // This is set before the existence check, so the 404 view also receives the requested
            // ID.
            ViewData["cruiseID"] = cruiseID;
            if (dt.Rows.Count == 0)
            {
                return View404("邮轮不存在");
            }
            else
            {
                // Only the first row is kept, and the view receives that DataRow rather than the
                // table.
                model.Data = dt.Rows[0];
            }
            #endregion
            // The view is recorded for statistics only after the cruise has been found, so unknown
            // IDs are not counted. Route makes no such call.
            model.serviceBLL.AnalysisBLL.TongJi(GetClientID(), "ll", "yl", cruiseID);
            return View(model);
        }

        /// <summary>
        /// 邮轮详路线详情页
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Route(string cruiseID)
        {
            #region 邮轮详情
            var model = this.GetModel<System.Data.DataRow>();
            if (model.ShopEntity == null) return null;
            System.Data.DataTable dt = model.serviceBLL.CruiseBLL.Read(cruiseID);
            ViewData["cruiseID"] = cruiseID;
            if (dt.Rows.Count == 0)
            {
                return View404("邮轮不存在");
            }
            else
            {
                model.Data = dt.Rows[0];
            }
            #endregion
            return View(model);
        }
        /// <summary>
        /// 邮轮路线列表
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult RouteList(string parameter)
        {
            var model = this.GetModel<System.Data.DataTable>();
            if (model.ShopEntity == null) return null;
            // Index 0 holds the page, 1 the area, 2 the brand and 3 the departure city. A value of
            // -1 means that filter was absent.
            int[] p = AnalyzeParameter(parameter);//参数解析
            string areaID = "";
            string brandID = "";
            string cityID = "";
            int pageindex = 1;
            string title = "";
            // A page number of 0 or less keeps the default of 1.
            if (p[0] > 0)
            {
                pageindex = p[0];
            }

            if (p[1] > 0)
            {
                areaID = p[1].ToString();
                // The title joins whichever names are found, in area, brand, city order. For
                // example, an area and a city give the area name, then the city name, then 出发.
                title += ReadTableField.GetStringT1Row(model.serviceBLL.CruiseBLL.AreaList(areaID), "AreaName");
            }
            if (p[2] > 0)
            {
                brandID = p[2].ToString();
                title += ReadTableField.GetStringT1Row(model.serviceBLL.CruiseBLL.BrandRead(brandID), "BrandName");
            }
            if (p[3] > 0)
            {
                cityID = p[3].ToString();
                title += ReadTableField.GetStringT1Row(model.serviceBLL.CruiseBLL.CityList(cityID), "cityName") + "出发";
            }
            ViewData["title"] = title;
            ViewData["areaID"] = areaID;
            ViewData["brandID"] = brandID;
            ViewData["cityID"] = cityID;
            // The page size 20 is passed as text here and as a number to Pagination. Both must
            // match, or the page links will not line up with the rows shown.
            System.Data.DataSet dt = model.serviceBLL.CruiseBLL.RouteListPage("20", pageindex.ToString(), areaID, brandID, cityID);
            model.Data = dt.Tables[1];
            // The count is the second column of the first row of table 0. Table 1 holds only the
            // rows for this page.
            int recordCount = Convert.ToInt32(dt.Tables[0].Rows[0][1]);
            ViewData["TotalRecord"] = recordCount;
            string url = model.ShopUrl.CruiseRouteList(areaID, brandID, cityID);
            // Page links are formed as url-pN. The bare url is passed as a separate argument.
            string pagination = Help.WebUI.Pagination(url + "-p{0}", url, pageindex, 20, recordCount, 3);
            ViewData["pagestr"] = pagination;


            return View(model);
        }

        /// <summary>
        /// 解析参数
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private int[] AnalyzeParameter(string parameter)
        {
            // Six slots are allocated, but callers read only the first four. The page defaults to
            // 1 and each filter to -1.
            int[] p = { 1, -1, -1, -1, -1, -1 }; //页码 地区 品牌 出发城市

            // Segment 0 is skipped. The rest may carry a, b, c and p prefixes in that order, and
            // each one is optional. For "x-b5-p3", b5 sets brand 5, the c check fails on p3, and
            // the p check takes it, giving {3,-1,5,-1,-1,-1}. A segment with an unmatched prefix
            // blocks every segment after it. A null parameter throws on Split, and non-numeric
            // text after a prefix makes int.Parse throw FormatException.
            string[] ps = parameter.Split('-');
            int i = 1;
            if (ps.Length > i)
            {
                string str1 = ps[i];
                if (str1.StartsWith("a"))
                {
                    p[1] = int.Parse(str1.TrimStart('a'));
                    // i advances only on a match, so when a filter is omitted the next check
                    // examines the same segment.
                    i++;
                }
            }

            if (ps.Length > i)
            {
                string str1 = ps[i];
                if (str1.StartsWith("b"))
                {
                    p[2] = int.Parse(str1.TrimStart('b'));
                    i++;
                }
            }


            if (ps.Length > i)
            {
                string str1 = ps[i];
                if (str1.StartsWith("c"))
                {
                    p[3] = int.Parse(str1.TrimStart('c'));
                    i++;
                }
            }


            if (ps.Length > i)
            {
                string str1 = ps[i];
                if (str1.StartsWith("p"))
                {
                    p[0] = int.Parse(str1.TrimStart('p'));
                    i++;
                }
            }

            return p;
        }

        /// <summary>
        /// 邮轮品牌信息
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Brand(string brandID)
        {
            var model = this.GetModel<System.Data.DataRow>();
            if (model.ShopEntity == null) return null;
            System.Data.DataTable dt = model.serviceBLL.CruiseBLL.BrandRead(brandID);
            ViewData["brandID"] = brandID;
            if (dt.Rows.Count == 0)
            {
                // A missing brand shows the same 404 message as a missing cruise.
                return View404("邮轮不存在");
            }
            else
            {
                model.Data = dt.Rows[0];
            }
            return View(model);
        }


        /// <summary>
        /// 邮轮品牌列表
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult BrandIndex()
        {
            var model = this.GetModel<System.Data.DataRow>();
            // No data is loaded here; the view receives only the shop model.
            if (model.ShopEntity == null) return null; 
            return View(model);
        }
    }
}
