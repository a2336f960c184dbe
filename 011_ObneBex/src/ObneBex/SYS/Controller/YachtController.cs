/*
 * Serves the admin pages for yachts and their series, rooms, nationalities and pictures, plus
 * yacht facilities, ports, travel entries and prices. Each action first renders NoPurview for
 * users who are not logged in, then reads the "a" query value to choose a sub-operation on
 * YachtBLL. Reads render a named view with the DataTable in Data1. Writes return the BLL's result
 * text as the raw response, and only an exact "True" adds a user-log entry. That entry carries a
 * table name, a key column name, the affected ID and the logged-in user's ID and name.
 */
using System.Data;
using Obrobex.DBUtility;
using Obrobex.Function;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.Mvc;
using ObneBex.SYS.BLL;
using ObneBex.SYS.ViewModel;
using ObneBex.Front.COM;
using System.IO.Compression;
namespace ObneBex.SYS.Controller
{
	public class YachtController : BaseCtl
	{
		/// <summary>
		/// The catena ID may come from query or form. Save passes it by ref, so after inserting a
		/// record the log records the ID returned by SaveCatena.
		/// </summary>
		[ValidateInput(false), CompressFilter]
		public ActionResult Catena()
		{
			ViewPageModel<DataTable, object, object> viewPageModel = new ViewPageModel<DataTable, object, object>();
			if (!viewPageModel.WebSafe.UserIsLogin())
			{
				return base.View("NoPurview");
			}
			// These table and key-column names only label the user-log entries.
			const string text = "Y_Catena";
			const string text2 = "CatenaID";
			string text3 = RequestParameter.QueryString("a");
			string text4 = RequestParameter.QueryStringForm("catenaID");
			base.ViewData["catenaID"] = text4;
			string text5;
			string yUid;
			string text6;
			// Unlike Room, Nationality and Pic, a missing, "list" or unrecognised action here
			// falls through to the full series list at the end.
			if ((text5 = text3) != null)
			{
				if (!(text5 == "list"))
				{
					if (!(text5 == "show"))
					{
						if (!(text5 == "save"))
						{
							if (text5 == "del")
							{
								yUid = viewPageModel.YachtBLL.DeleteCatena(text4);
								if (yUid == "True")
								{
									viewPageModel.YachtBLL.AddUserLog("删除系列", text, text2, text4, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
								}
								base.Response.Write(yUid);
								return null;
							}
						}
						else
						{
							text6 = viewPageModel.YachtBLL.SaveCatena(ref text4, base.Request.Form);
							if ("True" == text6)
							{
								viewPageModel.TagBLL.AddUserLog("更新系列", text, text2, text4, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
								// This clear happens only after a save that returned "True".
								viewPageModel.ItemBLL.ClearStaticTable("y_catena");
							}
							base.Response.Write(text6);
							return null;
						}
					}
					else
					{
						viewPageModel.Data1 = viewPageModel.YachtBLL.ReadCatena(text4);
						return base.View("ShowCatena", viewPageModel);
					}
				}
			}
			viewPageModel.Data1 = viewPageModel.YachtBLL.ListCatena();
			return base.View("ListCatena", viewPageModel);
		}

		[CompressFilter]
		public ActionResult List()
		{
			ViewPageModel<DataTable, object, object> viewPageModel = new ViewPageModel<DataTable, object, object>();
			if (!viewPageModel.WebSafe.UserIsLogin())
			{
				return base.View("NoPurview");
			}
			// Page number and size default to 1 and 10 and go through Convert.ToInt32, so
			// non-numeric input throws.
			string value = RequestParameter.QueryString("p", "1");
			string value2 = RequestParameter.QueryString("s", "10");
			string text = RequestParameter.QueryString("catenaID");
			base.ViewData["catenaID"] = text;
			// Table 0 supplies the total count in column 1 of its first row, and table 1, when
			// present, supplies the page's rows.
			DataSet dataSet = viewPageModel.YachtBLL.ListPage(value2, value, text);
			if (dataSet.Tables.Count >= 2)
			{
				viewPageModel.Data1 = dataSet.Tables[1];
			}
			// "{0}" is kept as a placeholder for the pager's page number, followed by the escaped
			// catena ID, so paging keeps the series filter.
			string reUrlFormat = string.Format("javascript:yacht.List('{0}','{1}')", "{0}", WebUI.JsArg(text));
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
			string text2 = RequestParameter.QueryStringForm("yachtID");
			// The month defaults to the current month in "yyyy-M" form, with no leading zero on
			// the month, and only listdateprice uses it.
			string value = RequestParameter.QueryString("month", DateTime.Now.ToString("yyyy-M"));
			base.ViewData["yachtID"] = text2;
			base.ViewData["month"] = value;
			const string text3 = "Y_Yacht";
			const string text4 = "yachtID";
			string text6;
			string text7;
			string text8;
			switch (text)
			{
			case "show":
				viewPageModel.Data1 = viewPageModel.YachtBLL.Read(text2);
				// The supplier table is renamed and passed through ViewData under that same key,
				// separate from the yacht row in Data1.
				DataTable dataTable = viewPageModel.YachtBLL.ListSuppliers(text2);
				dataTable.TableName = "D_Suppliers";
				base.ViewData["D_Suppliers"] = dataTable;
				return base.View(viewPageModel);
			case "save":
				text6 = viewPageModel.YachtBLL.Save(ref text2, base.Request.Form);
				if ("True" == text6)
				{
					viewPageModel.TagBLL.AddUserLog("更新游船", text3, text4, text2, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
				}
				base.Response.Write(text6);
				return null;
			case "del":
				text6 = viewPageModel.YachtBLL.Delete(text2);
				if (text6 == "True")
				{
					viewPageModel.YachtBLL.AddUserLog("删除游船", text3, text4, text2, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
				}
				base.Response.Write(text6);
				return null;
			case "listfacility":
				// An ID of "0" marks a yacht that is not yet saved, so this and the port and
				// travel sub-lists answer with a plain-text prompt instead of querying.
				if ("0" == text2)
				{
					base.Response.Write("请先保存游船");
					return null;
				}
				viewPageModel.Data1 = viewPageModel.YachtBLL.ListFacility(text2);
				return base.View("ListFacility", viewPageModel);
			case "savefacility":
				// The facility, port, travel and price writes take only the posted form. The
				// yachtID read from the request serves just as the logged ID.
				text6 = viewPageModel.YachtBLL.SaveFacility(base.Request.Form);
				if ("True" == text6)
				{
					viewPageModel.TagBLL.AddUserLog("修改公共设施", text3, text4, text2, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
				}
				base.Response.Write(text6);
				return null;
			case "listport":
				if ("0" == text2)
				{
					base.Response.Write("请先保存游船");
					return null;
				}
				// isDown goes to both the view and the BLL query, so the rendered list and its
				// filter stay in step.
				text7 = RequestParameter.QueryString("isDown");
				base.ViewData["isDown"] = text7;
				viewPageModel.Data1 = viewPageModel.YachtBLL.ListPort(text2, text7);
				return base.View("ListPort", viewPageModel);
			case "saveport":
				text6 = viewPageModel.YachtBLL.SavePort(base.Request.Form);
				if ("True" == text6)
				{
					viewPageModel.TagBLL.AddUserLog("修改港口", text3, text4, text2, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
				}
				base.Response.Write(text6);
				return null;
			case "listtravel":
				if ("0" == text2)
				{
					base.Response.Write("请先保存游船");
					return null;
				}
				text7 = RequestParameter.QueryString("isDown");
				base.ViewData["isDown"] = text7;
				viewPageModel.Data1 = viewPageModel.YachtBLL.ListTravel(text2, text7);
				return base.View("ListTravel", viewPageModel);
			case "savetravel":
				text6 = viewPageModel.YachtBLL.SaveTravel(base.Request.Form);
				if ("True" == text6)
				{
					viewPageModel.TagBLL.AddUserLog("修改行程", text3, text4, text2, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
				}
				base.Response.Write(text6);
				return null;
			case "listprice":
				// The price view is rendered with no data loaded; its contents come from separate
				// listdateprice requests.
				return base.View("ListPrice", viewPageModel);
			case "listdateprice":
				// Writes GetPriceMonth's string for this yacht and month directly to the response.
				text8 = viewPageModel.YachtBLL.GetPriceMonth(text2, value);
				base.Response.Write(text8);
				return null;
			case "saveprice":
				string value2 = viewPageModel.YachtBLL.SavePrice(base.Request.Form);
				if ("True" == value2)
				{
					viewPageModel.TagBLL.AddUserLog("更新游船价格", text3, text4, text2, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
				}
				base.Response.Write(value2);
				return null;
			case "delprice":
				string value3 = viewPageModel.YachtBLL.DeletePrice(base.Request.Form);
				if ("True" == value3)
				{
					viewPageModel.TagBLL.AddUserLog("删除游船价格", text3, text4, text2, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
				}
				base.Response.Write(value3);
				return null;
			// Unknown or missing actions, including a null "a", return an empty result.
			default:
				return null;
			}
		}

		/// <summary>
		/// Room, Nationality and Pic share one shape: "list" works from yachtID, while "show",
		/// "save" and "del" work from the child's own ID. A missing or unknown action returns an
		/// empty result.
		/// </summary>
		[CompressFilter]
		public ActionResult Room()
		{
			ViewPageModel<DataTable, object, object> viewPageModel = new ViewPageModel<DataTable, object, object>();
			if (!viewPageModel.WebSafe.UserIsLogin())
			{
				return base.View("NoPurview");
			}
			string text = RequestParameter.QueryString("a");
			string text2 = RequestParameter.QueryStringForm("yachtID");
			string text3 = RequestParameter.QueryString("yRID");
			base.ViewData["yachtID"] = text2;
			base.ViewData["yRID"] = text3;
			const string text4 = "Y_Room";
			const string text5 = "YRID";
			string text6;
			string text7;
			string text8;
			if ((text7 = text) != null)
			{
				if (!(text7 == "list"))
				{
					if (!(text7 == "show"))
					{
						if (!(text7 == "save"))
						{
							if (text7 == "del")
							{
								text8 = viewPageModel.YachtBLL.DeleteRoom(text3);
								if (text8 == "True")
								{
									viewPageModel.YachtBLL.AddUserLog("删除游船房型", text4, text5, text3, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
								}
								base.Response.Write(text8);
								return null;
							}
						}
						else
						{
							// The room ID is passed by ref, so a newly inserted room's ID reaches
							// the log.
							text6 = viewPageModel.YachtBLL.SaveRoom(ref text3, base.Request.Form);
							if ("True" == text6)
							{
								viewPageModel.TagBLL.AddUserLog("更新游船房型", text4, text5, text3, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
							}
							base.Response.Write(text6);
							return null;
						}
					}
					else
					{
						viewPageModel.Data1 = viewPageModel.YachtBLL.ReadRoom(text3);
						// yachtID is replaced with GetStringT1Row's result for the read row's
						// yachtID column, with the request value as its third argument. It is
						// stored again in ViewData so the view gets the value tied to the room.
						text2 = ReadTableField.GetStringT1Row((DataTable)viewPageModel.Data1, "yachtID", text2);
						base.ViewData["yachtID"] = text2;
						return base.View("ShowRoom", viewPageModel);
					}
				}
				else
				{
					viewPageModel.Data1 = viewPageModel.YachtBLL.ListRoom(text2);
					return base.View("ListRoom", viewPageModel);
				}
			}
			return null;
		}

		[CompressFilter]
		public ActionResult Nationality()
		{
			ViewPageModel<DataTable, object, object> viewPageModel = new ViewPageModel<DataTable, object, object>();
			if (!viewPageModel.WebSafe.UserIsLogin())
			{
				return base.View("NoPurview");
			}
			string text = RequestParameter.QueryString("a");
			string text2 = RequestParameter.QueryStringForm("yachtID");
			// Child operations here are keyed by yNID.
			string text3 = RequestParameter.QueryString("yNID");
			base.ViewData["yachtID"] = text2;
			base.ViewData["yRID"] = text3;
			const string text4 = "Y_Nationality";
			const string text5 = "YNID";
			string text6;
			string text7;
			string text8;
			if ((text7 = text) != null)
			{
				if (!(text7 == "list"))
				{
					if (!(text7 == "show"))
					{
						if (!(text7 == "save"))
						{
							if (text7 == "del")
							{
								text8 = viewPageModel.YachtBLL.DeleteNationality(text3);
								if (text8 == "True")
								{
									viewPageModel.YachtBLL.AddUserLog("删除游船国籍", text4, text5, text3, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
								}
								base.Response.Write(text8);
								return null;
							}
						}
						else
						{
							// The nationality ID is passed by ref so the log records the ID
							// SaveNationality returns.
							text6 = viewPageModel.YachtBLL.SaveNationality(ref text3, base.Request.Form);
							if ("True" == text6)
							{
								viewPageModel.TagBLL.AddUserLog("更新游船国籍", text4, text5, text3, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
							}
							base.Response.Write(text6);
							return null;
						}
					}
					else
					{
						viewPageModel.Data1 = viewPageModel.YachtBLL.ReadNationality(text3);
						// Same re-derivation of yachtID from the read nationality row as in Room.
						text2 = ReadTableField.GetStringT1Row((DataTable)viewPageModel.Data1, "yachtID", text2);
						base.ViewData["yachtID"] = text2;
						return base.View("ShowNationality", viewPageModel);
					}
				}
				else
				{
					viewPageModel.Data1 = viewPageModel.YachtBLL.ListNationality(text2);
					return base.View("ListNationality", viewPageModel);
				}
			}
			return null;
		}

		[CompressFilter]
		public ActionResult Pic()
		{
			ViewPageModel<DataTable, object, object> viewPageModel = new ViewPageModel<DataTable, object, object>();
			if (!viewPageModel.WebSafe.UserIsLogin())
			{
				return base.View("NoPurview");
			}
			string text = RequestParameter.QueryString("a");
			string text2 = RequestParameter.QueryStringForm("yachtID");
			// Child operations here are keyed by picID.
			string text3 = RequestParameter.QueryString("picID");
			base.ViewData["yachtID"] = text2;
			base.ViewData["picID"] = text3;
			const string text4 = "Y_Pic";
			const string text5 = "picID";
			string text6;
			string text7;
			string text8;
			if ((text7 = text) != null)
			{
				if (!(text7 == "list"))
				{
					if (!(text7 == "show"))
					{
						if (!(text7 == "save"))
						{
							if (text7 == "del")
							{
								text8 = viewPageModel.YachtBLL.DelPic(text3);
								if (text8 == "True")
								{
									viewPageModel.YachtBLL.AddUserLog("删除游船图片", text4, text5, text3, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
								}
								base.Response.Write(text8);
								return null;
							}
						}
						else
						{
							// The picture ID is passed by ref so the log records the ID SavePic
							// returns.
							text6 = viewPageModel.YachtBLL.SavePic(ref text3, base.Request.Form);
							if ("True" == text6)
							{
								viewPageModel.TagBLL.AddUserLog("更新游船图片", text4, text5, text3, viewPageModel.WebSafe.UserLoginCookes.UserID, viewPageModel.WebSafe.UserLoginCookes.UserName);
							}
							base.Response.Write(text6);
							return null;
						}
					}
					else
					{
						viewPageModel.Data1 = viewPageModel.YachtBLL.ReadPic(text3);
						// Same re-derivation of yachtID from the read picture row as in Room.
						text2 = ReadTableField.GetStringT1Row((DataTable)viewPageModel.Data1, "yachtID", text2);
						base.ViewData["yachtID"] = text2;
						return base.View("ShowPic", viewPageModel);
					}
				}
				else
				{
					// Lists the pictures belonging to the yacht given in the request.
					viewPageModel.Data1 = viewPageModel.YachtBLL.ListPic(text2);
					return base.View("ListPic", viewPageModel);
				}
			}
			return null;
		}
	}
}
