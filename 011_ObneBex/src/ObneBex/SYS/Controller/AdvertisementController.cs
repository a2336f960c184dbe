/*
 * Admin actions for advertisement groups, places and ads. Each action builds a fresh ViewPageModel
 * and returns the NoPurview view unless the user is logged in. It then reads query string values.
 * Group and Place dispatch on the lowercased "a" parameter. Their list and show cases render a
 * view with the loaded table in Data1. Their save and delete cases write the business layer's
 * string result straight to the response and return null. They add a user log entry through TagBLL
 * only when that result is exactly "True". ListGroup, ListPlace and EditAd fill the model for
 * their default views, while SaveAd and DelAd write results directly.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Web.Mvc;
using Obrobex.DBUtility;
using Obrobex.Function;
using ObneBex.SYS.ViewModel;

namespace ObneBex.SYS.Controller
{
    /// <summary>
    /// 广告管理
    /// </summary>
    public class AdvertisementController : BaseCtl
    {
        /// <summary>
        /// 处理广告组
        /// </summary>
        [CompressFilter]
        public ActionResult Group()
        {
            ViewPageModel<DataTable, object, object> viewModel = new ViewPageModel<DataTable, object, object>();
            // The login check comes before any parameter is read or any data is touched.
            if (!viewModel.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            string action;
            action = RequestParameter.QueryString("a");
            // Lowercasing lets "ListGroup" and "listgroup" reach the same case below.
            action = action.ToLower();
            string viewID = RequestParameter.QueryString("viewID");
            string groupID = RequestParameter.QueryString("GroupID");
            // These values are copied to ViewData so the rendered views can read them back.
            ViewData["action"] = action;
            ViewData["viewID"] = viewID;
            ViewData["GroupID"] = groupID;
            // The table and key field names are stored with each user log entry next to the
            // affected ID.
            string formName = "AD_Group";
            string fieldName = "GroupID";
            string value = action;
            string str;
            string str2;
            if (value != null)
            {
                switch (value)
                {
                    case "listgroup":
                        viewModel.Data1 = viewModel.AdvertisementBLL.ListGroup(viewID);
                        return View("ListAdGroup", viewModel);
                    case "showgroup":
                        viewModel.Data1 = viewModel.AdvertisementBLL.ReadGroup(groupID);
                        // Replaces the query value in ViewData with GetStringT1Row over the loaded
                        // table's GroupID column, which is also given the query value as its extra
                        // argument.
                        ViewData["GroupID"] = ReadTableField.GetStringT1Row((DataTable)viewModel.Data1, "GroupID", groupID);
                        return View("GroupShow", viewModel);
                    case "savegroup":
                        NameValueCollection Form_Arr = base.Request.Form;
                        // groupID is passed by ref, so the ID that SaveGroup leaves in it is the
                        // one written to the log.
                        str = viewModel.AdvertisementBLL.SaveGroup(ref groupID, Form_Arr);
                        // Only the exact string "True" counts as success. Any other result is
                        // still written to the response but is not logged.
                        if ("True" == str)
                        {
                            //addlog
                            viewModel.TagBLL.AddUserLog("添加或更新广告组", formName, fieldName, groupID,
                                viewModel.WebSafe.UserLoginCookes.UserID, viewModel.WebSafe.UserLoginCookes.UserName);
                        }
                        // The response body is the raw result string. Returning null below keeps
                        // MVC from adding a view.
                        base.Response.Write(str);
                        break;
                    case "delgroup":
                        str2 = viewModel.AdvertisementBLL.DelGroup(groupID);
                        if ("True" == str2)
                        {
                            //addlog
                            viewModel.TagBLL.AddUserLog("删除广告组", formName, fieldName, groupID, viewModel.WebSafe.UserLoginCookes.UserID, viewModel.WebSafe.UserLoginCookes.UserName);
                        }
                        base.Response.Write(str2);
                        break;
                }
            }
            // An unrecognised action also ends here, which gives an empty response.
            return null;
        }
        /// <summary>
        /// 处理广告位
        /// </summary>
        [CompressFilter]
        public ActionResult Place()
        {
            ViewPageModel<DataTable, object, object> viewModel = new ViewPageModel<DataTable, object, object>();
            if (!viewModel.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            string action;
            action = RequestParameter.QueryString("a");
            action = action.ToLower();
            string groupID = RequestParameter.QueryString("GroupID");
            string placeID = RequestParameter.QueryString("PlaceID");
            ViewData["action"] = action;
            ViewData["PlaceID"] = placeID;
            ViewData["GroupID"] = groupID;
            string formName = "AD_Place";
            string fieldName = "PlaceID";
            string value = action;
            string str;
            string str2;
            if (value != null)
            {
                switch (value)
                {
                    case "listplace":
                        // Same flow as Group, keyed on PlaceID and logged against the AD_Place
                        // table name.
                        viewModel.Data1 = viewModel.AdvertisementBLL.ListPlace(groupID);
                        return View("ListAdPlace", viewModel);
                    case "showplace":
                        viewModel.Data1 = viewModel.AdvertisementBLL.ReadPlace(placeID);
                        ViewData["PlaceID"] = ReadTableField.GetStringT1Row((DataTable)viewModel.Data1, "PlaceID", placeID);
                        return View("PlaceShow", viewModel);
                    case "saveplace":
                        NameValueCollection Form_Arr = base.Request.Form;
                        str = viewModel.AdvertisementBLL.SavePlace(ref placeID, Form_Arr);
                        if ("True" == str)
                        {
                            //addlog
                            viewModel.TagBLL.AddUserLog("添加或更新广告位", formName, fieldName, placeID, viewModel.WebSafe.UserLoginCookes.UserID, viewModel.WebSafe.UserLoginCookes.UserName);
                        }
                        base.Response.Write(str);
                        break;
                    // Place deletes through the label "delgroup", so clients send a=delgroup to
                    // this action to delete a place.
                    case "delgroup":
                        str2 = viewModel.AdvertisementBLL.DelPlace(placeID);
                        if ("True" == str2)
                        {
                            //addlog
                            viewModel.TagBLL.AddUserLog("删除广告位", formName, fieldName, placeID, viewModel.WebSafe.UserLoginCookes.UserID, viewModel.WebSafe.UserLoginCookes.UserName);
                        }
                        base.Response.Write(str2);
                        break;
                }
            }
            return null;
        }


        /// <summary>
        /// Renders the default ListGroup view with the groups for the viewID in the query string.
        /// </summary>
        [CompressFilter]
        public ActionResult ListGroup()
        {
            ViewPageModel<DataTable, object, object> viewModel = new ViewPageModel<DataTable, object, object>();
            if (!viewModel.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            string viewID = RequestParameter.QueryString("viewID");
            viewModel.Data1 = viewModel.AdvertisementBLL.ListGroup(viewID);
            return View(viewModel);
        }
        [CompressFilter]
        public ActionResult ListPlace()
        {
            ViewPageModel<DataTable, object, object> viewModel = new ViewPageModel<DataTable, object, object>();
            if (!viewModel.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            string groupID = RequestParameter.QueryString("groupID");
            ViewData["groupID"] = groupID;
            // The group is read first so that its ViewID can be passed to ListPlace along with the
            // numeric group ID.
            DataTable myTable = viewModel.AdvertisementBLL.ReadGroup(groupID);
            // int.Parse throws on a missing or non-numeric groupID.
            viewModel.Data1 = viewModel.AdvertisementBLL.ListPlace(int.Parse(groupID), ReadTableField.GetStringT1Row(myTable, "ViewID"));
            // The group name is passed to the view separately from the place list.
            ViewData["groupName"] = ReadTableField.GetStringT1Row(myTable, "groupName");
            return View(viewModel);
        }
        [CompressFilter]
        public ActionResult EditAd()
        {
            ViewPageModel<DataTable, DataTable, object> viewModel = new ViewPageModel<DataTable, DataTable, object>();
            if (!viewModel.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            string placeID = RequestParameter.QueryString("placeID");
            // tagID is read with a second argument of "0". Both tagID and placeID must parse as
            // integers for the reads below.
            string tagID = RequestParameter.QueryString("tagID", "0");
            ViewData["placeID"] = placeID;
            ViewData["tagID"] = tagID;
            ViewData["shopID"] = viewModel.AdvertisementBLL.ShopID;
            viewModel.Data1 = viewModel.AdvertisementBLL.ReadAd(int.Parse(placeID), int.Parse(tagID));
            // Data1 holds the ad for the place and tag, and Data2 holds the place row itself.
            viewModel.Data2 = viewModel.AdvertisementBLL.ReadPlace(int.Parse(placeID));
            return View(viewModel);
        }
        /// <summary>
        /// ValidateInput(false) lets form fields containing markup past ASP.NET request validation.
        /// The logged-in user's name from the login cookie is passed to SaveAd along with the whole
        /// form.
        /// </summary>
        [ValidateInput(false)]
        public ActionResult SaveAd()
        {
            ViewPageModel<DataTable, DataTable, object> viewModel = new ViewPageModel<DataTable, DataTable, object>();
            if (!viewModel.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            base.Response.Write(viewModel.AdvertisementBLL.SaveAd(viewModel.WebSafe.UserLoginCookes.UserName, base.Request.Form));
            return null;
        }

        public ActionResult DelAd()
        {
            ViewPageModel<DataTable, DataTable, object> viewModel = new ViewPageModel<DataTable, DataTable, object>();
            if (!viewModel.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            string placeID = RequestParameter.QueryString("placeID");
            string shopID = RequestParameter.QueryString("shopID");
            string tagID = RequestParameter.QueryString("tagID");
            // All three IDs go through int.Parse, so a missing or non-numeric value throws before
            // DelAd is called.
            base.Response.Write(viewModel.AdvertisementBLL.DelAd(int.Parse(placeID), int.Parse(shopID), int.Parse(tagID)));
            return null;
        }
    }


}
