/*
 * Provides a generic back-office viewer and editor for whichever database table the 'tb' query
 * value names. Both actions require a logged-in user, then load the table structure through
 * ItemBLL.TbStructure and find its key column with GetPK. Either action stops with a plain-text
 * message when the structure has no rows or no key is found. List pages through the table using a
 * field list derived from that structure and renders a pager of JavaScript links. Show writes
 * 'True' or an error text after a save or a delete, or otherwise reads one row by key for the edit
 * view.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Obrobex.Function;
using System.Web.Mvc;
using ObneBex.SYS.ViewModel;
using System.Data;
using ObneBex.SYS.Config;

namespace ObneBex.SYS.Controller
{
    public class ItemController : BaseCtl
    {
        [CompressFilter()]
        public ActionResult List()
        {
            // Data2 holds the table structure and Data1 holds the current page of rows.
            ViewPageModel<DataTable, DataTable, object> model = new ViewPageModel<DataTable, DataTable, object>();
            if (!model.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            // Query keys: p is the page (default 1), s is the page size (default 10), tb is the
            // table name and orderby is the sort passed on to ItemBLL.List.
            string Page = RequestParameter.QueryString("p", "1");
            string Size = RequestParameter.QueryString("s", "10");
            string tbName = RequestParameter.QueryString("tb");
            string orderby = RequestParameter.QueryString("orderby");
            ViewData["tbname"] = tbName;
            ViewData["orderby"] = orderby;
            if (String.IsNullOrEmpty(tbName))
            {
                return null;
            }
            // A structure result with no rows is reported as a table that may not exist in the
            // database.
            model.Data2 = model.ItemBLL.TbStructure(tbName);
            if (model.Data2.Rows.Count == 0)
            {
                Response.Write("数据库中，可能不存在表:" + tbName);
                return null;
            }
            // The key name is passed to List and to the view, so a table without one is rejected
            // with a message.
            string pk = model.ItemBLL.GetPK(model.Data2);
            if (String.IsNullOrEmpty(pk))
            {
                Response.Write(String.Format("数据库表:{0} 没有主键。", tbName));
                return null;
            }
            ViewData["pk"] = pk;

            string fieldlist = model.ItemBLL.GetFieldList(model.Data2);
            DataSet ds = model.ItemBLL.List(Size, Page, tbName, fieldlist, pk, orderby);
            if (ds.Tables.Count >= 2)
                model.Data1 = ds.Tables[1];
            // String.Format keeps the literal '{0}' for the pager to fill with a page number. For
            // example, tb 'T' and orderby 'x' give javascript:selectitem.List('T',{0},'x').
            string url = String.Format("javascript:selectitem.List('{0}',{1},'{2}')", tbName, "{0}", orderby);
            int totalRecord = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            // Page and Size go through Convert.ToInt32, so a non-numeric p or s throws here.
            ViewData["showpage"] = WebUI.ShowPage_ReURL(url, Convert.ToInt32(Page), Convert.ToInt32(Size), totalRecord, 5);
            return View(model);
        }

        /// <summary>
        /// Request validation is switched off for this action, so posted field values containing
        /// markup reach SaveItem.
        /// </summary>
        [ValidateInput(false)]
        [CompressFilter()]
        public ActionResult Show()
        {
            ViewPageModel<DataTable, DataTable, object> model = new ViewPageModel<DataTable, DataTable, object>();
            if (!model.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            string action = RequestParameter.QueryString("a");
            // id defaults to '0'. The 'a' value selects the branch: 'save', 'del', or anything
            // else to read the row for display.
            string id = RequestParameter.QueryString("id", "0");
            string tbName = RequestParameter.QueryString("tb");
            ViewData["id"] = id;
            ViewData["tbname"] = tbName;
            if (String.IsNullOrEmpty(id) || String.IsNullOrEmpty(tbName))
            {
                return null;
            }
            model.Data2 = model.ItemBLL.TbStructure(tbName);
            if (model.Data2.Rows.Count == 0)
            {
                Response.Write("数据库中，可能不存在表:" + HttpUtility.HtmlEncode(tbName));
                return null;
            }
            string pk = model.ItemBLL.GetPK(model.Data2);
            if (String.IsNullOrEmpty(pk))
            {
                Response.Write(String.Format("数据库表:{0} 没有主键。", tbName));
                return null;
            }
            ViewData["pk"] = pk;
            string result;

            if (action == "save")
            {

                result = "";
                // SaveItem takes id and result by ref. The id left after the call is the one
                // written to the user log, and result holds the text sent back when the save
                // fails.
                if (model.ItemBLL.SaveItem(ref id, tbName, model.Data2, ref result))
                {
                    Response.Write("True");
                    //记录修改日志
                    model.ItemBLL.AddUserLog("修改保存数据", tbName, pk, id, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);
                    // A successful save also clears the cached copy of the table through
                    // ClearStaticTable.
                    model.ItemBLL.ClearStaticTable(tbName);
                }
                else
                {
                    Response.Write(result);
                }
                return null;
            }
            else if (action == "del")
            {
                result = "";
                // Any exception from Del is written to the configured logs directory and answered
                // with a fixed message saying the row may not exist or may still be referenced.
                try
                {
                    if (model.ItemBLL.Del(id, tbName, model.Data2, ref result))
                    {
                        Response.Write("True");
                        model.ItemBLL.AddUserLog("删除", tbName, pk, id, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);
                    }
                    else
                    {
                        Response.Write(result);
                    }
                }
                catch (Exception ex)
                {
                    FilesOP.WriteErrLog(ex.Message, ConfigConst.logsDir);
                    Response.Write("删除失败，可能数据不存在或者正被引用。");
                }
                return null;
            }
            string fieldlist = model.ItemBLL.GetFieldList(model.Data2);
            // Read loads the single row whose key column equals id into Data1 for the edit view.
            model.Data1 = model.ItemBLL.Read(tbName, pk, id);

            return View(model);
        }



    }

}
