/*
 * Backs the admin screens for articles, article comments and article categories. Every action
 * builds a fresh ViewPageModel, checks the login through its WebSafe member, and returns the
 * NoPurview view when no user is logged in. Each action chooses its operation from the query value
 * a. Reading operations render a view. Save, delete and scoring write the BLL's result text
 * straight to the response and return null, so that text becomes the whole body. Paged lists take
 * a DataSet whose second table holds the rows and whose first table holds the total count, and
 * they build javascript: paging links whose arguments are passed through JsArg.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Obrobex.Function;
using Obrobex.DBUtility;
using System.Data;
using ObneBex.SYS.Config;
using System.Text;

namespace ObneBex.SYS.Controller
{
    /// <summary>
    /// 文章控制器
    /// </summary>
    public class ArticleController : BaseCtl
    {
        /// <summary>
        /// 管文章理列表
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult List()
        {
            ViewModel.ViewPageModel<DataTable, object, object> model = new ViewModel.ViewPageModel<System.Data.DataTable, object, object>();
            bool login = model.WebSafe.UserIsLogin();
            if (!login)
            {
                return View("NoPurview");
            }
            string a = RequestParameter.QueryString("a");//获取操作类型
            // p and s stay strings for the BLL. They are converted with Convert.ToInt32 only for
            // the pager, which throws FormatException on non-numeric input.
            string p = RequestParameter.QueryString("p", "1");
            string s = RequestParameter.QueryString("s", "10");
            string classID = RequestParameter.QueryString("classID");
            string stateID = RequestParameter.QueryString("stateID");
            string keyWord = RequestParameter.QueryString("keyWord");
            string tagID = RequestParameter.QueryString("tagID");
            string allShop = RequestParameter.QueryString("allShop");

            ViewData["classID"] = classID;
            ViewData["stateID"] = stateID;
            ViewData["allShop"] = allShop;
            // The placeholder text is shown only when no keyword is given. ListPage still receives
            // the untrimmed keyword.
            ViewData["keyWord"] = string.IsNullOrEmpty(keyWord) ? "请输入关键词、ID或编辑名" : keyWord.Trim();



            System.Data.DataSet ds = model.ArticleBLL.ListPage(s, p, classID, stateID, keyWord, tagID, allShop, "");
            // With fewer than two tables, Data1 stays unset, the getartids branch is skipped, and
            // the normal list view is rendered.
            if (ds.Tables.Count >= 2)
            {
                model.Data1 = ds.Tables[1];
                // getartids returns the current page's article IDs instead of the view, joined by
                // pipes with a trailing pipe. For example, IDs 12 and 15 give "12|15|".
                if (a == "getartids")
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (DataRow row in model.Data1.Rows)
                    {
                        sb.AppendFormat("{0}|", row["articleID"]);
                    }
                    Response.Write(sb.ToString());
                    return null;
                }
            }

            // The literal "{0}" is passed as the first argument, so the finished script still
            // contains a {0} placeholder. ShowPage_ReURL fills that placeholder with each page
            // number; for example, page 3 with classID 5 gives article.List('3','5',...).
            string javascriptPage = string.Format("javascript:article.List('{0}','{1}','{2}','{3}','{4}','{5}')", "{0}", JsArg(classID), JsArg(stateID), JsArg(keyWord), JsArg(tagID), JsArg(allShop)); //分页脚本格式          
            // This needs table 0 to exist with at least one row, because the total record count is
            // read from its second column.
            int recordCount = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            ViewData["showpage"] = WebUI.ShowPage_ReURL(javascriptPage, Convert.ToInt32(p), Convert.ToInt32(s), recordCount, 5); //分页显示     

            return View(model);
        }

        /// <summary>
        /// 文章评论管理
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Comment()
        {
            ViewModel.ViewPageModel<DataTable, object, object> model = new ViewModel.ViewPageModel<System.Data.DataTable, object, object>();
            bool login = model.WebSafe.UserIsLogin();
            if (!login)
            {
                return View("NoPurview");
            }

            string a = RequestParameter.QueryString("a");//获取操作类型
            string p = RequestParameter.QueryString("p", "1");
            string s = RequestParameter.QueryString("s", "10");
            string CommentID = RequestParameter.QueryString("CommentID");

            string ArticleID = RequestParameter.QueryString("ArticleID", "0");
            string IsPraise = RequestParameter.QueryString("IsPraise", "");
            string keyWord = RequestParameter.QueryString("keyWord", "");

            string editor = RequestParameter.QueryString("editor", "");
            string remark = RequestParameter.QueryString("remark", "");

            ViewData["page"] = p;

            switch (a)
            {
                // The raw delete result text is the entire response.
                case "del":
                    Response.Write(model.ArticleBLL.DeleteCommentByCommentID(CommentID));
                    return null;
                case "statistics"://关注统计
                    // The statistics view gets the BLL result directly in Data1, and no pager is
                    // built here.
                    model.Data1 = model.ArticleBLL.ListPageArticleStatistics(s, p, keyWord);
                    return View("Statistics", model);
                case "statisticsinfo"://关注统计
                    System.Data.DataSet ds1 = model.ArticleBLL.ListPageArticleStatisticsInfo(s, p, IsPraise, editor, remark, keyWord);
                    if (ds1.Tables.Count >= 2)
                    {
                        model.Data1 = ds1.Tables[1];
                    }

                    // Here the page placeholder is the first script argument, followed by editor,
                    // praise flag, remark and keyword.
                    string javascriptPage1 = string.Format("javascript:article.StatisticsInfo('{0}','{1}','{2}','{3}','{4}')", "{0}", JsArg(editor), JsArg(IsPraise), JsArg(remark), JsArg(keyWord)); //分页脚本格式    
                    int recordCount1 = Convert.ToInt32(ds1.Tables[0].Rows[0][1]);
                    ViewData["showpage"] = WebUI.ShowPage_ReURL(javascriptPage1, Convert.ToInt32(p), Convert.ToInt32(s), recordCount1, 5); //分页显示   

                    // The heading lists the active filters. Editor e with IsPraise 1 and a
                    // non-blank remark gives "编辑：e 赞 评论". IsPraise values other than 1 and -1 add
                    // nothing.
                    string h1 = "编辑：" + editor;
                    if (IsPraise == "1")
                    {
                        h1 += " 赞";
                    }
                    else if (IsPraise == "-1")
                    {
                        h1 += " 踩";
                    }
                    if (!string.IsNullOrWhiteSpace(remark))
                    {
                        h1 += " 评论";
                    }

                    ViewData["h1"] = h1;
                    return View("StatisticsInfo", model);
                default:
                    System.Data.DataSet ds = model.ArticleBLL.ListPageComment(s, p, ArticleID, IsPraise, keyWord);
                    if (ds.Tables.Count >= 2)
                    {
                        model.Data1 = ds.Tables[1];
                    }

                    // Unlike the other scripts, this one puts ArticleID first and the page
                    // placeholder second. For example, page 2 for article 7 reads
                    // article.ListComment('7','2',...).
                    string f = "javascript:article.ListComment('{0}','{1}','{2}','{3}')";//模型外其他链接
                    string javascriptPage = string.Format(f, JsArg(ArticleID), "{0}", JsArg(IsPraise), JsArg(keyWord)); //分页脚本格式
                    int recordCount = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
                    ViewData["showpage"] = WebUI.ShowPage_ReURL(javascriptPage, Convert.ToInt32(p), Convert.ToInt32(s), recordCount, 5);
                    return View("Comment", model);
            }

        }

        /// <summary>
        /// 文章添加/编辑/删除
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        [ValidateInput(false)] 
        public ActionResult Show()
        {
            // Request validation is turned off for this action, so posted article content that
            // contains markup reaches Save.
            ViewModel.ViewPageModel<DataTable, object, object> model = new ViewModel.ViewPageModel<System.Data.DataTable, object, object>();
            bool login = model.WebSafe.UserIsLogin();
            if (!login)
            {
                return View("NoPurview");
            }
            string a = RequestParameter.QueryString("a");//获取操作类型
            string articleID = RequestParameter.QueryStringForm("ArticleID");
            string classID = RequestParameter.QueryString("ClassID", "0");
            ViewData["articleID"] = articleID;
            ViewData["ClassID"] = classID;

            // t is passed to AddUserLog together with the ArticleID column name and its value.
            string t = "A_Article";

            switch (a)
            {
                case "show":
                    model.Data1 = model.ArticleBLL.Read(articleID);
                    // The class ID shown to the view is replaced by the value read from the
                    // article row, so the view follows the stored class rather than the query.
                    classID = ReadTableField.GetStringT1Row(model.Data1,"classID",classID);
                    ViewData["ClassID"] = classID;
                    return View(model);
                case "save":
                    // articleID is passed by ref, so Save can set it, for example to the ID of a
                    // newly created article. The editor's user name comes from the login cookie.
                    string r = model.ArticleBLL.Save(ref articleID, model.WebSafe.UserLoginCookes.UserName, Request.Form);
                    Response.Write(r);
                    return null;
                case "del":
                    string rs = model.ArticleBLL.Delete(articleID);
                    // The deletion is logged only when Delete returns exactly the text "True". Any
                    // other text is passed to the client without a log entry.
                    if (rs == "True")
                    {
                        ((ObneBex.SYS.BLL.BaseBLL)model.ArticleBLL).AddUserLog("删除文章", t, "ArticleID",
                            articleID, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);
                    }
                    Response.Write(rs);
                    return null;
                case "articlescore":
                    Response.Write(model.ArticleBLL.SaveArticleScore(articleID));
                    return null;
                case "articlescoreall":
                    // The message is written only after UpdateALLArticleScore returns.
                    model.ArticleBLL.UpdateALLArticleScore();
                    Response.Write("正在后台统计");
                    return null;
                // An unknown or missing a gives an empty response.
                default:
                    return null;
            }

        }

        /// <summary>
        /// 分页脚本参数编码
        /// </summary>
        private static string JsArg(string value)
        {
            // JavaScriptStringEncode escapes quotes and backslashes for the single-quoted script
            // literals, and null becomes an empty string. The % sign is also escaped because a
            // javascript: URL is percent-decoded before it runs, so an encoded quote such as %27
            // would otherwise become a real quote.
            return System.Web.HttpUtility.JavaScriptStringEncode(value ?? "").Replace("%", "\\u0025");
        }

        #region 栏目管理

        /// <summary>
        /// 文章栏目显示
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult ClassList()
        {
            ViewModel.ViewPageModel<DataTable, object, object> model = new ViewModel.ViewPageModel<System.Data.DataTable, object, object>();
            bool login = model.WebSafe.UserIsLogin();
            if (!login)
            {
                return View("NoPurview");
            }
            string topClassID = RequestParameter.QueryString("TopClassID");
            ViewData["topClassID"] = topClassID;

            // Data1 receives the child categories of the given top class, and the view receives
            // topClassID back through ViewData.
            DataTable dt = model.ArticleBLL.Class.ListChild(topClassID);
            model.Data1 = dt;
            return View(model);
        }

        /// <summary>
        /// 文章栏目添加/编辑/删除
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult ClassShow()
        {
            ViewModel.ViewPageModel<DataTable, object, object> model = new ViewModel.ViewPageModel<System.Data.DataTable, object, object>();
            bool login = model.WebSafe.UserIsLogin();
            if (!login)
            {
                return View("NoPurview");
            }
            string a = RequestParameter.QueryString("a");//获取操作类型
            // classID is read through QueryStringForm with "0" as its default, the same way Show
            // reads ArticleID.
            string classID = RequestParameter.QueryStringForm("classID", "0");
            ViewData["classID"] = classID;
            string t = "A_Class";
            switch (a)
            {
                case "show":
                    model.Data1 = model.ArticleBLL.Class.Read(classID);
                    string topClassID = ReadTableField.GetStringT1Row(model.Data1, "topClassID", classID);
                    ViewData["topClassID"] = topClassID;
                    return View(model);
                case "save":
                    // classID is passed by ref, so the ID that Save leaves there is the one
                    // recorded in the log entry.
                    string r = model.ArticleBLL.Class.Save(ref classID, Request.Form);
                    // As with delete, the save is logged only when the result is exactly "True".
                    if ("True" == r)
                    {
                        ((ObneBex.SYS.BLL.BaseBLL)model.TagBLL).AddUserLog("添加或更新文章栏目", t, "ClassID",
                            classID, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);
                    }
                    Response.Write(r);
                    return null;
                case "del":
                    string rs = model.ArticleBLL.Class.Delete(classID);
                    if (rs == "True")
                    {
                        ((ObneBex.SYS.BLL.BaseBLL)model.ArticleBLL).AddUserLog("删除文章栏目", t, "ClassID",
                            classID, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);
                    }
                    Response.Write(rs);
                    return null;
                default:
                    return null;
            }

        }

        #endregion

    }



}
