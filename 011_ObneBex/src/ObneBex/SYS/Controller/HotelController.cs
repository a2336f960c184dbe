/*
 * Handles hotel management: a paged, filtered hotel list, plus three endpoints that act on a hotel
 * record, its rooms and its pictures according to a query parameter "a". Each action builds a
 * ViewPageModel and returns the NoPurview view unless WebSafe reports a logged-in user. Read
 * actions put a DataTable into Data1 and render a view. Write actions call HotelBLL and treat the
 * string "True" as success, logging the change through AddUserLog with the table name and key
 * column. They write the result text directly to the response and return null, and an action code
 * matching no case writes nothing.
 */
using System;
using System.Collections.Generic;
using Obrobex.DBUtility;
using System.Web;
using System.Web.Mvc;
using Obrobex.Function;
using ObneBex.SYS.BLL;
using ObneBex.SYS.ViewModel;

namespace ObneBex.SYS.Controller
{
    public class HotelController : BaseCtl
    {

        [CompressFilter]
        public ActionResult List()
        {
            ViewPageModel<System.Data.DataTable, object, object> viewData = new ViewPageModel<System.Data.DataTable, object, object>();

            if (!viewData.WebSafe.UserIsLogin()) //登录权限验证
            {
                return View("NoPurview");
            }

            // p is the page number and s the page size; both stay strings for ListPage and are
            // converted with Convert.ToInt32 for the pager.
            string p = RequestParameter.QueryString("p", "1");
            string s = RequestParameter.QueryString("s", "10");
            string areaID = RequestParameter.QueryString("areaID");
            string StarID = RequestParameter.QueryString("StarID");
            string keyWord = RequestParameter.QueryString("keyWord");

            this.ViewData["areaID"] = areaID;
            this.ViewData["StarID"] = StarID;
            // An empty keyword shows prompt text in the view, while ListPage still filters on the
            // raw keyWord.
            this.ViewData["keyWord"] = string.IsNullOrEmpty(keyWord) ? "请输入关键词、ID或酒店名称" : keyWord.Trim();

            // Sorts by stateID, then OrderID, then HotelID, all descending. The second table holds
            // the rows of the page.
            System.Data.DataSet ds = viewData.HotelBLL.ListPage(s, p, areaID, StarID, keyWord, "stateID desc,OrderID desc,HotelID desc");
            if (ds.Tables.Count >= 2)
                viewData.Data1 = ds.Tables[1];

            // Passing "{0}" as the first format argument leaves a literal {0} for ShowPage_ReURL
            // to fill. For example, areaID 3, an empty StarID and keyWord ab give
            // javascript:hotel.List('{0}','3','','ab').
            string pageUrl = string.Format("javascript:hotel.List('{0}','{1}','{2}','{3}')", "{0}", JsStringArg(areaID), JsStringArg(StarID), JsStringArg(keyWord));
            // The total count comes from column 1 of the first row of the first table, and is read
            // even when the page table is absent.
            int totalrecord = Convert.ToInt32(ds.Tables[0].Rows[0][1]);

            this.ViewData["showpage"] = WebUI.ShowPage_ReURL(pageUrl, Convert.ToInt32(p), Convert.ToInt32(s), totalrecord, 5);

            return View(viewData);
        }

        private static string JsStringArg(string value)
        {
            return HttpUtility.JavaScriptStringEncode(value ?? string.Empty)
                .Replace("%", "\\u0025")
                .Replace("{", "\\u007b")
                .Replace("}", "\\u007d");
        }

