/*
 * Back-office tag management for listing, editing and picking tags. Every action checks the login
 * first, then lower-cases the 'a' query value to choose a branch. List pages through tags filtered
 * by parent, tfID, keyword and order, and renders either the plain list or the selection list.
 * Show reads, saves, deletes or reorders tags, and its changing branches write the BLL's reply as
 * plain text instead of a view. Select renders the picker shell, or the children of a parent, or
 * tags matching a keyword.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Obrobex.Function;
using System.Web.Mvc;
using ObneBex.SYS.ViewModel;
using System.Data;
using Obrobex.DBUtility;
using ObneBex.SYS.Config;
using ObneBex.SYS.BLL;

namespace ObneBex.SYS.Controller
{
    public class TagController : BaseCtl
    {
        [CompressFilter()]
        public ActionResult List()
        {
            ViewPageModel<DataTable, object, object> model = new ViewPageModel<DataTable, object, object>();
            if (!model.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            string action = RequestParameter.QueryString("a");
            // The switch below compares lower-case names only, so 'SelectTagList' and
            // 'selecttaglist' choose the same view.
            action = action.ToLower();
            string TopTagID = RequestParameter.QueryString("TopTagID");
            string Page = RequestParameter.QueryString("p", "1");
            string Size = RequestParameter.QueryString("s", "10");
            string contentid = RequestParameter.QueryString("contentid");
            string tfID = RequestParameter.QueryString("tfID");
            string keyWord = RequestParameter.QueryString("keyWord");
            string Order = RequestParameter.QueryString("Order");
            ViewData["action"] = action;
            ViewData["TopTagID"] = TopTagID;
            ViewData["contentID"] = contentid;
            ViewData["tfID"] = tfID;
            ViewData["keyWord"] = keyWord;
            ViewData["Order"] = Order;
            // The arguments are, in order: parent tag, page size, page number, tfID, keyword and
            // order.
            DataSet ds = model.TagBLL.ListPage(TopTagID, Size, Page, tfID, keyWord, Order);
            if (ds.Tables.Count >= 2)
            {
                model.Data1 = ds.Tables[1];
            }
            string viewName = string.Empty;
            // 'selecttaglist' picks the picker layout. 'list', an empty action and any unknown
            // value all fall back to the List view.
            switch (action)
            {
                case "selecttaglist":
                    viewName = "SelectTagList";
                    break;
                case "list":
                default:
                    viewName = "List";
                    break;

            }
            // Every value is escaped by WebUI.JsArg before it is placed inside a quoted JavaScript
            // argument. The second argument stays the literal '{0}', which the pager replaces with
            // each page number.
            string url = String.Format("javascript:tag.List('{0}','{1}','{2}','{3}','{4}','{5}','{6}')", WebUI.JsArg(TopTagID), "{0}", WebUI.JsArg(action), WebUI.JsArg(contentid), WebUI.JsArg(tfID), WebUI.JsArg(keyWord), WebUI.JsArg(Order));
            // As in the other paged lists, the total comes from column 1 of the first row of the
            // first table.
            int totalRecord = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            ViewData["showpage"] = WebUI.ShowPage_ReURL(url, Convert.ToInt32(Page), Convert.ToInt32(Size), totalRecord, 5);
            return View(viewName, model);
        }
        [CompressFilter()]
        public ActionResult Show()
        {
            ViewPageModel<DataTable, object, object> model = new ViewPageModel<DataTable, object, object>();
            if (!model.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            string action = RequestParameter.QueryString("a");
            action = action.ToLower();
            // Both IDs default to '0' when absent from the query string.
            string TagID = RequestParameter.QueryString("TagID", "0");
            string TopTagID = RequestParameter.QueryString("TopTagID", "0");
            ViewData["TagID"] = TagID;
            ViewData["TopTagID"] = TopTagID;

            string tbName = "D_Tag";
            string pk = "TagID";
            switch (action)
            {
                case "show":
                    model.Data1 = model.TagBLL.Read(TagID);
                    // The TopTagID column is read from the first row of the loaded tag, with the
                    // query value passed as the third argument. The result is stored again so the
                    // view sees the stored parent.
                    TopTagID = ReadTableField.GetStringT1Row((DataTable)model.Data1, "TopTagID", TopTagID);
                    ViewData["TopTagID"] = TopTagID;
                    return View(model);
                case "save":
                    // Save receives the whole posted form and takes TagID by ref. Its reply text
                    // goes straight into the response.
                    string Save = model.TagBLL.Save(ref TagID, Request.Form);
                    Response.Write(Save);
                    // ClearCache runs after save and delete whatever text they return. The order
                    // and depth updates do not call it.
                    ClearCache();
                    return null;
                case "del":
                    string del = model.TagBLL.Delete(TagID);
                    Response.Write(del);
                    ClearCache();
                    return null;
                case "updateorderid":
                    Response.Write(model.TagBLL.UpdateOrderID(Request.Form));
                    return null;
                case "updatedepth":
                    Response.Write(model.TagBLL.UpdateDepth(Request.Form));
                    return null;
            }
            // Any other action value ends with an empty response.
            return null;
        }



        [CompressFilter()]
        public ActionResult Select()
        {
            ViewPageModel<DataTable, object, object> model = new ViewPageModel<DataTable, object, object>();
            if (!model.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            string action = RequestParameter.QueryString("a");
            action = action.ToLower();
            string TagID = RequestParameter.QueryString("TagID", "0");
            string TopTagID = RequestParameter.QueryString("TopTagID", "0");
            string keyword = RequestParameter.QueryString("keyword");
            // The keyword is trimmed, so whitespace alone counts as empty in the branch below.
            keyword = keyword.Trim();
            ViewData["TagID"] = TagID;
            ViewData["TopTagID"] = TopTagID;
            ViewData["keyword"] = keyword;
            switch (action)
            {
                case "select":
                    return View(model);
                case "listselect":
                    ViewData["TopTagID"] = TopTagID;
                    // With a keyword, ListChild gets an empty parent ID and only the keyword.
                    // Without one, it gets TopTagID and an empty keyword.
                    if (!String.IsNullOrEmpty(keyword))
                    {
                        model.Data1 = model.TagBLL.ListChild("", keyword);
                    }
                    else
                    {
                        model.Data1 = model.TagBLL.ListChild(TopTagID, string.Empty);
                    }
                    return View("listselect", model);
            }
            return null;
        }
    }
}
