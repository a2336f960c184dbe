/*
 * Admin user pages that require a logged-in user. List filters the user table by lock state, and
 * Show either renders one user or writes the result of a save or delete straight to the response.
 */
using System.Collections.Specialized;
using System.Data;
using System.Web.Mvc;
using Obrobex.Function;
using ObneBex.SYS.ViewModel;

namespace ObneBex.SYS.Controller
{
    /// <summary>
    /// 用户管理
    /// </summary>
    public class UserController : BaseCtl
    {
        [CompressFilter]
        [ValidateInput(false)]
        public ActionResult List()
        {
            var model = new ViewPageModel<DataRow[], object, object>();
            if (!model.WebSafe.UserIsLogin())
                return View("NoPurview");

            string isLockStr = RequestParameter.QueryString("IsLock", "0");
            int isLock;
            // A non-numeric value leaves isLock at 0, and using the int keeps the Select filter a
            // plain number.
            int.TryParse(isLockStr, out isLock);
            DataTable dt = model.WebSafe.UserList();
            model.Data1 = dt.Select("IsLock=" + isLock);
            return View("List", model);
        }

        [CompressFilter]
        public ActionResult Show()
        {
            var model = new ViewPageModel<DataRow[], object, object>();
            if (!model.WebSafe.UserIsLogin())
                return View("NoPurview");

            string action = RequestParameter.QueryString("a");
            string userID = RequestParameter.QueryStringForm("UserID", "0");
            ViewData["UserID"] = userID;
            string result;
            switch (action)
            {
                case "show":
                    int userIDValue;
                    // An unparsable ID becomes 0, so the Select returns only a user whose ID is 0.
                    int.TryParse(userID, out userIDValue);
                    model.Data1 = model.WebSafe.UserList().Select("UserID=" + userIDValue);
                    return View(model);
                case "save":
                    result = model.WebSafe.UserUpdateLocal((NameValueCollection)Request.Form);
                    Response.Write(result);
                    return null;
                case "del":
                    // Delete reads userID straight from the query string, not the UserID value
                    // read above.
                    result = model.WebSafe.UserDeleteLocal(Request.QueryString["userID"]);
                    Response.Write(result);
                    return null;
            }
            // A missing or unknown action returns no view.
            return null;
        }
    }
}
