/*
 * Serves the electronic-map pages for logged-in users. List pages through map records via MapBLL
 * and builds a JavaScript pager link. Show dispatches on the "a" query value to render one record,
 * save it or delete it. Each action first checks login through the view model's WebSafe and
 * returns the NoPurview view otherwise. Save and delete reply with the raw result string written
 * to the response, and a user-log entry is added only when that string is exactly "True".
 */
using System;
using System.Data;
using System.Web.Mvc;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;

using ObneBex.SYS.ViewModel;

namespace ObneBex.SYS.Controller
{
    /// <summary>
    /// 电子地图功能管理
    /// </summary>
    public class MapController : BaseCtl
    {
        /// <summary>
        /// 电子地图 列表
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult List()
        {
            ViewPageModel<DataTable,  object,  object> model = new ViewPageModel<DataTable,  object,  object>();

            if (!model.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            string pageIndex = Obrobex.Function.RequestParameter.QueryString("p", "1");

            string pageSize = Obrobex.Function.RequestParameter.QueryString("s", "10");

            string keyWord = Obrobex.Function.RequestParameter.QueryString("keyWord");

            string tagID = Obrobex.Function.RequestParameter.QueryString("tagID");

            // Placeholder text is shown when no keyword is given; otherwise the keyword is trimmed
            // for display, though the untrimmed keyword is what goes to MapBLL.List.
            ViewData["keyWord"] = (string.IsNullOrEmpty(keyWord) ? "请输入关键字" : keyWord.Trim());

            DataSet ds = model.MapBLL.List(pageSize, pageIndex, keyWord, tagID);

            // Table 1 holds the page rows, and only when it exists is Data1 set. Table 0, row 0,
            // column 1 is read below as the total record count.
            if (ds.Tables.Count >= 2)
            {
                model.Data1 = ds.Tables[1];
            }

            // The "{0}" is passed as an argument so it stays a literal placeholder for
            // ShowPage_ReURL to fill with each page number. For example, keyWord "k" and tagID "3"
            // give javascript:map.List('{0}','k','3').
            string urlStr = string.Format("javascript:map.List('{0}','{1}','{2}')", "{0}", keyWord, tagID);

            // Convert.ToInt32 on the count and on the p and s strings throws if they are not
            // numeric.
            int Count = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            ViewData["showpage"] = Obrobex.Function.WebUI.ShowPage_ReURL(urlStr, Convert.ToInt32(pageIndex), Convert.ToInt32(pageSize), Count, 5);

            return View(model);
        }

        /// <summary>
        /// 电子地图 详细
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        [ValidateInput(false)]
        public ActionResult Show()
        {
            ViewPageModel<DataTable,  object,  object> model = new ViewPageModel<DataTable,  object,  object>();

            if (!model.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }

            string action = Obrobex.Function.RequestParameter.QueryString("a");

            string tagID = Obrobex.Function.RequestParameter.QueryStringForm("tagID");

            ViewData["tagID"] = tagID;

            string tableName = "D_Tag_Map";

            string tableKeyName = "TagID";

            switch (action)
            {
                #region case "show":

                case "show":
                    model.Data1 = model.MapBLL.Read(tagID);

                    return View(model);
                #endregion

                #region case "add","update":
                case "add":
                case "update":


                    // Save takes tagID by ref, so the key it leaves there, for example one
                    // assigned on add, is the one written to the user log.
                    string objectStr = model.MapBLL.Save(ref tagID, action, Request.Form);
                    if ("True" == objectStr)
                    {
                        model.TagBLL.AddUserLog("更新电子地图", tableName, tableKeyName, tagID, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);
                    }
                    // These branches write plain text and return null, which MVC treats as an
                    // empty result, so the client receives only the written string.
                    Response.Write(objectStr);

                    return null;
                #endregion

                #region case "del":
                case "del":

                    string delObjStr = model.MapBLL.Delete(tagID);

                    if (delObjStr == "True")
                    {
                        model.MapBLL.AddUserLog("删除电子地图", tableName, tableKeyName, tagID, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);
                    }

                    Response.Write(delObjStr);

                    return null;
                #endregion
            }

            return null;
        }
    }
}
