/*
 * Admin controller for guest book messages. Each action builds a ViewPageModel and returns the
 * NoPurview view when the user is not logged in. List reads paging and filter query parameters,
 * shows the rows from GuestBookBLL.ListPage and builds a pager of javascript links. Show branches
 * on the query parameter a: it shows a message, saves it, deletes it, opens or sends an SMS, or
 * opens the question view. The save, delete and send branches write a raw result to the response
 * for the caller script.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Xml.XPath;
using System.Web.UI;
using System.Data;
using ObneBex.SYS.ViewModel;

namespace ObneBex.SYS.Controller
{
    public class GuestBookController : BaseCtl
    {
        [CompressFilter]
        public ActionResult List()
        {
            ViewPageModel<DataTable, object, object> vm = new ViewPageModel<DataTable, object, object>();
            if (!vm.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            string p = Obrobex.Function.RequestParameter.QueryString("p", "1");
            string s = Obrobex.Function.RequestParameter.QueryString("s", "10");
            string stateID = Obrobex.Function.RequestParameter.QueryString("stateID");
            string keyWord = Obrobex.Function.RequestParameter.QueryString("keyWord");
            string tagID = Obrobex.Function.RequestParameter.QueryString("tagID");
            ViewData["stateID"] = stateID;
            ViewData["keyWord"] = string.IsNullOrEmpty(keyWord) ? "请输入留言ID、姓名、电话、邮箱等" : keyWord.Trim();
            DataSet ds = vm.GuestBookBLL.ListPage(s, p, stateID, keyWord, tagID);
            // The second table holds the rows. If it is missing, Data1 stays unset.
            if (ds.Tables.Count >= 2)
            {
                vm.Data1 = ds.Tables[1];
            }
            // The first format argument is the literal "{0}", so the result still contains a {0}
            // after the format call.
            string reURL = string.Format("javascript:guestbook.List('{0}','{1}','{2}','{3}')", "{0}", Obrobex.Function.WebUI.JsArg(stateID), Obrobex.Function.WebUI.JsArg(keyWord), Obrobex.Function.WebUI.JsArg(tagID));
            // The total record count is read from the first table, first row, second column. This
            // throws if that table has no rows.
            int ResNum = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            ViewData["showpage"] = Obrobex.Function.WebUI.ShowPage_ReURL(reURL, Convert.ToInt32(p), Convert.ToInt32(s), ResNum, 5);
            return View(vm);
        }

        [CompressFilter, ValidateInput(false)]
        public ActionResult Show()
        {
            ViewPageModel<DataTable, object, object> vm = new ViewPageModel<DataTable, object, object>();
            if (!vm.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            string a = Obrobex.Function.RequestParameter.QueryString("a");
            // gbID is read from either the query string or the posted form.
            string GBID = Obrobex.Function.RequestParameter.QueryStringForm("gbID");
            ViewData["gbID"] = GBID;
            string tableName = "G_GuestBook";
            string PKName = "GBID";
            switch (a)
            {
                case "show":
                    vm.Data1 = vm.GuestBookBLL.Read(GBID);
                    return View(vm);
                case "save":
                    string str12 = vm.GuestBookBLL.Save(Request.Form);
                    // The string "True" means success, and only then is a user log entry written.
                    // Either way the string is written out and null is returned, so no view is
                    // rendered.
                    if ("True" == str12)
                    {
                        vm.TagBLL.AddUserLog("更新留言", tableName, PKName, GBID, vm.WebSafe.UserLoginCookes.UserID, vm.WebSafe.UserLoginCookes.UserName);
                    }
                    Response.Write(str12);
                    return null;
                case "del":
                    string str8 = vm.GuestBookBLL.Delete(GBID);
                    if (str8 == "True")
                    {
                        vm.GuestBookBLL.AddUserLog("删除留言", tableName, PKName, GBID, vm.WebSafe.UserLoginCookes.UserID, vm.WebSafe.UserLoginCookes.UserName);
                    }
                    Response.Write(str8);
                    return null;
                case "sms":
                    ViewData["mb"] = Obrobex.Function.RequestParameter.QueryString("mb");
                    return View("sms", vm);
                case "sendsms"://发送短信
                    bool isSend = vm.SmsSender.SendSms(Obrobex.Function.RequestParameter.QueryStringForm("content"), Obrobex.Function.RequestParameter.QueryStringForm("moblie"));
                    // The bool is written as "True" or "False".
                    Response.Write(isSend);
                    return null;
                case "tiwen":
                    return View("GuestBook", vm);
                default:
                    break;
            }
            // A missing or unknown a value gives an empty response.
            return null;
        }
    }
}
