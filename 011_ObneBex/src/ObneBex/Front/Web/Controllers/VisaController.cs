/*
 * Serves the public visa pages of a shop: a single visa, a country's visa page, a list of
 * countries per area, keyword search with pagination, and HTML fragments for paged country and
 * visa lists. Every action first builds a view model with GetModel and stops with a null result
 * when it has no ShopEntity. It then reads DataTables or DataSets from serviceBLL.VisaBLL and
 * stores the first row or table in Data. Lookups that find nothing return View404. Paged queries
 * return a DataSet whose first table holds the total count in row 0, column 1, and whose second
 * table holds the rows of the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using ObneBex.Front.Web;
using Obrobex.Function;
using System.Data;
using Obrobex.DBUtility;
using ObneBex.Front.Web.Controllers.Help;
using ObneBex.SYS.BLL;
using System.Text.RegularExpressions;

namespace ObneBex.Front.Web.Controllers
{
    public class VisaController : BaseCtl
    {

        /// <summary>
        /// Accepts only strings of one or more digits, so an empty string fails. Search uses it to
        /// reject a page value that is not a number before it reaches int.Parse.
        /// </summary>
        static Regex intRegex = new Regex(@"^\d+$", RegexOptions.Compiled);

        /// <summary>
        /// 签证详情
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Show(string VisaID)
        {
            var viewData = this.GetModel<DataRow>();
            if (viewData.ShopEntity == null)
            {
                // Returning null from an MVC action produces an empty result, so a request with no
                // shop entity gets a blank response instead of a view.
                return null;
            }

            DataTable dt = viewData.serviceBLL.VisaBLL.Read(VisaID);
            if (dt.Rows.Count == 0)
            {
                return View404("签证不存在");
            }

            // Only the first row is used; any further rows returned for the same VisaID are
            // ignored.
            viewData.Data = dt.Rows[0];


            // Runs only after the existence check, so an unknown VisaID never reaches TongJi.
            viewData.serviceBLL.AnalysisBLL.TongJi(this.GetClientID(), "ll", "1z", VisaID);
            return View(viewData);
        }



        /// <summary>
        /// 国家签证
        /// </summary>
        /// <param name="CountryPinYin"></param>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Country(string CountryPinYin)
        {
            var viewData = this.GetModel<DataRow>();
            if (viewData.ShopEntity == null)
            {
                return null;
            }

            DataTable dt = viewData.serviceBLL.VisaBLL.Country.ReadByPinYin(CountryPinYin);
            if (dt.Rows.Count == 0)
            {
                return View404("签证不存在");
            }
            // The raw route value is handed to the view, not the pinyin stored in the row.
            ViewData["CountryPinYin"] = CountryPinYin;

            viewData.Data = dt.Rows[0];


            return View(viewData);
        }



        /// <summary>
        /// 列出国家签证
        /// </summary>
        /// <param name="AreaPinYin"></param>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Area(string AreaPinYin)
        {
            var viewData = this.GetModel<DataTable>();
            if (viewData.ShopEntity == null)
            {
                return null;
            }


            // ViewData gets the lowercased value, and the comparison below also lowercases, so
            // "ALL" takes the first branch too.
            ViewData["AreaPinYin"] = AreaPinYin.ToLower();
            DataRow[] trArea = null;
            if (AreaPinYin.ToLower() == "all")
            {
                // The filter "1=1" matches every row, so trArea holds all areas. The countries are
                // then listed with an empty area ID.
                trArea = viewData.serviceBLL.VisaBLL.AreaList().Select("1=1");
                ViewData["AreaName"] = "悦行全球签";
                ViewData["AreaID"] = "";
                viewData.Data = viewData.serviceBLL.VisaBLL.Country.List("", "");

            }
            else
            {

                // Builds a DataTable.Select filter on the pinyin column. Doubling single quotes
                // keeps the value inside the literal, so o'x becomes pinyin='o''x'.
                trArea = viewData.serviceBLL.VisaBLL.AreaList().Select("pinyin='" + AreaPinYin.Replace("'", "''") + "'");
                if (trArea.Length == 0)
                {
                    return View404("签证不存在");
                }
                // If several areas share the pinyin, the first one decides the name, the ID and
                // the countries listed.
                DataRow tr = trArea[0];
                ViewData["AreaName"] = ReadTableField.GetString(tr["AreaName"]);
                ViewData["AreaID"] = ReadTableField.GetString(tr["areaID"]);

                viewData.Data = viewData.serviceBLL.VisaBLL.Country.List(ReadTableField.GetString(tr["areaID"]), "");
            }




            return View(viewData);
        }


        [CompressFilter]
        public ActionResult Search()
        {
            var viewData = this.GetModel<DataTable>();
            if (viewData.ShopEntity == null)
            {
                return null;
            }

            #region request
            string kw = RequestParameter.QueryString("kw");
            string page = RequestParameter.QueryString("page", "1");
            // Strips quotes, hyphens, parentheses and angle brackets before the keyword is used in
            // the lookup, the query and the pagination URL. For example, "(ab)" becomes "ab".
            kw = kw.Replace("'", "").Replace("-", "").Replace("(", "").Replace(")", "").Replace("\"", "").Replace("<", "").Replace(">", "");
            // Checked after the keyword is cleaned but before any query, so a page value such as
            // "2a" ends in a 404.
            if (!intRegex.IsMatch(page))
            {
                return View404("");
            }
            #endregion

            //关键词为空返回首页
            if (string.IsNullOrWhiteSpace(kw))
            {
                return View("index", viewData);
            }

            //单个国家签证
            DataTable dt = viewData.serviceBLL.VisaBLL.Country.ReadByName(kw.Replace("签证", ""));
            // The word 签证 is removed before the name lookup, so "法国签证" looks up 法国. Any match
            // redirects to that country's page instead of listing results.
            if (dt.Rows.Count > 0)
            {
                Response.Redirect(viewData.ShopUrl.VisaCountry(ReadTableField.GetStringT1Row(dt, "PinYin")));
                // Response.Redirect has already answered the request, so no view is returned.
                return null;
            }


            ViewData["kw"] = kw;




            DataSet ds = viewData.serviceBLL.VisaBLL.ListPage(viewData.ShopEntity.LinePageSize.ToString(), page, "", "", kw, "");
            // Data is set only when the page table is present. The total is still read from the
            // first table below.
            if (ds.Tables.Count >= 2)
            {
                viewData.Data = ds.Tables[1];
            }
            int totalrecord = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            ViewData["TotalRecord"] = totalrecord;


            string Url = viewData.ShopUrl.VisaSearch(kw, "1");
            // The first page uses the plain URL and later pages add &page=N. The page size shown
            // comes from LinePageSize, as does the number of rows the query fetches.
            string pagestr = Help.WebUI.Pagination(Url + "&page={0}", Url, int.Parse(page), viewData.ShopEntity.LinePageSize, totalrecord);
            ViewData["pagestr"] = pagestr;



            return View(viewData);

        }


        /// <summary>
        /// 线路签证获取json
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult GetJson()
        {
            var viewData = this.GetModel<DataSet>();
            if (viewData.ShopEntity == null)
            {
                return null;
            }

            // The action value is lowercased, so "VisaList" also selects the country list. Any
            // other value writes nothing.
            string action = RequestParameter.QueryString("action", "").ToLower();
            string pageIndex = RequestParameter.QueryString("pageIndex", "1");


            if (action == "visalist")//国家签证
            {
                string pageSize = RequestParameter.QueryString("pageSize", "10");
                string AreaID = RequestParameter.QueryString("AreaID", "");
                string keyWord = RequestParameter.QueryString("keyWord", "");

                // Pages countries by AreaID and keyWord, with pageSize defaulting to "10" and
                // pageIndex to "1". The second table is rendered to HTML and written straight to
                // the response.
                DataSet ds = viewData.serviceBLL.VisaBLL.Country.ListPage(pageSize, pageIndex, AreaID, keyWord);
                if (ds.Tables.Count >= 2)
                {
                    Response.Write(Help.WebUI.VisaCountryListhtml(ds.Tables[1], viewData));
                }
            }
            else if (action == "search")//搜索
            {
                string pageSize = RequestParameter.QueryString("pageSize", "10");
                string kw = RequestParameter.QueryString("kw");
                // Applies the same character stripping as Search, but there is no page check and
                // no country redirect.
                kw = kw.Replace("'", "").Replace("-", "").Replace("(", "").Replace(")", "").Replace("\"", "").Replace("<", "").Replace(">", "");

                DataSet ds = viewData.serviceBLL.VisaBLL.ListPage(pageSize, pageIndex, "", "", kw, "");
                if (ds.Tables.Count >= 2)
                {
                    Response.Write(Help.WebUI.VisaListhtml(ds.Tables[1], viewData));
                }
            }
            // Output goes out through Response.Write, so no view is returned. When the DataSet has
            // fewer than two tables, the response stays empty.
            return null;
        }
    }
}