        /// <summary>
        /// ValidateInput(false) turns off MVC request validation for this action, so posted form
        /// values may contain HTML markup.
        /// </summary>
        [ValidateInput(false)]
        [CompressFilter]
        public ActionResult Show()
        {
            ViewPageModel<System.Data.DataTable, object, object> viewData = new ViewPageModel<System.Data.DataTable, object, object>();

            if (!viewData.WebSafe.UserIsLogin()) //登录权限验证
            {
                return View("NoPurview");
            }

            // The action code is compared case-sensitively here, whereas Room and Pic lowercase it
            // first.
            string action = RequestParameter.QueryString("a");

            #region 整理请求参数

            string id = RequestParameter.QueryStringForm("HotelID");
            string areaID = RequestParameter.QueryString("areaID", "0");


            this.ViewData["hotelID"] = id;
            this.ViewData["areaID"] = areaID;

            string tablename = "H_Hotel";
            string fieldID = "HotelID";

            #endregion
            switch (action)
            {
                case "show":
                    {
                        viewData.Data1 = viewData.HotelBLL.Read(id);
                        return View(viewData);
                    }
                case "save": //添加或更新
                    {
                        // id is passed by reference, and the value Save leaves in it is what gets
                        // logged and written back. On failure, the text returned by the BLL is
                        // written instead.
                        string s = viewData.HotelBLL.Save(ref id, Request.Form);
                        if ("True" == s) {
                            viewData.TagBLL.AddUserLog("添加或更新酒店", tablename, fieldID, id, viewData.WebSafe.UserLoginCookes.UserID, viewData.WebSafe.UserLoginCookes.UserName);
                            Response.Write(id);
                        }
                        else 
                            Response.Write(s);
                        break;
                    }
                case "del":
                    {
                        // The result text is written whether or not the delete succeeded; the log
                        // entry is added only on "True".
                        string s = viewData.HotelBLL.Delete(id);
                        if (s == "True") {
                            viewData.HotelBLL.AddUserLog("删除酒店", tablename, fieldID, id, viewData.WebSafe.UserLoginCookes.UserID, viewData.WebSafe.UserLoginCookes.UserName);
                        }
                        Response.Write(s);
                        break;
                    }
                case "updateorderid":
                    {
                        // The new order numbers come from the posted form. The log entry records
                        // the HotelID taken from the request.
                        string s = viewData.HotelBLL.UpdateOrderID(viewData.WebSafe.UserLoginCookes.UserName, Request.Form);
                        if ("True" == s) {
                            viewData.TagBLL.AddUserLog("更新酒店的排序号", tablename, fieldID, id, viewData.WebSafe.UserLoginCookes.UserID, viewData.WebSafe.UserLoginCookes.UserName);
                        }
                        Response.Write(s);
                        break;
                    }
            }
            // Reached after any write action or an unmatched action code; the response holds only
            // what Response.Write sent.
            return null;

        }



        /// <summary>
        /// 价格管理
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Room()
        {
            ViewPageModel<System.Data.DataTable, object, object> viewData = new ViewPageModel<System.Data.DataTable, object, object>();

            if (!viewData.WebSafe.UserIsLogin()) //登录权限验证
            {
                return View("NoPurview");
            }

            #region request

            string action = RequestParameter.QueryString("a");
            // Lowercased, so "ListRoom" and "listroom" both match.
            action = action.ToLower();
            string p = RequestParameter.QueryString("p", "1");
            string s = RequestParameter.QueryString("s", "10");
            string hotelID = RequestParameter.QueryString("hotelID");
            string RoomID = RequestParameter.QueryString("RoomID");

            this.ViewData["action"] = action;
            this.ViewData["hotelID"] = hotelID;
            this.ViewData["RoomID"] = RoomID;

            string tablename = "H_Room";
            string fieldID = "RoomID";
            #endregion
            switch (action)
            {
                case "listroom":
                    {
                        viewData.Data1 = viewData.HotelBLL.ListRoom(hotelID);
                        return View("RoomList", viewData);
                    }
                case "showroom":
                    {
                        viewData.Data1 = viewData.HotelBLL.ReadRoom(RoomID);
                        // Replaces the hotelID set above with the one read from the loaded room
                        // row, passing the request's hotelID as the third argument.
                        this.ViewData["hotelID"] = ReadTableField.GetStringT1Row((System.Data.DataTable)viewData.Data1, "hotelID", hotelID);
                        return View("RoomShow", viewData);
                    }
                case "saveroom":
                    {
                        // RoomID is passed by reference, so the log entry records the ID that
                        // SaveRoom leaves in it.
                        string e = viewData.HotelBLL.SaveRoom(ref RoomID, Request.Form);
                        if ("True" == e)
                        {
                            viewData.TagBLL.AddUserLog("添加或更新价格标准", tablename, fieldID, RoomID, viewData.WebSafe.UserLoginCookes.UserID, viewData.WebSafe.UserLoginCookes.UserName);
                        }
                        Response.Write(e);
                        break;
                    }
                case "delroom":
                    {
                        // The result text is written back either way; only "True" adds a log
                        // entry.
                        string e = viewData.HotelBLL.DelRoom(RoomID);
                        if ("True" == e)
                        {
                            viewData.TagBLL.AddUserLog("删除价格标准", tablename, fieldID, RoomID, viewData.WebSafe.UserLoginCookes.UserID, viewData.WebSafe.UserLoginCookes.UserName);
                        }
                        Response.Write(e);
                        break;
                    }
            }
            return null;
        }

