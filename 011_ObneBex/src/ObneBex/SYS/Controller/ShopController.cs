/*
 * Serves the shop administration pages of an ASP.NET MVC site. Every action builds a
 * ViewPageModel, checks login through its WebSafe member, and returns the NoPurview view when no
 * user is logged in. The query parameter "a" picks a sub-action: "show" renders a record, while
 * "save" or "del" write the business layer's result text straight into the response and return
 * null. Data access goes through the BLL objects held by the model. Successful template and
 * contact saves or deletes are recorded with AddUserLog, using the logged-in user's ID and name.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Text;
using System.Data;
using Obrobex.DBUtility;
using Obrobex.Function;
using ObneBex.SYS.ViewModel;
using ObneBex.SYS.BLL;
using System.Data.SqlClient;
using ObneBex.Front.COM;
using System.IO;
using System.IO.Compression;
namespace ObneBex.SYS.Controller
{
	public class ShopController : BaseCtl
	{
		[ValidateInput(false), CompressFilter]
		public ActionResult Index()
		{
			ViewPageModel<DataTable, DataTable, object> viewPageModel = new ViewPageModel<DataTable, DataTable, object>();
			if (!viewPageModel.WebSafe.UserIsLogin())
			{
			    return base.View("NoPurview");
			}
			
			// "a" is trimmed and lowercased, so values like " Save " still match. Any other value,
			// including an empty one, falls through to the paged list.
			string text = RequestParameter.QueryString("a", "").Trim().ToLower();
			string text2 = RequestParameter.QueryString("p", "1");
			string value = RequestParameter.QueryString("s", "20");
			string shopID = RequestParameter.QueryString("shopID", "");
			string text3;
			if ((text3 = text) != null)
			{
				if (!(text3 == "show"))
				{
					if (text3 == "save")
					{
						// The text Save returns becomes the whole response body, because the
						// action then returns null. ClearCache runs only after the save has
						// completed.
						base.Response.Write(viewPageModel.ShopBLL.Save(base.Request.Form));
						this.ClearCache();
						return null;
					}
				}
				else
				{
					viewPageModel.Data1 = viewPageModel.ShopBLL.ReadShop(shopID);
					return base.View("Show", viewPageModel);
				}
			}
			// Page size and page number go in as strings. The second table holds the rows of the
			// requested page, and the first table's row 0, column 1 holds the total count.
			DataSet dataSet = viewPageModel.ShopBLL.ListPage(value, text2);
			if (dataSet.Tables.Count >= 2)
			{
				viewPageModel.Data1 = dataSet.Tables[1];
			}
			// The format call swaps {0} for the literal text "{0}", giving
			// "javascript:shop.List('{0}')". That placeholder is still present when ShowPage_ReURL
			// receives the string.
			string reUrlFormat = string.Format("javascript:shop.List('{0}')", "{0}");
			int total = Convert.ToInt32(dataSet.Tables[0].Rows[0][1]);
			// Both p and s must be numeric strings, because each goes through Convert.ToInt32
			// here.
			base.ViewData["showpage"] = WebUI.ShowPage_ReURL(reUrlFormat, Convert.ToInt32(text2), Convert.ToInt32(value), total, 5);
			return base.View("List", viewPageModel);
		}

		[CompressFilter]
		public ActionResult ViewList()
		{
			ViewPageModel<DataTable, object, object> viewPageModel = new ViewPageModel<DataTable, object, object>();
			if (!viewPageModel.WebSafe.UserIsLogin())
			{
			    return base.View("NoPurview");
			}
		
			// Every row returned by the template list is placed in Data1 for the default view.
			DataTable dataTable = viewPageModel.ViewBLL.List();
			viewPageModel.Data1 = dataTable;
			return base.View(viewPageModel);
		}

		[CompressFilter]
		public ActionResult ContactList()
		{
			ViewPageModel<DataTable, object, object> viewPageModel = new ViewPageModel<DataTable, object, object>();
			if (!viewPageModel.WebSafe.UserIsLogin())
			{
			    return base.View("NoPurview");
			}
			
			DataTable dataTable = viewPageModel.ContactBLL.List();
			viewPageModel.Data1 = dataTable;
			return base.View(viewPageModel);
		}

		[CompressFilter]
		public ActionResult FileList()
		{
			ViewPageModel<DataTable, object, object> viewPageModel = new ViewPageModel<DataTable, object, object>();
			if (!viewPageModel.WebSafe.UserIsLogin())
			{
			    return base.View("NoPurview");
			}
			// No data is loaded here; the view receives an empty model.
			return base.View(viewPageModel);
		}

		[ValidateInput(false), CompressFilter]
		public ActionResult FileShow()
		{
			ViewPageModel<DataTable, object, object> viewPageModel = new ViewPageModel<DataTable, object, object>();
			if (!viewPageModel.WebSafe.UserIsLogin())
			{
			    return base.View("NoPurview");
			}
			string text = RequestParameter.QueryString("a", "").Trim().ToLower();
			// filePath may come from either the query string or the form.
			string filePath = RequestParameter.QueryStringForm("filePath");
			//只能查看、修改模板目录内的文件
			if (filePath != "" && !Path.GetFullPath(filePath).StartsWith(base.Server.MapPath("~/Views/Front/")))
			{
				base.Response.Write("False");
				return null;
			}
			if (text == "save")
			{
				string contents = RequestParameter.Form("Content");
				// This replaces the whole file content with the posted Content, encoded as UTF-8,
				// and then answers "True".
				System.IO.File.WriteAllText(filePath, contents, Encoding.UTF8);
				base.Response.Write("True");
				return null;
			}
			return base.View(viewPageModel);
		}

		[CompressFilter]
		public ActionResult ViewShow()
		{
			ViewPageModel<DataTable, object, object> viewPageModel = new ViewPageModel<DataTable, object, object>();
			if (!viewPageModel.WebSafe.UserIsLogin())
			{
			    return base.View("NoPurview");
			}
			string text = RequestParameter.QueryString("a");
			// ViewID defaults to "0" and is copied into ViewData, so the view can read it.
			string text2 = RequestParameter.QueryStringForm("ViewID", "0");
			base.ViewData["ViewID"] = text2;
			// The table name and key column name are only passed to AddUserLog, together with the
			// record ID.
			string text3 = "S_View";
			string text4 = "ViewID";
			string text6;
			string text5;
			if (text != null)
			{
				if (!(text == "show"))
				{
					if (text == "save")
					{
						// On save, ViewID is read again, from the form only. Because it is passed
						// by ref, the value Save leaves in it is the ID that gets logged.
						text2 = RequestParameter.Form("ViewID", "0");
						text6 = viewPageModel.ViewBLL.Save(ref text2, base.Request.Form);
						if ("True" == text6)
						{
							viewPageModel.TagBLL.AddUserLog("添加或更新网店模板", text3, text4, text2, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
						}
						base.Response.Write(text6);
						return null;
					}
					else if (text == "del")
					{
						text5 = viewPageModel.ViewBLL.Delete(text2);
						if (text5 == "True")
						{
							viewPageModel.ArticleBLL.AddUserLog("删除网店模板", text3, text4, text2, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
						}
						base.Response.Write(text5);
						return null;
					}
				}
				else
				{
					viewPageModel.Data1 = viewPageModel.ViewBLL.Read(text2);
					return base.View(viewPageModel);
				}
			}
			// A missing "a", or any value other than show, save or del, ends with an empty
			// response.
			return null;
		}

		[CompressFilter]
		public ActionResult ContactShow()
		{
			ViewPageModel<DataTable, object, object> viewPageModel = new ViewPageModel<DataTable, object, object>();
			if (!viewPageModel.WebSafe.UserIsLogin())
			{
			    return base.View("NoPurview");
			}
			string text = RequestParameter.QueryString("a");
			// This works the same way as ViewShow, but for contact records keyed by ContactID.
			string text2 = RequestParameter.QueryStringForm("ContactID", "0");
			base.ViewData["ContactID"] = text2;
			string text3 = "S_Contact";
			string text4 = "ContactID";
			string text6;
			string text5;
			if (text != null)
			{
				if (!(text == "show"))
				{
					if (text == "save")
					{
						text2 = RequestParameter.Form("ContactID", "0");
						// As in ViewShow, whatever ID Save leaves in text2 is what AddUserLog
						// records.
						text6 = viewPageModel.ContactBLL.Save(ref text2, base.Request.Form);
						if ("True" == text6)
						{
							viewPageModel.TagBLL.AddUserLog("添加或更新网店联系方式", text3, text4, text2, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
						}
						base.Response.Write(text6);
						return null;
					}
					else if (text == "del")
					{
						text5 = viewPageModel.ContactBLL.Delete(text2);
						if (text5 == "True")
						{
							viewPageModel.ArticleBLL.AddUserLog("删除网店联系方式", text3, text4, text2, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
						}
						base.Response.Write(text5);
						return null;
					}
				}
				else
				{
					viewPageModel.Data1 = viewPageModel.ContactBLL.Read(text2);
					return base.View(viewPageModel);
				}
			}
			return null;
		}

		[CompressFilter]
		public ActionResult Backup()
		{
			ViewPageModel<DataTable, object, object> viewPageModel = new ViewPageModel<DataTable, object, object>();
			if (!viewPageModel.WebSafe.UserIsLogin())
			{
			    return base.View("NoPurview");
			}
			string text = RequestParameter.QueryString("a");
			string text2 = RequestParameter.QueryString("page", "1");
			string value = RequestParameter.QueryString("s", "20");
			string a;
			if ((a = text) != null)
			{
				// For "del" the action returns an empty response. Every other value renders the
				// Backup view with an empty model.
				if (a == "del")
				{
				    return null;
				}
			}
			return base.View("Backup", viewPageModel);
		}
	}
}
