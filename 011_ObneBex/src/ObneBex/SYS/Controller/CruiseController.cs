/*
 * An admin controller for cruise data: brands, cruises, room types, prices, extensions, lines,
 * line routes and pictures. Each action builds a ViewPageModel and returns the NoPurview view
 * unless the user is logged in, then switches on the query value "a". List and show actions put
 * the loaded DataTable in Data1 and render a view. Save and delete actions call the matching
 * CruiseBLL component, write its result string raw to the response and return null, so the caller
 * receives only that text. A result of exactly "True" also records an audit entry with the table
 * name, key column, record ID and the user from the login cookie.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Mvc;
using Obrobex.DBUtility;
using Obrobex.Function;
using ObneBex.SYS.BLL;
using ObneBex.SYS.Config;
using ObneBex.SYS.ViewModel;

namespace ObneBex.SYS.Controller
{
    public class CruiseController : BaseCtl
    {
        #region 游轮品牌

        /// <summary>
        /// 游轮品牌
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        [ValidateInput(false)]
        public ActionResult Brand()
        {
            // ValidateInput(false) on this action turns off ASP.NET request validation, so posted
            // form fields that contain markup reach Save instead of being rejected before the
            // action runs.
            ViewPageModel<DataTable, object, object> viewModel = new ViewPageModel<DataTable, object, object>();

            // The login check runs before any request value is read. An anonymous request gets the
            // NoPurview view whatever action it names.
            if (!viewModel.WebSafe.UserIsLogin())
                return View("NoPurview");

            #region 变量区

            string action = RequestParameter.QueryString("a");
            // The brand ID is read through QueryStringForm, while the action name comes from the
            // query string only.
            string brandID = RequestParameter.QueryStringForm("brandID");

            ViewData["brandID"] = brandID;
            string tableName = "C_Brand";
            string columnName = "BrandID";

            #endregion

            // "list", a missing "a" and any unknown value all land on the list view, because
            // default shares the first case.
            switch (action)
            {
                case "list":
                default:
                    {
                        viewModel.Data1 = viewModel.CruiseBLL.BrandBLL.List();
                        return View("ListBrand", viewModel);
                    }
                case "show":
                    {
                        viewModel.Data1 = viewModel.CruiseBLL.BrandBLL.Read(brandID);
                        return View("ShowBrand", viewModel);
                    }
                case "save":
                    {
                        // brandID is passed by ref, so whatever value Save leaves in it is the ID
                        // written to the audit log.
                        string result = viewModel.CruiseBLL.BrandBLL.Save(ref brandID, Request.Form);
                        // Only the exact string "True" counts as success. Any other text is passed
                        // to the client and no log entry is written.
                        if ("True" == result)
                        {
                            // Saves are logged through TagBLL.AddUserLog and deletes through
                            // CruiseBLL.AddUserLog, with the same argument order.
                            viewModel.TagBLL.AddUserLog("更新游轮品牌", tableName, columnName, brandID
                            , viewModel.WebSafe.UserLoginCookes.UserID, viewModel.WebSafe.UserLoginCookes.UserName);

                        }
                        // Writing the result and then returning null makes this text the whole
                        // response body; no view is rendered.
                        Response.Write(result);
                        return null;
                    }
                case "del":
                    {
                        // Delete takes the ID as read from the request; its string result follows
                        // the same "True" rule as save.
                        string Message = viewModel.CruiseBLL.BrandBLL.Delete(brandID);
                        if (Message == "True")
                        {
                            viewModel.CruiseBLL.AddUserLog("删除游轮品牌", tableName, columnName, brandID
                               , viewModel.WebSafe.UserLoginCookes.UserID, viewModel.WebSafe.UserLoginCookes.UserName);
                        }
                        Response.Write(Message);
                        return null;
                    }

            }
        }


        #endregion

        #region 游轮列表

        /// <summary>
        /// A paged cruise list. p is the page number (default "1"), s is the page size (default
        /// "10"), and brandID is an optional filter that is kept for the view.
        /// </summary>
        [CompressFilter]
        public ActionResult List()
        {
            ViewPageModel<DataTable, object, object> viewModel = new ViewPageModel<DataTable, object, object>();

            if (!viewModel.WebSafe.UserIsLogin())
                return View("NoPurview");

            #region 变量区
            string page = RequestParameter.QueryString("p", "1");
            string recordCounter = RequestParameter.QueryString("s", "10");
            string brandID = RequestParameter.QueryString("brandID");
            ViewData["brandID"] = brandID;
            #endregion

            // The code expects the total count in the first table and the page's rows in the
            // second.
            DataSet ds = viewModel.CruiseBLL.ListPage(recordCounter, page, brandID);

            // With fewer than two tables, Data1 stays unset and the view gets no rows.
            if (ds.Tables.Count >= 2)
            {
                viewModel.Data1 = ds.Tables[1];
            }

            // Passing "{0}" as the first format argument leaves a literal {0} in the link, for
            // example javascript:cruise.List('{0}','…'), which ShowPage_ReURL can fill per page.
            // brandID goes through JsArg before it is embedded.
            string url = string.Format("javascript:cruise.List('{0}','{1}')", "{0}", WebUI.JsArg(brandID));
            // The total comes from column 1 of the first table's first row. p and s must be
            // integers, because Convert.ToInt32 throws on any other text.
            int total = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            ViewData["showpage"] = WebUI.ShowPage_ReURL(url, Convert.ToInt32(page), Convert.ToInt32(recordCounter), total, 5);

            return View(viewModel);
        }

        #endregion

        #region 游轮详细

        /// <summary>
        /// One cruise's details. "show", a missing action and any unknown action all read the
        /// cruise and render the default Show view.
        /// </summary>
        [ValidateInput(false)]
        [CompressFilter]
        public ActionResult Show()
        {
            ViewPageModel<DataTable, object, object> viewModel = new ViewPageModel<DataTable, object, object>();

            if (!viewModel.WebSafe.UserIsLogin())
                return View("NoPurview");

            string action = RequestParameter.QueryString("a");

            string cruiseID = RequestParameter.QueryStringForm("cruiseID");
            // The default month uses "yyyy-M", with no leading zero for months one to nine, while
            // Price uses "yyyy-MM"; both are only passed on through ViewData or the BLL.
            string month = RequestParameter.QueryString("month", DateTime.Now.ToString("yyyy-M"));
            ViewData["cruiseID"] = cruiseID;
            ViewData["month"] = month;

            string tableName = "C_Cruise";
            string columnName = "cruiseID";


            switch (action)
            {
                case "show":
                default:
                    {
                        viewModel.Data1 = viewModel.CruiseBLL.Read(cruiseID);
                        return View(viewModel);
                    }
                case "save":
                    {
                        // cruiseID is passed by ref, so the ID that Save leaves is the one logged
                        // against C_Cruise.
                        string result = viewModel.CruiseBLL.Save(ref cruiseID, Request.Form);
                        if ("True" == result)
                        {
                            viewModel.TagBLL.AddUserLog("更新游轮", tableName, columnName, cruiseID
                            , viewModel.WebSafe.UserLoginCookes.UserID, viewModel.WebSafe.UserLoginCookes.UserName);

                        }
                        Response.Write(result);

                        return null;
                    }
                case "del":
                    {
                        // A successful delete is logged through CruiseBLL, like the other deletes
                        // in this controller.
                        string Message = viewModel.CruiseBLL.Delete(cruiseID);
                        if (Message == "True")
                        {
                            viewModel.CruiseBLL.AddUserLog("删除游轮", tableName, columnName, cruiseID
                               , viewModel.WebSafe.UserLoginCookes.UserID, viewModel.WebSafe.UserLoginCookes.UserName);
                        }
                        Response.Write(Message);

                        return null;
                    }

            }
        }


        #endregion

        #region 游船房型

        /// <summary>
        /// Room types of a cruise. This switch has no default case, so a missing or unknown action
        /// falls through to the final return null and produces an empty response.
        /// </summary>
        [CompressFilter]
        [ValidateInput(false)]
        public ActionResult Room()
        {
            ViewPageModel<DataTable, object, object> viewModel = new ViewPageModel<DataTable, object, object>();

            if (!viewModel.WebSafe.UserIsLogin())
                return View("NoPurview");

            #region 变量区

            string action = RequestParameter.QueryString("a");
            string cruiseID = RequestParameter.QueryStringForm("cruiseID");
            // roomID is read from the query string only, unlike cruiseID.
            string roomID = RequestParameter.QueryString("roomID");

            ViewData["cruiseID"] = cruiseID;
            ViewData["roomID"] = roomID;
            string tableName = "C_Room";
            string columnName = "roomID";

            #endregion

            switch (action)
            {
                case "list":
                    {
                        viewModel.Data1 = viewModel.CruiseBLL.RoomBLL.List(cruiseID);
                        return View("ListRoom", viewModel);
                    }
                case "show":
                    {
                        viewModel.Data1 = viewModel.CruiseBLL.RoomBLL.Read(roomID);
                        // After the room is loaded, cruiseID is taken again from the loaded
                        // table's cruiseID column through GetStringT1Row, with the request's value
                        // as the third argument, and ViewData is overwritten with it.
                        cruiseID = ReadTableField.GetStringT1Row((DataTable)viewModel.Data1, "cruiseID", cruiseID);
                        ViewData["cruiseID"] = cruiseID;
                        return View("ShowRoom", viewModel);
                    }
                case "save":
                    {
                        // A successful save is logged against C_Room with the roomID that Save
                        // leaves in the ref variable.
                        string result = viewModel.CruiseBLL.RoomBLL.Save(ref roomID, Request.Form);
                        if ("True" == result)
                        {
                            viewModel.TagBLL.AddUserLog("更新游轮房型", tableName, columnName, roomID
                            , viewModel.WebSafe.UserLoginCookes.UserID, viewModel.WebSafe.UserLoginCookes.UserName);

                        }
                        Response.Write(result);
                        return null;
                    }
                case "del":
                    {
                        string Message = viewModel.CruiseBLL.RoomBLL.Delete(roomID);
                        if (Message == "True")
                        {
                            viewModel.CruiseBLL.AddUserLog("删除游轮房型", tableName, columnName, roomID
                               , viewModel.WebSafe.UserLoginCookes.UserID, viewModel.WebSafe.UserLoginCookes.UserName);
                        }
                        Response.Write(Message);
                        return null;
                    }

            }
            // Reached only when "a" matches none of the cases.
            return null;
        }

        #endregion


        /// <summary>
        /// 价格
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Price()
        {
            // Price actions write no audit log entries. Only listprice renders a view; the others
            // write the PriceBLL reply as-is.
            ViewPageModel<DataTable, object, object> viewModel = new ViewPageModel<DataTable, object, object>();

            if (!viewModel.WebSafe.UserIsLogin())
                return View("NoPurview");

            #region 变量区

            string action = RequestParameter.QueryString("a");
            string lineID = RequestParameter.QueryStringForm("lineID");
            string cruiseID = RequestParameter.QueryString("cruiseID");
            // The default month uses "yyyy-MM", the current month with a leading zero, and is the
            // period sent to GetPriceMonth.
            string month = RequestParameter.QueryString("month", DateTime.Now.ToString("yyyy-MM"));

            ViewData["lineID"] = lineID;
            ViewData["month"] = month;
            string tableName = "C_Line";
            string columnName = "LineID";

            #endregion

            switch (action)
            {
                case "listprice":
                    {
                        // listprice loads the cruise's room list, not prices, into the Price view.
                        // Prices for a month come from the separate listdateprice action.
                        viewModel.Data1 = viewModel.CruiseBLL.RoomBLL.List(cruiseID);
                        return View("Price", viewModel);
                    }


                case "listdateprice":
                    {
                        // Returns GetPriceMonth's string for the line and month unchanged, with no
                        // check on its content.
                        string Message = viewModel.CruiseBLL.PriceBLL.GetPriceMonth(lineID, month);
                        Response.Write(Message);
                        return null;
                    }
                case "saveprice":
                    {
                        // saveprice and delprice give the whole posted form to PriceBLL and write
                        // its reply without testing for "True".
                        string Message = viewModel.CruiseBLL.PriceBLL.SavePrice(Request.Form);
                        Response.Write(Message);
                        return null;
                    }

                case "delprice":
                    {
                        string Message = viewModel.CruiseBLL.PriceBLL.DelPrice(Request.Form);
                        Response.Write(Message);
                        return null;
                    }

            }
            return null;
        }

        #region 游轮扩展

        /// <summary>
        /// Optional extensions of a cruise, handled with the same list/show/save/del pattern as
        /// rooms. There is no default case, so an unknown action returns an empty response.
        /// </summary>
        [ValidateInput(false)]
        [CompressFilter]
        public ActionResult Extended()
        {
            ViewPageModel<DataTable, object, object> viewModel = new ViewPageModel<DataTable, object, object>();

            if (!viewModel.WebSafe.UserIsLogin())
                return View("NoPurview");

            #region 变量区

            string action = RequestParameter.QueryString("a");
            string cruiseID = RequestParameter.QueryStringForm("cruiseID");
            string extendedID = RequestParameter.QueryString("extendedID");

            ViewData["cruiseID"] = cruiseID;
            ViewData["extendedID"] = extendedID;
            string tableName = "C_Extended";
            string columnName = "extendedID";

            #endregion

            switch (action)
            {
                case "list":
                    {
                        viewModel.Data1 = viewModel.CruiseBLL.ExtendedBLL.List(cruiseID);
                        return View("ListExtended", viewModel);
                    }
                case "show":
                    {
                        viewModel.Data1 = viewModel.CruiseBLL.ExtendedBLL.Read(extendedID);
                        // As with rooms, cruiseID and its ViewData entry are reset from the loaded
                        // extension's cruiseID column.
                        cruiseID = ReadTableField.GetStringT1Row((DataTable)viewModel.Data1, "cruiseID", cruiseID);
                        ViewData["cruiseID"] = cruiseID;
                        return View("ShowExtended", viewModel);
                    }
                case "save":
                    {
                        // extendedID is passed by ref, and the value Save leaves is logged against
                        // C_Extended.
                        string result = viewModel.CruiseBLL.ExtendedBLL.Save(ref extendedID, Request.Form);
                        if ("True" == result)
                        {
                            viewModel.TagBLL.AddUserLog("更新游轮扩展", tableName, columnName, extendedID
                            , viewModel.WebSafe.UserLoginCookes.UserID, viewModel.WebSafe.UserLoginCookes.UserName);

                        }
                        Response.Write(result);
                        return null;
                    }
                case "del":
                    {
                        string Message = viewModel.CruiseBLL.ExtendedBLL.Delete(extendedID);
                        if (Message == "True")
                        {
                            viewModel.CruiseBLL.AddUserLog("删除游轮扩展", tableName, columnName, extendedID
                               , viewModel.WebSafe.UserLoginCookes.UserID, viewModel.WebSafe.UserLoginCookes.UserName);
                        }
                        Response.Write(Message);
                        return null;
                    }

            }
            return null;
        }


        #endregion

        #region 游轮航线

        /// <summary>
        /// Sailing lines of a cruise. The line key is read from the query value "LineID", and an
        /// unknown action falls through to return null.
        /// </summary>
        [CompressFilter]
        [ValidateInput(false)]
        public ActionResult Line()
        {
            ViewPageModel<DataTable, object, object> viewModel = new ViewPageModel<DataTable, object, object>();

            if (!viewModel.WebSafe.UserIsLogin())
                return View("NoPurview");

            #region 变量区

            string action = RequestParameter.QueryString("a");
            string cruiseID = RequestParameter.QueryStringForm("cruiseID");
            string LineID = RequestParameter.QueryString("LineID");

            ViewData["cruiseID"] = cruiseID;
            ViewData["LineID"] = LineID;
            string tableName = "C_Line";
            string columnName = "LineID";

            #endregion

            switch (action)
            {
                case "list":
                    {
                        viewModel.Data1 = viewModel.CruiseBLL.LineBLL.List(cruiseID);
                        return View("ListLine", viewModel);
                    }
                case "show":
                    {
                        viewModel.Data1 = viewModel.CruiseBLL.LineBLL.Read(LineID);
                        // After the line is loaded, cruiseID is taken again from its cruiseID
                        // column so the show view gets the line's cruise.
                        cruiseID = ReadTableField.GetStringT1Row((DataTable)viewModel.Data1, "cruiseID", cruiseID);
                        ViewData["cruiseID"] = cruiseID;
                        return View("ShowLine", viewModel);
                    }
                case "save":
                    {
                        // LineID is passed by ref, and the value Save leaves is logged against
                        // C_Line.
                        string result = viewModel.CruiseBLL.LineBLL.Save(ref LineID, Request.Form);
                        if ("True" == result)
                        {
                            viewModel.TagBLL.AddUserLog("更新游轮航线", tableName, columnName, LineID
                            , viewModel.WebSafe.UserLoginCookes.UserID, viewModel.WebSafe.UserLoginCookes.UserName);

                        }
                        Response.Write(result);
                        return null;
                    }
                case "del":
                    {
                        string Message = viewModel.CruiseBLL.LineBLL.Delete(LineID);
                        if (Message == "True")
                        {
                            viewModel.CruiseBLL.AddUserLog("删除游轮航线", tableName, columnName, LineID
                               , viewModel.WebSafe.UserLoginCookes.UserID, viewModel.WebSafe.UserLoginCookes.UserName);
                        }
                        Response.Write(Message);
                        return null;
                    }

            }
            return null;
        }


        #endregion

        #region 游轮航线行程

        /// <summary>
        /// The itinerary of one line. Only "list" and "save" exist, and both are keyed by lineID,
        /// which is read through QueryStringForm.
        /// </summary>
        [ValidateInput(false)]
        [CompressFilter]
        public ActionResult Route()
        {
            ViewPageModel<DataTable, object, object> viewModel = new ViewPageModel<DataTable, object, object>();

            if (!viewModel.WebSafe.UserIsLogin())
                return View("NoPurview");

            #region 变量区

            string action = RequestParameter.QueryString("a");
            string lineID = RequestParameter.QueryStringForm("lineID");
            ViewData["lineID"] = lineID;

            string tableName = "C_Line";
            string columnName = "LineID";

            #endregion

            switch (action)
            {
                case "list":
                    {
                        viewModel.Data1 = viewModel.CruiseBLL.LineBLL.RouteBLL.List(lineID);
                        return View("ListRoute", viewModel);
                    }

                case "save":
                    {
                        // Routes are saved per line. A successful save is logged against
                        // C_Line/LineID with the line's ID, not against a route table.
                        string result = viewModel.CruiseBLL.LineBLL.RouteBLL.Save(ref lineID, Request.Form);
                        if ("True" == result)
                        {
                            viewModel.TagBLL.AddUserLog("更新游轮航线行程", tableName, columnName, lineID
                            , viewModel.WebSafe.UserLoginCookes.UserID, viewModel.WebSafe.UserLoginCookes.UserName);

                        }
                        Response.Write(result);
                        return null;
                    }

            }
            return null;
        }


        #endregion

        #region 游轮图片

        /// <summary>
        /// Pictures of a cruise, logged against the Y_Pic table with picID as the key.
        /// </summary>
        [ValidateInput(false)]
        [CompressFilter]
        public ActionResult Pic()
        {
            ViewPageModel<DataTable, object, object> viewModel = new ViewPageModel<DataTable, object, object>();

            if (!viewModel.WebSafe.UserIsLogin())
                return View("NoPurview");

            #region 变量区

            string action = RequestParameter.QueryString("a");
            string cruiseID = RequestParameter.QueryStringForm("cruiseID");
            string picID = RequestParameter.QueryString("picID");

            ViewData["cruiseID"] = cruiseID;
            ViewData["picID"] = picID;

            string tableName = "Y_Pic";
            string columnName = "picID";

            #endregion

            switch (action)
            {
                case "list":
                    {
                        viewModel.Data1 = viewModel.CruiseBLL.PicBLL.List(cruiseID);
                        return View("ListPic", viewModel);
                    }
                case "show":
                    {
                        viewModel.Data1 = viewModel.CruiseBLL.PicBLL.Read(picID);
                        // As with rooms, cruiseID is reset from the loaded picture's cruiseID
                        // column before the show view renders.
                        cruiseID = ReadTableField.GetStringT1Row((DataTable)viewModel.Data1, "cruiseID", cruiseID);
                        ViewData["cruiseID"] = cruiseID;
                        return View("ShowPic", viewModel);
                    }
                case "save":
                    {
                        // picID is passed by ref, and the value Save leaves is logged.
                        string result = viewModel.CruiseBLL.PicBLL.Save(ref picID, Request.Form);
                        if ("True" == result)
                        {
                            viewModel.TagBLL.AddUserLog("更新游船图片", tableName, columnName, picID
                            , viewModel.WebSafe.UserLoginCookes.UserID, viewModel.WebSafe.UserLoginCookes.UserName);

                        }
                        Response.Write(result);
                        return null;
                    }
                case "del":
                    {
                        string Message = viewModel.CruiseBLL.PicBLL.Delete(picID);
                        if (Message == "True")
                        {
                            viewModel.CruiseBLL.AddUserLog("删除游轮图片", tableName, columnName, picID
                               , viewModel.WebSafe.UserLoginCookes.UserID, viewModel.WebSafe.UserLoginCookes.UserName);
                        }
                        Response.Write(Message);
                        return null;
                    }

            }
            return null;
        }



        #endregion



    }
}