        /// <summary>
        /// 酒店图片管理
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Pic()
        {
            ViewPageModel<System.Data.DataTable, object, object> viewData = new ViewPageModel<System.Data.DataTable, object, object>();

            if (!viewData.WebSafe.UserIsLogin()) //登录权限验证
            {
                return View("NoPurview");
            }

            string action = RequestParameter.QueryString("a");
            // Lowercased as in Room. The four cases list, show, save and delete pictures the same
            // way Room handles rooms.
            action = action.ToLower();
            string p = RequestParameter.QueryString("p", "1");
            string s = RequestParameter.QueryString("s", "10");
            string hotelID = RequestParameter.QueryString("hotelID");
            string PicID = RequestParameter.QueryString("PicID");

            this.ViewData["action"] = action;
            this.ViewData["hotelID"] = hotelID;
            this.ViewData["PicID"] = PicID;

            string tablename = "H_Pic";
            string fieldID = "PicID";

            switch (action)
            {
                case "listpic":
                    {
                        viewData.Data1 = viewData.HotelBLL.ListPic(hotelID);
                        return View("PicList", viewData);
                    }
                case "showpic":
                    {
                        viewData.Data1 = viewData.HotelBLL.ReadPic(PicID);
                        // As in Room, hotelID is taken from the picture row read here, with the
                        // request value passed as the third argument.
                        this.ViewData["hotelID"] = ReadTableField.GetStringT1Row((System.Data.DataTable)viewData.Data1, "hotelID", hotelID);
                        return View("PicShow", viewData);
                    }
                case "savepic":
                    {
                        // PicID is passed by reference, and the log uses the value SavePic leaves
                        // in it.
                        string e = viewData.HotelBLL.SavePic(ref PicID, Request.Form);
                        if ("True" == e)
                        {
                            viewData.TagBLL.AddUserLog("添加或更新图片", tablename, fieldID, PicID, viewData.WebSafe.UserLoginCookes.UserID, viewData.WebSafe.UserLoginCookes.UserName);
                        }
                        Response.Write(e);
                        break;
                    }
                case "delpic":
                    {
                        string e = viewData.HotelBLL.DelPic(PicID);
                        if ("True" == e)
                        {
                            viewData.TagBLL.AddUserLog("删除图片", tablename, fieldID, PicID, viewData.WebSafe.UserLoginCookes.UserID, viewData.WebSafe.UserLoginCookes.UserName);
                        }
                        Response.Write(e);
                        break;
                    }
            }
            // Save and delete results reach the caller only through Response.Write.
            return null;
        }




    }
}
