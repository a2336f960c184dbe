/*
 * Serves the front-end article pages and an AJAX endpoint. The pages are a paged category list, a
 * tag-filtered category list and a single article view. Each action first builds a view model
 * through GetModel and returns null when that model has no ShopEntity. All category and article
 * reads go through model.serviceBLL.ArticleBLL. Both list actions fill the page title, keywords
 * and description, then append the page number and the shop's TitleName. They get a DataSet from
 * ListPage: table 0, row 0, column 1 holds the total count, and table 1 holds the rows for the
 * view. The view name comes from a template field on the article or its category, falling back to
 * the default view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data;
using Obrobex.Function;
using Obrobex.DBUtility;
using System.Text;
using System.Collections.Specialized;
using ObneBex.Front.COM;

namespace ObneBex.Front.Web.Controllers
{
    /// <summary>
    /// 旅游
    /// </summary>
    public class ArticleController : BaseCtl
    {

        #region 页面呈现

        /// <summary>
        /// 文章栏目列表
        /// </summary>
        /// <param name="classPinYin"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult List(string classPinYin, string page)
        {
            ViewModel<DataTable> model = this.GetModel<DataTable>();

            // A null result sends no view, so the request ends with an empty body instead of a
            // page.
            if (model.ShopEntity == null)
            {
                return null;
            }

            //搜索关键词
            string kw = RequestParameter.QueryString("kw", "");
            ViewData["kw"] = kw;

            // Looks up the category by its pinyin slug; an empty result ends in the 404 view
            // before any listing query runs.
            var v1 = model.serviceBLL.ArticleBLL.Class.ReadByPinYin(classPinYin);
            if (v1.Length > 0)
            {
                ViewData["CName"] = ReadTableField.GetStringT1Row(v1, "CName");
                ViewData["PinYin"] = ReadTableField.GetStringT1Row(v1, "PinYin");
                ViewData["classID"] = ReadTableField.GetStringT1Row(v1, "classID");
                ViewData["TopClassID"] = ReadTableField.GetIntT1Row(v1, "TopClassID");

                //title
                if (string.IsNullOrWhiteSpace(ReadTableField.GetStringT1Row(v1, "title")))
                {
                    ViewData["title"] = ReadTableField.GetStringT1Row(v1, "CName");
                }
                else
                {
                    ViewData["title"] = ReadTableField.GetStringT1Row(v1, "title");
                }
                //keywords
                if (string.IsNullOrWhiteSpace(ReadTableField.GetStringT1Row(v1, "keywords")))
                {
                    ViewData["keywords"] = ReadTableField.GetStringT1Row(v1, "CName");
                }
                else
                {
                    ViewData["keywords"] = ReadTableField.GetStringT1Row(v1, "keywords");
                }
                //description
                if (string.IsNullOrWhiteSpace(ReadTableField.GetStringT1Row(v1, "description")))
                {
                    ViewData["description"] = ReadTableField.GetStringT1Row(v1, "CName");
                }
                else
                {
                    ViewData["description"] = ReadTableField.GetStringT1Row(v1, "description");
                }
            }
            else
            {
                return View404("");
            }

            // A missing page means the first page; Convert.ToInt32 further down expects page to
            // hold numeric text.
            if (string.IsNullOrWhiteSpace(page))
            {
                page = "1";
            }
            // Only pages after the first get a suffix, e.g. page "3" turns title "Foo" into
            // "Foo[第3页]".
            if (page != "1")
            {
                ViewData["title"] = ViewData["title"].ToString() + "[第" + page + "页]";
            }

            //搜索关键词
            if (!string.IsNullOrWhiteSpace(kw))
            {
                ViewData["keyWord"] = "搜索：\"" + kw + "\"";
            }

            // Final title shape is category title, optional page suffix, then "_" and the shop's
            // TitleName.
            ViewData["title"] = ViewData["title"].ToString() + "_" + model.ShopEntity.TitleName;

            // Page size is the shop's ArticlePageSize, sent as a string along with page, the
            // category's classID and the search keyword.
            DataSet dataset = model.serviceBLL.ArticleBLL.ListPage(model.ShopEntity.ArticlePageSize.ToString(), page, ReadTableField.GetStringT1Row(v1, "classID"), kw);

            model.Data = dataset.Tables[1];

            //分页
            string url1 = model.ShopUrl.ArticleList(classPinYin);
            // The total row count that drives pagination sits in row 0, column 1 of the first
            // table.
            int total = Convert.ToInt32(dataset.Tables[0].Rows[0][1]);
            // The URL pattern puts the page number in place of {0}, and the bare category URL is
            // passed as well; the second string makes the same call with an extra argument of 3.
            string pagestr = Help.WebUI.Pagination(url1 + "/{0}", url1, Convert.ToInt32(page), model.ShopEntity.ArticlePageSize, total);
            string pagestr2 = Help.WebUI.Pagination(url1 + "/{0}", url1, Convert.ToInt32(page), model.ShopEntity.ArticlePageSize, total, 3);

            ViewData["pagestr"] = pagestr; ViewData["pagestr2"] = pagestr2;
            ViewData["classPinYin"] = classPinYin;

            // A ClassTemplate value on the category names the view to render; otherwise the
            // action's default view is used.
            if (!string.IsNullOrWhiteSpace(ReadTableField.GetStringT1Row(v1, "ClassTemplate")))
            {
                return View(ReadTableField.GetStringT1Row(v1, "ClassTemplate"), model);
            }
            else
            {
                return View(model);
            }
        }

        /// <summary>
        /// 标签列表
        /// </summary>
        /// <param name="tagPinYin"></param>
        /// <param name="classPinYin"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult TagList(string tagPinYin, string classPinYin, string page)
        {
            ViewModel<DataTable> model = this.GetModel<DataTable>();

            if (model.ShopEntity == null)
            {
                return null;
            }

            //搜索关键词
            string kw = RequestParameter.QueryString("kw", "");
            ViewData["kw"] = kw;

            string tagid = "";

            // The tag is resolved before the category, so an unknown tag gives a 404 even when the
            // category exists.
            TagEntity te = TagEntity.Get(tagPinYin);
            if (te != null)
            {
                tagid = te.TagID.ToString();
            }
            else
            {
                return View404("");
            }

            var v1 = model.serviceBLL.ArticleBLL.Class.ReadByPinYin(classPinYin);
            if (v1.Length > 0)
            {
                ViewData["CName"] = ReadTableField.GetStringT1Row(v1, "CName");
                ViewData["PinYin"] = ReadTableField.GetStringT1Row(v1, "PinYin");
                ViewData["classID"] = ReadTableField.GetStringT1Row(v1, "classID");
                ViewData["TopClassID"] = ReadTableField.GetIntT1Row(v1, "TopClassID");

                //title
                ViewData["title"] = te.TagName + ReadTableField.GetStringT1Row(v1, "CName");
                //keywords
                ViewData["keywords"] = te.TagName + ReadTableField.GetStringT1Row(v1, "CName");
                //description
                ViewData["description"] = DateTime.Now.ToString("yyyy") +
                "年" +
                te.TagName +
                ReadTableField.GetStringT1Row(v1, "CName") +
                "信息,了解" + te.TagName + "旅游等" +
                ReadTableField.GetStringT1Row(v1, "CName") +
                "信息来" + model.ShopEntity.TitleName + "。";

                //description2
                ViewData["description"] = DateTime.Now.ToString("yyyy") +
                "年" +
                te.TagName +
                ReadTableField.GetStringT1Row(v1, "CName") +
                ",介绍了" +
                te.TagName + "旅游景点、当地美食、行程线路、旅游地图、住宿、旅游资讯等" +
                te.TagName + ReadTableField.GetStringT1Row(v1, "CName") +
                "信息,了解" + te.TagName + "旅游等" +
                ReadTableField.GetStringT1Row(v1, "CName") +
                "信息来" + model.ShopEntity.TitleName + "。";
            }
            else
            {
                return View404("");
            }

            if (string.IsNullOrWhiteSpace(page))
            {
                page = "1";
            }
            if (page != "1")
            {
                ViewData["title"] = ViewData["title"].ToString() + "[第" + page + "页]";
            }

            //搜索关键词
            if (!string.IsNullOrWhiteSpace(kw))
            {
                ViewData["keyWord"] = "搜索：\"" + kw + "\"";
            }

            ViewData["title"] = ViewData["title"].ToString() + "_" + model.ShopEntity.TitleName;
            // Only the tag listing passes the page number through ViewData.
            ViewData["page"] = page;

            string classID = ReadTableField.GetStringT1Row(v1, "classID");
            // Same paging query as the category list, with the tag ID added as a filter.
            DataSet dataset = model.serviceBLL.ArticleBLL.ListPage(model.ShopEntity.ArticlePageSize.ToString(), page, classID, kw, tagid);

            model.Data = dataset.Tables[1];

            //分页
            string url1 = model.ShopUrl.ArticleTagList(tagPinYin, classPinYin);
            int total = Convert.ToInt32(dataset.Tables[0].Rows[0][1]);
            string pagestr = Help.WebUI.Pagination(url1 + "/{0}", url1, Convert.ToInt32(page), model.ShopEntity.ArticlePageSize, total);
            string pagestr2 = Help.WebUI.Pagination(url1 + "/{0}", url1, Convert.ToInt32(page), model.ShopEntity.ArticlePageSize, total, 3);

            ViewData["pagestr"] = pagestr; ViewData["pagestr2"] = pagestr2;
            ViewData["classPinYin"] = classPinYin;
            ViewData["tagPinYin"] = tagPinYin;

            if (!string.IsNullOrWhiteSpace(ReadTableField.GetStringT1Row(v1, "ClassTemplate")))
            {
                return View(ReadTableField.GetStringT1Row(v1, "ClassTemplate"), model);
            }
            else
            {
                return View(model);
            }
        }

        /// <summary>
        /// 文章详细页
        /// </summary>
        /// <param name="ArticleID"></param>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Show(string ArticleID)
        {
            ViewModel<DataRow> model = this.GetModel<DataRow>();
            if (model.ShopEntity == null)
            {
                return null;
            }


            // Reads the article by ID; no row gives a 404 with a message instead of an empty page.
            DataTable dt = model.serviceBLL.ArticleBLL.Read(ArticleID);
            if (dt.Rows.Count == 0)
            {
                return View404("文章信息不存在");
            }
            DataRow dr = dt.Rows[0];
            model.Data = dr;//共享页面数据字典
            ViewData["ArticleID"] = ArticleID;

            string classID = ReadTableField.GetString(dr["classID"]);
            ViewData["classID"] = classID;

            // The category comes from the article's own classID; a missing category also gives a
            // 404.
            DataTable dc = model.serviceBLL.ArticleBLL.Class.Read(classID);
            if (dc.Rows.Count == 0)
            {
                return View404("栏目不存在");
            }
            ViewData["cName"] = ReadTableField.GetStringT1Row(dc, "cName");
            ViewData["PinYin"] = ReadTableField.GetStringT1Row(dc, "PinYin");
            ViewData["TopClassID"] = ReadTableField.GetIntT1Row(dc, "TopClassID");

            // 有外部地址
            if (!string.IsNullOrWhiteSpace(ReadTableField.GetStringT1Row(dt, "GoToUrl")))
            {

                string gotoUrl = ReadTableField.GetStringT1Row(dt, "GoToUrl").ToLower();
                //,转向该地址
                if (gotoUrl.Contains("http://") || gotoUrl.Contains("https://"))
                {
                    Response.Redirect(ReadTableField.GetStringT1Row(dt, "GoToUrl"));
                }
                // A GoToUrl value without an http or https scheme is used as a view name.
                return View(ReadTableField.GetStringT1Row(dt, "GoToUrl"), model);
                
            }
            //公布文章发布者（作者）标识
            if (string.IsNullOrEmpty(ReadTableField.GetString(model.Data["author"])))
            {
                ViewData["author"] = Help.WebUI.GetMenberID(ArticleID);
            }
            else
            {
                ViewData["author"] = ReadTableField.GetString(dr["author"]);
            }

            //文章上一篇信息
            DataTable uptb = model.serviceBLL.ArticleBLL.ListUp(classID, ArticleID);
            if (uptb.Rows.Count > 0)
            {
                ViewData["up"] = "<a href=\"" + model.ShopUrl.ArticleShow(ReadTableField.GetStringT1Row(uptb, "UrlTypeID"), ReadTableField.GetStringT1Row(uptb, "articleID")) + "\">" + ReadTableField.GetStringT1Row(uptb, "ATitle") + "</a>";
            }
            else
            {
                ViewData["up"] = "没有了";
            }

            //文章下一篇信息
            DataTable downtb = model.serviceBLL.ArticleBLL.ListDown(classID, ArticleID);
            if (downtb.Rows.Count > 0)
            {
                ViewData["down"] = "<a href=\"" + model.ShopUrl.ArticleShow(ReadTableField.GetStringT1Row(downtb, "UrlTypeID"), ReadTableField.GetStringT1Row(downtb, "articleID")) + "\">" + ReadTableField.GetStringT1Row(downtb, "ATitle") + "</a>";
            }
            else
            {
                ViewData["down"] = "没有了";
            }
            //文章模版
            string template = ReadTableField.GetString(dr["Template"]);
            // Template priority: the article's own Template, then the category's ContentTemplate,
            // then the default view.
            if (!string.IsNullOrWhiteSpace(template))//优先使用文章模版
            {
                return View(template, model);
            }
            else if (!string.IsNullOrWhiteSpace(ReadTableField.GetStringT1Row(dc, "ContentTemplate")))
            {
                return View(ReadTableField.GetStringT1Row(dc, "ContentTemplate"), model);
            }
            else
            {
                return View(model);
            }
        }

        #endregion

        #region AJAX数据接口

        /// <summary>
        /// 异步数据接口
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult GetJson()
        {

            //加载全局变量
            ViewModel<DataSet> model = this.GetModel<DataSet>();
            if (model.ShopEntity == null)
            {
                return null;
            }

            // The action name is lowercased, so "ArticleList" and "articlelist" match alike;
            // pageIndex defaults to "1".
            string action = RequestParameter.QueryString("action", "").ToLower();
            string pageIndex = RequestParameter.QueryString("pageIndex", "1");
            if (action == "articlelist")
            {
                string pageSize = RequestParameter.QueryString("pageSize", "20");
                string classPinYin = RequestParameter.QueryString("classPinYin");
                var v1 = model.serviceBLL.ArticleBLL.Class.ReadByPinYin(classPinYin);
                if (v1.Length > 0)
                {
                    // The listing uses the shop's ArticlePageSize, not the pageSize query value
                    // read above.
                    DataSet ds = model.serviceBLL.ArticleBLL.ListPage(model.ShopEntity.ArticlePageSize.ToString(), pageIndex, ReadTableField.GetStringT1Row(v1, "classID"));
                    // HTML is only written when the DataSet has at least the count table and the
                    // rows table.
                    if (ds.Tables.Count >= 2)
                    {
                        Response.Write(Help.WebUI.ArticleListhtml(ds.Tables[1], model));
                    }
                }
                else
                {
                    return View404("");
                }
            }
            else if (action == "comment")//评论
            {
                // Requests from internal IPs get "0" and no comment is saved.
                if (model.serviceBLL.AnalysisBLL.IsInteriorIP(Request.UserHostAddress))//2016-4-25判断是否为内网IP，如果是这不添加访问统计
                {
                    Response.Write("0");
                    return null;
                }

                // ArticleID and IsPraise come from the query string, while the remark text comes
                // from the posted form.
                string ArticleID = RequestParameter.QueryString("ArticleID", "");
                string IsPraise = RequestParameter.QueryString("IsPraise", "");
                string remark = RequestParameter.Form("remark", "");


                NameValueCollection nv = new NameValueCollection();
                nv["ArticleID"] = ArticleID; nv["IsPraise"] = IsPraise; nv["remark"] = remark; nv["IP"] = Request.UserHostAddress;
                // The client receives whatever SaveComment returns; the action returns null, so
                // only written text reaches the response.
                Response.Write(model.serviceBLL.ArticleBLL.SaveComment(nv));
            }
            return null;
        }

        #endregion
    }
}
