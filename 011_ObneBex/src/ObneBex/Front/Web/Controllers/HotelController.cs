/*
 * Serves the public hotel pages: a list filtered by tag and star, a list fragment, a single hotel
 * page and a keyword search. Each action first builds a view model through GetModel and returns
 * null when that model has no shop entity. List and Search both call HotelBLL.ListPage. They read
 * the page rows from the second table of the returned DataSet and the total record count from
 * column 1 of the first row of the first table. That count, with a URL built by ShopUrl, goes to a
 * pagination helper whose HTML the view receives in ViewData.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using ObneBex.Front.COM;
using Obrobex.Function;
using System.Data;
using Obrobex.DBUtility;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using ObneBex.Front.Web.Controllers.Help;

namespace ObneBex.Front.Web.Controllers
{
    public class HotelController : BaseCtl
    {
        /// <summary>
        /// Matches an 's' followed by exactly one digit, such as 's5'.
        /// </summary>
        static Regex starRegex = new Regex(@"^s\d$", RegexOptions.Compiled);
        /// <summary>
        /// Matches digits only. Search uses it to reject a page value before int.Parse runs on it.
        /// </summary>
        static Regex intRegex = new Regex(@"^\d+$", RegexOptions.Compiled);
        [CompressFilter]
        public ActionResult List(string parameter, int page)
        {
            ViewModel<DataTable> model = this.GetModel<DataTable>();
            if (model.ShopEntity == null) return null;
            // parameter has the form tag-star. For example, 'abc-s4' gives tagPinYin 'abc' here
            // and startID '4' below; a value with no dash leaves startID empty.
            string[] parameterSplit = parameter.Split('-');
            string tagPinYin = parameterSplit[0];
            ViewData["tagPinYin"] = tagPinYin;
            string startID = "";
            string tagID = "";
            // 'all' skips the tag lookup, so tagID stays empty and no tag filter reaches ListPage.
            // Any other pinyin must resolve to a TagEntity, or the 404 view is returned.
            if (tagPinYin != "all")
            {
                TagEntity TagEntity = TagEntity.Get(tagPinYin);
                ViewData["TagEntity"] = TagEntity;
                if (TagEntity == null)
                {
                    return View404("");
                }
                tagID = TagEntity.TagID.ToString();
            }
            if (parameterSplit.Length > 1)
            {
                // TrimStart removes every leading 's', so 's4' becomes '4' and 'ss4' also becomes
                // '4'.
                startID = parameterSplit[1].TrimStart('s');

            }
            ViewData["starID"] = startID;

            // The arguments are, in order: the page size from the shop settings, the page number,
            // the tag ID, the star ID, then four empty filters.
            DataSet ds = model.serviceBLL.HotelBLL.ListPage(model.ShopEntity.HotelPageSize.ToString(), page.ToString(), tagID, startID, "", "", "", "");
            model.Data = ds.Tables[1];
            // The first table carries a single summary row whose second column is the total number
            // of matching records.
            int totalRecord = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            ViewData["TotalRecord"] = totalRecord;

            string url = model.ShopUrl.HotelList(tagPinYin, startID);
            // Page links are built as url + '/N' from the '/{0}' pattern, and the bare url is
            // passed alongside it.
            string pagestr = Help.WebUI.MobilePagination(url + "/{0}", url, page, model.ShopEntity.HotelPageSize, totalRecord);
            ViewData["pagestr"] = pagestr;
            return View("list", model);
        }

        [CompressFilter]
        public ActionResult ListPart(string parameter, int page)
        {
            ViewModel model = GetModel();
            if (model.ShopEntity == null) return null;
            ViewData["parameter"] = parameter;
            ViewData["page"] = page;
            return View("ListPart", model);
        }
        [CompressFilter]
        public ActionResult Show(int hotelID)
        {
            ViewModel<DataRow> model = this.GetModel<DataRow>();
            if (model.ShopEntity == null) return null;
            // Read returns a table. An unknown ID gives no rows and the 404 view, otherwise the
            // first row becomes the model data.
            DataTable dt = model.serviceBLL.HotelBLL.Read(hotelID.ToString());
            if (dt.Rows.Count == 0)
            {
                return View404("");
            }
            model.Data = dt.Rows[0];
            return View(model);
        }


        [CompressFilter]
        public ActionResult Search()
        {
            ViewModel<DataTable> model = this.GetModel<DataTable>();
            if (model.ShopEntity == null) return null;
            string keyword = RequestParameter.QueryString("kw");
            string page = RequestParameter.QueryString("page", "1");

            // Quotes, dashes, parentheses and angle brackets are stripped before the keyword is
            // used for the tag lookup, the query and the URLs, so "a-b" becomes "ab".
            keyword = keyword.Replace("'", "").Replace("-", "").Replace("(", "").Replace(")", "").Replace("\"", "").Replace("<", "").Replace(">", "");
            if (!intRegex.IsMatch(page))
            {
                return View404("");
            }

            // When the cleaned keyword matches a tag, the request is redirected to that tag's list
            // page instead of showing search results.
            TagEntity TagEntity = TagEntity.Get(keyword);
            if (TagEntity != null)
            {
                Response.StatusCode = 301;
                Response.Redirect(model.ShopUrl.HotelList(TagEntity.PinYin, ""));
            }


            ViewData["kw"] = keyword;
            DataSet ds = model.serviceBLL.HotelBLL.ListPage(model.ShopEntity.HotelPageSize.ToString(), page, "", "", keyword, "", "", "");
            // Data is set only when a second table exists, but the total count is still read from
            // the first table.
            if (ds.Tables.Count >= 2)
            {
                model.Data = ds.Tables[1];
            }

            int totalRecord = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            ViewData["TotalRecord"] = totalRecord;

            string url = model.ShopUrl.HotelSearch(keyword, "1");
            // Search URLs carry a query string, so page links append '&page=N'. page already
            // matched intRegex, so int.Parse fails only on numbers too large for an int.
            string pagestr = Help.WebUI.Pagination(url + "&page={0}", url, int.Parse(page), model.ShopEntity.HotelPageSize, totalRecord);
            ViewData["pagestr"] = pagestr;
            return View(model);
        }
    }
}
