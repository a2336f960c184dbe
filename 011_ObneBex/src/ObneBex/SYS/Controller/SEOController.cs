/*
 * Admin list and edit actions for SEO records. List reads paging and filter parameters and asks
 * SEOBLL for one page. It takes the rows from the second result table and the total count from the
 * first. It then builds a pager whose links call the JavaScript function seo.List. Show dispatches
 * on "a" to show, save or delete a single record, and writes the save and delete results straight
 * to the response.
 */
using Obrobex.DBUtility;
using Obrobex.Function;
using System;
using System.Collections.Specialized;
using System.Data;
using System.Web;
using System.Web.Mvc;
using ObneBex.SYS.ViewModel;

namespace ObneBex.SYS.Controller
{
    /// <summary>
    /// SEO管理
    /// </summary>
    public class SEOController : BaseCtl
    {
        /// <summary>
        /// SEO列表
        /// </summary>
        [CompressFilter]
        public ActionResult List()
        {
            DataSet ds;
            ViewPageModel<DataTable, object, object> viewPageModel = new ViewPageModel<DataTable, object, object>();
            if (!viewPageModel.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            string pageSize;
            // "p" and "s" stay strings for ListPage and are converted to int only when the pager
            // is built.
            string viewSourc = RequestParameter.QueryString("p", "1");
            pageSize = RequestParameter.QueryString("s", "10");
            string keyWord = RequestParameter.QueryString("keyWord");
            string tagID = RequestParameter.QueryString("tagID");
            // Without a keyword, the view gets placeholder prompt text instead.
            ViewData["keyWord"] = string.IsNullOrEmpty(keyWord) ? "请输入关键词、ID或者名称" : keyWord.Trim();
            ds = viewPageModel.SEOBLL.ListPage(pageSize, viewSourc, keyWord, tagID, "");
            // Data1 is set only when a second table came back; otherwise the view receives a null
            // Data1.
            if (ds.Tables.Count >= 2)
            {
                viewPageModel.Data1 = ds.Tables[1];
            }
            // A literal "{0}" is passed as the first argument, so the formatted link still holds a
            // placeholder for the pager. For example, with tagID "5" and no keyword the result is
            // javascript:seo.List('{0}','5','').
            string urlFormatter = string.Format("javascript:seo.List('{0}','{1}','{2}')", (object)"{0}", (object)ScriptUrlArgument(tagID), (object)ScriptUrlArgument(keyWord));
            // The total record count is read from row 0, column 1 of the first table. This throws
            // if that table has no rows.
            int totalRecords = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            ViewData["showpage"] = (object)WebUI.ShowPage_ReURL(urlFormatter, Convert.ToInt32(viewSourc), Convert.ToInt32(pageSize), totalRecords, 5);
            return View(viewPageModel);
        }
        /// <summary>
        /// 将参数编码为javascript:链接中的字符串参数
        /// </summary>
        private static string ScriptUrlArgument(string value)
        {
            // Null or empty input is returned unchanged; string.Format renders null as an empty
            // string.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // JavaScriptStringEncode escapes characters that could end the quoted script string.
            // EscapeDataString then percent-encodes the result, because the browser URL-decodes a
            // javascript: link before running it. For example, "a b" becomes "a%20b".
            return Uri.EscapeDataString(HttpUtility.JavaScriptStringEncode(value));
        }
        /// <summary>
        /// 处理SEO
        /// </summary>
        [ValidateInput(false)]
        [CompressFilter]
        public ActionResult Show()
        {
            ViewPageModel<DataTable, object, object> viewPageModel = new ViewPageModel<DataTable, object, object>();
            if (!viewPageModel.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            string action;
            // Unlike the advertisement actions, "a" is not lowercased, so the cases below match
            // only lowercase values.
            action = RequestParameter.QueryString("a");
            string seoID = RequestParameter.QueryStringForm("SEOID");
            ViewData["seoID"] = seoID;
            string formName = "S_SEO";
            string fieldName = "SEOID";
            string value = action;
            string str;
            if (value != null)
            {
                System.Collections.Specialized.NameValueCollection Form_Arr;
                string str2;
                switch (value)
                {
                    case "show":
                        viewPageModel.Data1 = viewPageModel.SEOBLL.Read(seoID);
                        return View(viewPageModel);
                    case "save":
                        Form_Arr = base.Request.Form;
                        // On success the response body is the ID left in seoID by Save, not
                        // "True"; delete still returns its result string.
                        str2 = viewPageModel.SEOBLL.Save(ref seoID, Form_Arr);
                        if ("True" == str2)
                        {
                            //addlog
                            viewPageModel.TagBLL.AddUserLog("添加或更新SEO", formName, fieldName, seoID,
                                viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
                            base.Response.Write(seoID);
                        }
                        else
                        {
                            base.Response.Write(str2);
                        }
                        break;
                    case "del":
                        str = viewPageModel.SEOBLL.Delete(seoID);
                        if (str == "True")
                        {
                            //addlog
                            viewPageModel.HotelBLL.AddUserLog("删除SEO", formName, fieldName, seoID,
                                viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
                        }
                        base.Response.Write(str);
                        break;
                }
            }
            return null;
        }
    }
}
