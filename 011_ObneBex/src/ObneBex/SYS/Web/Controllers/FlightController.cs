/*
 * Admin controller for flights and flight packages. Each action builds a fresh ViewPageModel and
 * returns the NoPurview view unless the user is logged in. The list actions read a paged DataSet
 * whose table 1 holds the rows and whose table 0, row 0, column 1 holds the record count for the
 * pager. Show and PackageShow dispatch on the "a" query parameter. Their show actions render a
 * view, while save, delete and relation actions write a plain result string and return null,
 * logging the user's action when the service returns "True".
 */
using System;
using System.Data;
using System.Web.Mvc;
using Obrobex.DBUtility;
using Obrobex.Function;
using ObneBex.SYS.BLL;
using ObneBex.SYS.Controller;
using ObneBex.SYS.ViewModel;

namespace ObneBex.SYS.Web.Controllers
{
    public class FlightController : BaseCtl
    {
        public ActionResult List()
        {
            ViewPageModel<DataTable, object, object> model = new ViewPageModel<DataTable, object, object>();

            if (!model.WebSafe.UserIsLogin()) return View("NoPurview");

            // Paging defaults to page 1 with 10 rows; the values go to the service as strings but
            // are converted to int for the pager, so a non-numeric value throws there.
            string pageIndex = RequestParameter.QueryString("p", "1");
            string pageSize = RequestParameter.QueryString("s", "10");
            string keyWord = RequestParameter.QueryString("keyWord", "");
            ViewData["keyWord"] = keyWord;
            DataSet ds = model.FlightBLL.ListPage(pageSize, pageIndex, keyWord);

            model.Data1 = ds.Tables[1];
            // Formatting "{0}" into itself leaves a literal {0} in the link, giving
            // javascript:Flight.List('{0}') as the page-link template for ShowPage_ReURL.
            string ActionUrl = string.Format("javascript:Flight.List('{0}')", "{0}");
            int recordCount = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            ViewData["showpage"] = WebUI.ShowPage_ReURL(ActionUrl, Convert.ToInt32(pageIndex), Convert.ToInt32(pageSize), recordCount, 5);

            return View(model);
        }

        /// <summary>
        /// ValidateInput(false) stops ASP.NET from rejecting posted form values that contain
        /// markup, which the save branch passes whole to the service.
        /// </summary>
        [ValidateInput(false)]
        [CompressFilter]
        public ActionResult Show()
        {
            ViewPageModel<DataTable, object, object> model = new ViewPageModel<DataTable, object, object>();

            if (!model.WebSafe.UserIsLogin()) return View("NoPurview");

            var act = RequestParameter.QueryString("a");
            var flightID = RequestParameter.QueryStringForm("FlightID");
            ViewData["flightID"] = flightID;

            string TableName = "F_Flight";
            string KeyName = "FlightID";

            // Here act is compared case-sensitively, unlike PackageShow which lowercases it; an
            // unmatched or missing action writes nothing and returns null.
            switch (act)
            {
                case "show":
                    model.Data1 = model.FlightBLL.Read(flightID);
                    return View(model);
                case "save":
                    // flightID is passed by ref, so the ID logged and written back is whatever
                    // Save leaves in it; on failure the service's message is written instead.
                    var rv = model.FlightBLL.Save(ref flightID, Request.Form);
                    if ("True" == rv)
                    {
                        model.TagBLL.AddUserLog("添加或更新航班信息", TableName, KeyName, flightID, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);
                        Response.Write(flightID);
                    }
                    else Response.Write(rv);
                    break;
                case "del":
                    // Deletion writes the service result whether or not it succeeded; only "True"
                    // is logged.
                    var results = model.FlightBLL.Delete(flightID);
                    if ("True" == results) model.HotelBLL.AddUserLog("删除航班信息", TableName, KeyName, flightID, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);
                    Response.Write(results);
                    break;
            }
            return null;
        }

        public ActionResult PackageList()
        {
            ViewPageModel<DataTable, object, object> model = new ViewPageModel<DataTable, object, object>();

            if (!model.WebSafe.UserIsLogin()) return View("NoPurview");
            string pageIndex = RequestParameter.QueryString("p", "1");
            string pageSize = RequestParameter.QueryString("s", "10");
            // Same paging rules as List, but with no keyword filter.
            DataSet ds = model.FlightBLL.PackageListPage(pageSize, pageIndex);
            model.Data1 = ds.Tables[1];
            string ActionUrl = string.Format("javascript:Flight.List('{0}')", "{0}");
            int recordCount = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            ViewData["showpage"] = WebUI.ShowPage_ReURL(ActionUrl, Convert.ToInt32(pageIndex), Convert.ToInt32(pageSize), recordCount, 5);

            return View(model);
        }


        [CompressFilter]
        [ValidateInput(false)]
        public ActionResult PackageShow()
        {
            ViewPageModel<DataTable, object, object> model = new ViewPageModel<DataTable, object, object>();

            if (!model.WebSafe.UserIsLogin()) return View("NoPurview");

            // Lowercasing lets "Show" or "SAVE" match the cases below.
            var act = RequestParameter.QueryString("a").ToLower();
            var packageID = RequestParameter.QueryStringForm("PackageID");
            // FlightID defaults to "0" when absent; packageflight and packagedelflight use it.
            var flightID = RequestParameter.QueryStringForm("FlightID", "0");

            ViewData["PackageID"] = packageID;

            string TableName = "F_Package";
            string KeyName = "PackageID";
            switch (act)
            {
                case "show":
                    model.Data1 = model.FlightBLL.PackageRead(packageID);
                    return View(model);
                case "save":
                    // As with flights, packageID is passed by ref and the resulting ID is logged
                    // and written back on "True".
                    var results = model.FlightBLL.PackageSave(ref packageID, Request.Form);
                    if ("True" == results)
                    {
                        model.TagBLL.AddUserLog("添加或更新套票信息", TableName, KeyName, packageID, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);
                        Response.Write(packageID);
                    }
                    else Response.Write(results);
                    break;
                case "del":
                    var rvs = model.FlightBLL.PackageDelete(packageID);
                    if ("True" == rvs) model.HotelBLL.AddUserLog("删除航班信息", TableName, KeyName, packageID, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);
                    Response.Write(rvs);
                    break;
                case "packageflight"://套票与航班关系操作
                    model.Data1 = model.FlightBLL.Read(flightID);
                    return View("PackageFlight", model);
                case "savepackageflight":
                    // The whole posted form goes to the service, and its result is written without
                    // a user log entry.
                    var rvsv = model.FlightBLL.SavePackageFlight(Request.Form);
                    Response.Write(rvsv);
                    break;
                case "flightlist":
                    // flightlist reads PackageID from the query string only, not through
                    // QueryStringForm like packageID above.
                    model.Data1 = model.FlightBLL.FlightList(RequestParameter.QueryString("PackageID"));
                    return View("FlightList", model);
                case "packagedelflight":
                    var rvd = model.FlightBLL.PackageDeleteFlight(packageID, flightID);
                    if ("True" == rvd) model.HotelBLL.AddUserLog("删除套票航班信息", TableName, KeyName, packageID, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);
                    Response.Write(rvd);
                    break;
            }
            return null;
        }
    }
}
