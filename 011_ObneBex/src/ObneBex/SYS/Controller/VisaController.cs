/*
 * Admin actions for visa records and visa countries. Every action checks login before it touches
 * data, except that Copy renders its view without a check when a is not "copysave". List and
 * CountryList page through ListPage results, where table 0 holds the total count in row 0, column
 * 1, and table 1 holds the rows. Each builds a javascript: URL template whose "{0}" is left for
 * ShowPage_ReURL to fill with page numbers. Show and CountryShow switch on a: "show" renders a
 * view, while save, delete and order updates write the BLL's result string to the response and
 * return null.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Obrobex.Function;
using Obrobex.DBUtility;
using ObneBex.SYS.ViewModel;

namespace ObneBex.SYS.Controller
{
    public class VisaController : BaseCtl
    {
        [CompressFilter]
        public ActionResult List()
        {
            ViewPageModel<DataTable, object, object> model = new ViewPageModel<DataTable, object, object>();
            if (!model.WebSafe.UserIsLogin()) { return View("NoPurview"); }

            string action = RequestParameter.QueryString("a");
            // Page number and page size default to "1" and "10" and are converted to int for the
            // pager below.
            string p = RequestParameter.QueryString("p", "1");
            string s = RequestParameter.QueryString("s", "10");
            string keyWord = RequestParameter.QueryString("keyWord");
            string CountryID = RequestParameter.QueryString("CountryID");
            ViewData["CountryID"] = CountryID;
            if (!string.IsNullOrWhiteSpace(CountryID))
            {
                ViewData["CountryName"] = model.VisaBLL.Country.GetCountryName(CountryID);
            }
            ViewData["keyWord"] = string.IsNullOrEmpty(keyWord) ? "" : keyWord.Trim();

            DataSet ds = model.VisaBLL.ListPage(s, p, CountryID, "", keyWord, "");
            // Data1 is set only when the second table exists; the count table is read regardless.
            if (ds.Tables.Count >= 2)
            {
                model.Data1 = ds.Tables[1];
            }
            // "{0}" is passed as argument 0 so the placeholder survives formatting: CountryID "12"
            // and an empty keyWord give javascript:Visa.List('{0}','12','').
            string url = string.Format("javascript:Visa.List('{0}','{1}','{2}')", "{0}", WebUI.JsArg(CountryID), WebUI.JsArg(keyWord));

            // Total row count, read from the first table's first row, second column.
            int total = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            ViewData["showpage"] = WebUI.ShowPage_ReURL(url, Convert.ToInt32(p), Convert.ToInt32(s), total, 5);
            return View(model);
        }

        [CompressFilter]
        [ValidateInput(false)]
        public ActionResult Show()
        {
            ViewPageModel<DataTable, object, object> model = new ViewPageModel<DataTable, object, object>();
            if (!model.WebSafe.UserIsLogin()) { return View("NoPurview"); }

            string action = RequestParameter.QueryString("a");
            string SelectID = RequestParameter.QueryStringForm("VisaID");
            ViewData["VisaID"] = SelectID;
            string tableName = "V_Visa";
            string KeyField = "VisaID";
            switch (action)
            {
                case "show":
                    model.Data1 = model.VisaBLL.Read(SelectID);
                    return View(model);
                case "save":
                    // SelectID is passed by ref, so Save can change it.
                    string error = model.VisaBLL.Save(ref SelectID, model.WebSafe.UserLoginCookes.UserName, Request.Form);
                    Response.Write(error);
                    return null;
                case "updateorderid":
                    Response.Write(model.VisaBLL.UpdateOrderID(Request.Form));
                    return null;
                case "del":
                    string delError = model.VisaBLL.Delete(SelectID);
                    // The user log is written only when Delete returns "True"; the result string
                    // is sent back either way.
                    if (delError == "True")
                    {
                        model.ArticleBLL.AddUserLog("删除签证", tableName, KeyField, SelectID, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);
                    }
                    Response.Write(delError);
                    return null;
            }
            // An unrecognised action writes nothing and returns null.
            return null;
        }


        [CompressFilter]
        public ActionResult CountryList()
        {
            ViewPageModel<DataTable, object, object> model = new ViewPageModel<DataTable, object, object>();
            if (!model.WebSafe.UserIsLogin()) { return View("NoPurview"); }

            string p = RequestParameter.QueryString("p", "1");
            string s = RequestParameter.QueryString("s", "10");
            string AreaID = RequestParameter.QueryString("AreaID");
            ViewData["AreaID"] = AreaID;
            string keyWord = RequestParameter.QueryString("keyWord");
            ViewData["keyWord"] = string.IsNullOrEmpty(keyWord) ? "" : keyWord.Trim();

            DataSet ds = model.VisaBLL.Country.ListPage(s, p, AreaID, keyWord);
            if (ds.Tables.Count >= 2)
            {
                model.Data1 = ds.Tables[1];
            }
            // Arguments are placed out of order, so the page placeholder comes last: AreaID "3"
            // and keyWord "abc" give javascript:Visa.CountryList('3','abc','{0}').
            string url = string.Format("javascript:Visa.CountryList('{1}','{2}','{0}')", "{0}", AreaID, keyWord);

            int total = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            ViewData["showpage"] = WebUI.ShowPage_ReURL(url, Convert.ToInt32(p), Convert.ToInt32(s), total, 5);
            return View(model);
        }

        [CompressFilter]
        public ActionResult CountryShow()
        {
            ViewPageModel<DataTable, object, object> model = new ViewPageModel<DataTable, object, object>();
            if (!model.WebSafe.UserIsLogin()) { return View("NoPurview"); }

            string action = RequestParameter.QueryString("a");
            // Defaults to "0" when no CountryID is supplied.
            string SelectID = RequestParameter.QueryStringForm("CountryID", "0");
            ViewData["CountryID"] = SelectID;
            string tableName = "V_Country";
            string KeyField = "CountryID";
            switch (action)
            {
                case "show":
                    model.Data1 = model.VisaBLL.Country.Read(SelectID);
                    return View(model);
                case "save":
                    string error = model.VisaBLL.Country.Save(ref SelectID, Request.Form);
                    // Logs only a successful save, after Save may have set SelectID through ref.
                    if ("True" == error)
                    {
                        model.TagBLL.AddUserLog("添加或更新签证国家", tableName, KeyField, SelectID, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);
                    }
                    Response.Write(error);
                    return null;
                case "updatecountryorderid":
                    Response.Write(model.VisaBLL.Country.UpdateOrderID(Request.Form));
                    return null;
                case "del":
                    string delError = model.VisaBLL.Country.Delete(SelectID);
                    if (delError == "True")
                    {
                        model.ArticleBLL.AddUserLog("删除签证国家", tableName, KeyField, SelectID, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);
                    }
                    Response.Write(delError);
                    return null;
            }
            return null;
        }

        [CompressFilter]
        public ActionResult SelectCountry()
        {
            ViewPageModel<DataTable, object, object> model = new ViewPageModel<DataTable, object, object>();
            if (!model.WebSafe.UserIsLogin()) { return View("NoPurview"); }

            string AreaID = RequestParameter.QueryString("AreaID");
            ViewData["AreaID"] = AreaID;
            string keyWord = RequestParameter.QueryString("keyWord");
            ViewData["keyWord"] = string.IsNullOrEmpty(keyWord) ? "" : keyWord.Trim();
            // Returns the whole filtered list with no paging, for a picker view.
            DataTable dt = model.VisaBLL.Country.List(AreaID, keyWord);
            model.Data1 = dt;

            return View(model);
        }

        [CompressFilter]
        public ActionResult Copy()
        {
            // The login check applies only to the copysave branch.
            ViewOpModel model = new ViewOpModel();
            string action = RequestParameter.QueryString("a");
            if (action == "copysave")
            {
                if (!model.WebSafe.UserIsLogin()) { return View("NoPurview"); }
                string SelectID = RequestParameter.Form("VisaID").Trim();

                NameValueCollection form = new NameValueCollection();

                DataTable dt = model.VisaBLL.Read(SelectID);
                // Copies each column of the source visa's first row into the form under the
                // column's own name.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    form[dt.Columns[i].ColumnName] = ReadTableField.GetStringT1Row(dt, dt.Columns[i].ColumnName);
                }

                DataTable dtIdentity = model.VisaBLL.IdentityList(SelectID);
                // Each identity column becomes one form field with that column's values across all
                // rows joined by commas. Commas inside values are swapped for a full-width comma
                // so the separator stays unambiguous, e.g. rows "A,B" and "C" give "A，B,C".
                for (int i = 0; i < dtIdentity.Columns.Count; i++)
                {
                    string tmp = "";
                    foreach (DataRow dr in dtIdentity.Rows)
                    {
                        tmp += ReadTableField.GetString(dr[dtIdentity.Columns[i].ColumnName]).Replace(",", "，") + ",";
                    }
                    // With no identity rows tmp is "", so there is no trailing comma to remove.
                    if (!string.IsNullOrWhiteSpace(tmp))
                    {
                        tmp = tmp.Remove(tmp.Length - 1);
                    }
                    form[dtIdentity.Columns[i].ColumnName] = tmp;
                }
                // VisaID and OrderID are reset to "0" rather than copied from the source record.
                form["VisaID"] = "0";
                form["OrderID"] = "0";

                // tmpID goes to Save by ref, and the response carries tmpID as Save leaves it, not
                // Save's result string.
                string tmpID = "0";
                model.VisaBLL.Save(ref tmpID, model.WebSafe.UserLoginCookes.UserName, form);
                Response.Write(tmpID);
                return null;
            }
            return View(model);
        }
    }
}
