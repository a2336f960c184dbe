/*
 * Serves the admin pages for weather records, and every action first renders NoPurview for users
 * who are not logged in. List pages records through WeatherBLL. Show dispatches on the "a" query
 * value to read, save or delete one record, and logs each successful change with the acting user's
 * ID and name.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using ObneBex.SYS.BLL;
using ObneBex.SYS.ViewModel;
using Obrobex.DBUtility;
using Obrobex.Function;
using System.Data.SqlClient;
using System.Data;
using System.Web.Services;
using System.Net.Json;
using Obrobex;
using System.Web.Routing;
using System.IO.Compression;
namespace ObneBex.SYS.Controller
{
	public class WeatherController : BaseCtl
	{
		[CompressFilter]
		public ActionResult List()
		{
			ViewPageModel<DataTable, object, object> viewPageModel = new ViewPageModel<DataTable, object, object>();
			if (!viewPageModel.WebSafe.UserIsLogin())
			{
			    return base.View("NoPurview");
			}
			// Page number and size default to 1 and 10; both later go through Convert.ToInt32, so
			// a non-numeric value throws.
			string value = RequestParameter.QueryString("p", "1");
			string value2 = RequestParameter.QueryString("s", "10");
			string text = RequestParameter.QueryString("keyWord");
			string id = RequestParameter.QueryString("tagID");
			base.ViewData["keyWord"] = (string.IsNullOrEmpty(text) ? "请输入关键字" : text.Trim());
			// Table 0 holds the total row count in column 1 of its first row, and table 1, when
			// present, holds the page's rows; with only one table, Data1 stays unset.
			DataSet dataSet = viewPageModel.WeatherBLL.List(value2, value, text, id);
			if (dataSet.Tables.Count >= 2)
			{
				viewPageModel.Data1 = dataSet.Tables[1];
			}
			// The literal "{0}" is passed back in so the placeholder survives for the pager to
			// fill with a page number. This gives weather.List('{0}','<escaped keyword>','<escaped
			// tag>').
			string reUrlFormat = string.Format("javascript:weather.List('{0}','{1}','{2}')", "{0}", WebUI.JsArg(text), WebUI.JsArg(id));
			int total = Convert.ToInt32(dataSet.Tables[0].Rows[0][1]);
			base.ViewData["showpage"] = WebUI.ShowPage_ReURL(reUrlFormat, Convert.ToInt32(value), Convert.ToInt32(value2), total, 5);
			return base.View(viewPageModel);
		}

		[ValidateInput(false), CompressFilter]
		public ActionResult Show()
		{
			ViewPageModel<DataTable, object, object> viewPageModel = new ViewPageModel<DataTable, object, object>();
			if (!viewPageModel.WebSafe.UserIsLogin())
			{
			    return base.View("NoPurview");
			}
			string text = RequestParameter.QueryString("a");
			string text2 = RequestParameter.QueryStringForm("weatherID");
			base.ViewData["weatherID"] = text2;
			string text3 = "W_Weather";
			string text4 = "WeatherID";
			string text6;
			string text5;
			// Save and del write the BLL's result text straight to the response and return null
			// instead of a view. Only the exact string "True" triggers the user log. Save passes
			// the ID by ref, so the log records the ID the BLL hands back. A missing or unknown
			// action yields an empty result.
			if (text != null)
			{
				if (!(text == "show"))
				{
					if (text == "save")
					{
						text6 = viewPageModel.WeatherBLL.Save(ref text2, base.Request.Form);
						if ("True" == text6)
						{
							viewPageModel.TagBLL.AddUserLog("更新天气预报", text3, text4, text2, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
						}
						base.Response.Write(text6);
						return null;
					}
					else if (text == "del")
					{
						text5 = viewPageModel.WeatherBLL.Del(text2);
						if (text5 == "True")
						{
							viewPageModel.WeatherBLL.AddUserLog("删除天气预报", text3, text4, text2, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
						}
						base.Response.Write(text5);
						return null;
					}
				}
				else
				{
					viewPageModel.Data1 = viewPageModel.WeatherBLL.Read(text2);
					return base.View(viewPageModel);
				}
			}
			return null;
		}
	}
}
