/*
 * Lists and shows sight pages for the front site. List either renders the paged list view, or for
 * the "selectcity" action writes an HTML fragment and a pager straight to the response, joined by
 * "@@". Both branches read a two-table DataSet from the advertisement service. Table 1 holds the
 * rows, and row 0, column 1 of table 0 holds the total record count used for paging. GetHtmlString
 * turns each row into a card, looking up that row's tag picture and tag entity.
 */
using System;
using System.Data;
using System.Web.Mvc;
using Obrobex.DBUtility;
using Obrobex.Function;
using ObneBex.Front.COM;
using ObneBex.Front.Web.Controllers.Help;
using WebUI = ObneBex.Front.Web.Controllers.Help.WebUI;

namespace ObneBex.Front.Web.Controllers
{
    public class SightsController : BaseCtl
    {
        // GET: /Sights/

        [CompressFilter]
        public ActionResult List(Int32 page)
        {
            var _Model = GetModel<DataTable>();

            if (_Model.ShopEntity == null) return null;

            string action = RequestParameter.QueryString("a");

            // Action matching ignores case and surrounding spaces, so " SelectCity " takes the
            // first branch.
            action = action.Trim().ToLower();
            //选择城市
            string tagid = RequestParameter.QueryString("tagID");

            switch (action)
            {

                case "selectcity":
                    // The tagID filter narrows the list to 18 items per page, while the default
                    // branch uses no tag and 15 per page; the size given to Pagination must match
                    // the one given to ReadList or the page links go wrong.
                    var ds1 = _Model.serviceBLL.AdvertisementBLL.ReadList("68", tagid, "18", page.ToString());
                    //生成HMTL文档
                    string content = this.GetHtmlString(ds1.Tables[1]);

                    //生成页码
                    string listUrl = _Model.ShopUrl.SightsList(1);
                    string showPage = WebUI.Pagination(listUrl + "{0}", listUrl, page, 18, Convert.ToInt32(ds1.Tables[0].Rows[0][1]));
                    ViewData["pagestr"] = showPage;
                    // The fragment and pager go out as raw text with "@@" between them, so a
                    // caller can split the response on it; the branch then falls through to return
                    // null, so no view is rendered.
                    Response.Write(content + "@@" + showPage);

                    break;

                default:

                    // Table 1 becomes the model's data for the list view, and the pager string
                    // goes to ViewData.
                    var ds = _Model.serviceBLL.AdvertisementBLL.ReadList("68", "", "15", page.ToString());
                    _Model.Data = ds.Tables[1];

                    //生成页码
                    string defpage = _Model.ShopUrl.SightsList(1);
                    string defshowPage = WebUI.Pagination(defpage + "{0}", defpage, page, 15, Convert.ToInt32(ds.Tables[0].Rows[0][1]));
                    ViewData["pagestr"] = defshowPage;

                    return View("list", _Model);

            }
            return null;
        }

        [CompressFilter]
        public ActionResult Show(string pinyin)
        {
            var _model = GetModel<DataSet>();

            if (_model.ShopEntity == null) return null;

            ViewData["sightspinyin"] = pinyin;
            return View(_model);

        }

        #region 私有函数
        /// <summary>
        /// Joins the IDs of the tag's expanded tag array with commas and no trailing comma, e.g.
        /// IDs 3, 5 and 8 give "3,5,8", and an empty array gives "".
        /// </summary>
        private string GetTagStr_b(int tagID)
        {
            TagEntity[] tagentity = TagEntity.Get(tagID).ExpandTagEntityArray;
            string tagid = "";
            for (int i = 0; i < tagentity.Length; i++)
            {
                if (i == tagentity.Length - 1)
                {
                    tagid += tagentity[i].TagID;
                }
                else
                {
                    tagid += tagentity[i].TagID + ",";
                }
            }
            return tagid;
        }

        private string GetHtmlString(DataTable dt)
        {

            var _model = GetModel<DataTable>();

            if (_model.ShopEntity == null) return null;

            // Placeholders: {0} picture URL resized to 250x150, {1} tag name, {2} EName, {3}
            // content excerpt, {4} and {5} both the sight link built from the tag's PinYin.
            string str = "<div class=\"item\"><div class=\"im\"><a href=\"{5}\"><img height=\"150\" width=\"250\" src=\"{0}\" /></a><div class=\"jj\"><b>{1}</b><em>{2}</em></div></div><p>{3}...<a href=\"{4}\"> 《详细》</a></p></div>";
            string sHtml = "";

            foreach (DataRow dr in dt.Rows)
            {

                // Each row triggers its own picture query and tag lookup, so the work grows with
                // the page size.
                DataTable picDT = _model.serviceBLL.PicBLL.ListTagPic(dr["TagID"].ToString(), "1");
                string url = ReadTableField.GetStringT1Row(picDT, "Url");
                string showPicURl = WebUrl.PicUrl(url, 250, 150);
                TagEntity tagModel = TagEntity.Get(Convert.ToInt32(dr["TagID"].ToString()));
                //景点链接
                string sightsUrl = _model.ShopUrl.SightsShow(tagModel.PinYin);
                // Content longer than 62 characters is cut to its first 62; either way the
                // template adds "..." before the detail link.
                if (dr["Content"].ToString().Length > 62)
                {
                    sHtml += string.Format(str, showPicURl, tagModel.TagName, tagModel.EName, dr["Content"].ToString().Substring(0, 62), sightsUrl, sightsUrl);
                }
                else
                {
                    sHtml += string.Format(str, showPicURl, tagModel.TagName, tagModel.EName, dr["Content"], sightsUrl, sightsUrl);
                }


            }

            return sHtml;
        }
        #endregion
    }
}
