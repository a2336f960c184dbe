/*
 * Admin pages for statistics and search-keyword analysis. Each action first checks login through
 * the view model and otherwise returns the NoPurview view. List shows data for a date range.
 * SearchAnalysis dispatches on the a parameter to paged keyword views, to plain-text results
 * written straight to the response, or to nothing for an unknown action.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Mvc;
using Obrobex.Function;
using ObneBex.SYS.ViewModel;

namespace ObneBex.SYS.Controller
{
    /// <summary>
    /// 统计分析
    /// </summary>
    public class AnalysisController : BaseCtl
    {
        [CompressFilter]
        public ActionResult List()
        {
            var model = new ViewPageModel<DataTable, object, object>();
            if (!model.WebSafe.UserIsLogin())
                return View("NoPurview");

            // The defaults use yesterday: the range runs from the first of yesterday's month to
            // yesterday, so on the first of a month it covers the whole previous month.
            string startDate = RequestParameter.QueryString("startDate", DateTime.Now.AddDays(-1).ToString("yyyy-MM-01"));
            string endDate = RequestParameter.QueryString("endDate", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
            ViewData["startDate"] = startDate;
            ViewData["endDate"] = endDate;
            model.Data1 = model.AnalysisBLL.List(startDate, endDate);
            return View(model);
        }

        [CompressFilter]
        public ActionResult SearchAnalysis()
        {
            var model = new ViewPageModel<DataTable, object, object>();
            if (!model.WebSafe.UserIsLogin())
                return View("NoPurview");

            // Lower-cased so the switch matches the action whatever its case.
            string action = RequestParameter.QueryString("a", "").ToLower();
            string page = RequestParameter.QueryString("p", "1").Trim();
            string pageSize = RequestParameter.QueryString("s", "15").Trim();
            string keyWord = RequestParameter.QueryString("kw", "");
            string shopID = RequestParameter.QueryString("ShopID", "");
            string searchKeyID = RequestParameter.QueryString("SearchKeyID", "");
            string searchKey = RequestParameter.QueryString("SearchKey", "");
            string startDate = RequestParameter.QueryString("StartDate", "");
            string endDate = RequestParameter.QueryString("EndDate", "");
            string isTag = RequestParameter.QueryString("IsTag", "");
            ViewData["keyWord"] = keyWord;
            ViewData["h1"] = "";
            ViewData["StartDate"] = startDate;
            ViewData["EndDate"] = endDate;
            ViewData["IsTag"] = isTag;

            string h1 = "";
            if (!string.IsNullOrWhiteSpace(isTag))
                h1 += "不含Tag ";
            if (!string.IsNullOrWhiteSpace(keyWord))
                h1 = h1 + "搜索关键词：" + keyWord;
            ViewData["h1"] = h1;

            switch (action)
            {
                case "searchnum":
                    {
                        //开始日期大于结束日期时交换
                        if (!string.IsNullOrWhiteSpace(startDate) && !string.IsNullOrWhiteSpace(endDate))
                        {
                            // Convert.ToDateTime throws on text it cannot parse, so malformed
                            // dates fail the request.
                            if (Convert.ToDateTime(startDate) > Convert.ToDateTime(endDate))
                            {
                                string temp = startDate;
                                startDate = endDate;
                                endDate = temp;
                                ViewData["StartDate"] = startDate;
                                ViewData["EndDate"] = endDate;
                            }
                        }
                        // The query end is one day past the chosen end date, so an end date of the
                        // 10th is sent as the 11th and rows from the whole of the 10th are
                        // included; the displayed end date keeps the chosen value.
                        string queryEndDate = endDate;
                        if (!string.IsNullOrWhiteSpace(endDate))
                            queryEndDate = Convert.ToDateTime(endDate).AddDays(1).ToString("yyyy-MM-dd");

                        if (!string.IsNullOrWhiteSpace(startDate))
                            h1 += string.Format(" 日期：{0}", startDate);
                        if (!string.IsNullOrWhiteSpace(endDate))
                        {
                            if (string.IsNullOrWhiteSpace(startDate))
                                h1 += string.Format(" 结束日期：{0}", endDate);
                            else
                                h1 += string.Format("至{0}", endDate);
                        }
                        ViewData["h1"] = h1;

                        DataSet ds = model.AnalysisBLL.ListPageSearchNumDate(pageSize, page, keyWord, startDate, queryEndDate, isTag);
                        if (ds.Tables.Count >= 2)
                            model.Data1 = ds.Tables[1];
                        // The literal {0} is passed through as the first argument so
                        // ShowPage_ReURL can put the page number there; the other arguments are
                        // escaped for the single-quoted script call.
                        string pageUrl = string.Format("javascript:analysis.SearchNum('{0}','{1}','{2}','{3}','{4}')", "{0}", EncodeScriptArgument(keyWord), EncodeScriptArgument(startDate), EncodeScriptArgument(endDate), EncodeScriptArgument(isTag));
                        // The total count is the second column of the first row of the first
                        // result table; the paged rows come from the second table when it exists.
                        int total = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
                        ViewData["showpage"] = WebUI.ShowPage_ReURL(pageUrl, Convert.ToInt32(page), Convert.ToInt32(pageSize), total, 5);
                        return View("SearchNum", model);
                    }
                case "gotourl":
                    // The response body is just the BLL result text, and null means no view is
                    // rendered.
                    Response.Write(model.AnalysisBLL.UpdateSearchGoToUrl(Request.Form));
                    return null;
                case "delsearchnum":
                    Response.Write(model.AnalysisBLL.DeleteSearchNum(searchKeyID));
                    return null;
                case "search":
                    {
                        DataSet ds = model.AnalysisBLL.ListPageSearch(pageSize, page, shopID, searchKey, keyWord);
                        if (ds.Tables.Count >= 2)
                            model.Data1 = ds.Tables[1];
                        string pageUrl = string.Format("javascript:analysis.Search('{0}','{1}')", "{0}", EncodeScriptArgument(searchKey));
                        int total = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
                        ViewData["showpage"] = WebUI.ShowPage_ReURL(pageUrl, Convert.ToInt32(page), Convert.ToInt32(pageSize), total, 5);
                        return View("Search", model);
                    }
            }
            // Any other action, including an empty one, renders no view.
            return null;
        }

        /// <summary>
        /// 编码为 javascript: 链接中单引号字符串参数
        /// </summary>
        private static string EncodeScriptArgument(string value)
        {
            // JavaScriptStringEncode escapes quotes and backslashes for the single-quoted literal.
            // EscapeDataString then percent-encodes the result, which the browser decodes before
            // running the javascript: link. Null becomes an empty string.
            return Uri.EscapeDataString(HttpUtility.JavaScriptStringEncode(value ?? ""));
        }
    }
}
