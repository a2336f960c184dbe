/*
 * MVC controller for the yacht pages. It serves a category list whose filters are parsed from one
 * dash-separated route parameter, and a monthly timetable built as HTML list items. It also serves
 * a detail page whose "action" query value switches to lightweight branches that write JSON, HTML
 * or a mail result straight to the response. The remaining actions are a print page and a paged
 * list fragment. Every action first obtains a view model from GetModel and returns null when its
 * ShopEntity is null. Timetable and its "readtimetable" branch share GetTimetable, and Show and
 * Print build the same port route labels.
 */
using System;
using System.Data;
using System.Web.Mvc;
using System.Data.SqlClient;
using System.Web.Caching;
using System.Text.RegularExpressions;
using Obrobex;
using Obrobex.Function;
using Obrobex.DBUtility;
using ObneBex.Front.Web.Controllers.Help;

namespace ObneBex.Front.Web.Controllers
{
    /// <summary>
    /// 游船控制器
    /// </summary>
    public class YachtController : BaseCtl
    {
        #region 游船分类列表
        /// <summary>
        /// 游船分类列表
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult List(string parameter, int page)
        {
            // A null ShopEntity ends the request with a null result before any parameter is read.
            ViewModel<DataTable> model = GetModel<DataTable>();
            if (model.ShopEntity == null)
                return null;

            ViewData["page"] = page;
            ViewData["parameter"] = parameter;

            int catenaID, day, price,goGoOffDate,toGoOffDate;
            int[] arryParameter = null;
            // AnalyzeParameter throws on a malformed category segment (for example when the
            // category lookup result is not an integer), so any exception here becomes the 404
            // view.
            try
            {
                arryParameter= AnalyzeParameter(parameter, model);
                
            }
            catch (Exception)
            {
                return View404("");
            }
            // Slots that no segment filled keep -1. For example "all-d3" yields catena 0, day 3,
            // and -1 for price and both dates.
            catenaID = arryParameter[0];
            day = arryParameter[1];
            price = arryParameter[2];
            goGoOffDate = arryParameter[3];
            toGoOffDate = arryParameter[4];

            // A missing day or price (-1) is accepted, but an explicit d0 or p0 gives 0 and is
            // rejected, as is a negative category.
            if (catenaID < 0 || day == 0 || price == 0)
            {
                return View404("");
            }
            // Both dates must be present. They are parsed as yyyyMMdd and swapped if given in
            // reverse, so the view always gets start ≤ end.
            if (goGoOffDate > 0 && toGoOffDate > 0)
            {
                string sdtFormatString = "yyyyMMdd";
                System.IFormatProvider sdtFormatProvider = new System.Globalization.CultureInfo("zh-CN");
                DateTime sdt = DateTime.ParseExact(goGoOffDate.ToString(), sdtFormatString, sdtFormatProvider);
                DateTime edt = DateTime.ParseExact(toGoOffDate.ToString(), sdtFormatString, sdtFormatProvider);
                if (sdt > edt) { var temDt = sdt; sdt = edt; edt = temDt; }


                ViewData["goGoOffDate"] = sdt.ToString("yyyy-MM-dd");
                ViewData["toGoOffDate"] = edt.ToString("yyyy-MM-dd");
                // Rebuilds the compact yyyyMMdd_yyyyMMdd form from the ordered dates so links
                // reuse a normalised range.
                ViewData["GoOffDate"] = sdt.ToString("yyyy-MM-dd").Replace("-", "") + "_" + edt.ToString("yyyy-MM-dd").Replace("-", "");
            }
            else
            {
                // Without a complete date range, the three date entries are set to empty strings
                // rather than left unset.
                ViewData["goGoOffDate"] ="";
                ViewData["toGoOffDate"] = "";
                ViewData["GoOffDate"] = "";
            }
                ViewData["catenaID"] = catenaID;
            ViewData["day"] = day;
            ViewData["price"] = price;
            
            return View(model);
        }

        /// <summary>
        /// Each filter pattern accepts a letter followed by exactly one digit, so day and price
        /// filters range from 0 to 9. The date pattern needs two eight-digit groups joined by an
        /// underscore.
        /// </summary>
        static Regex dayRegex = new Regex("^d\\d$", RegexOptions.Compiled);
        static Regex priceRegex = new Regex("^p\\d$", RegexOptions.Compiled);
        static Regex dateRegex = new Regex("^\\d{8}_\\d{8}$", RegexOptions.Compiled);
        /// <summary>
        /// 解析游船分类列表
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        int[] AnalyzeParameter(string parameter, ViewModel model)
        {
            // Five slots: category, day, price, start date, end date. All start at -1, meaning
            // "not given".
            int[] allParams = new int[5] { -1, -1, -1,-1,-1 };

            string p = parameter;
            var arrayP = p.Split('-');
            // The first segment is always the category: "all" in any case maps to 0, and anything
            // else is looked up through YachtBLL.GetCatenaID and parsed as an int.
            if (arrayP[0].ToLower() == "all")
            {
                ViewData["catenaPinYin"] = "all";
                allParams[0] = 0;
            }
            else
            {
                ViewData["catenaPinYin"] = arrayP[0];
                allParams[0] = int.Parse(model.serviceBLL.YachtBLL.GetCatenaID(arrayP[0]));
            }
            // k is a cursor over the remaining segments, and each optional filter is tried only at
            // the current position. Filters must therefore come in the order day, price, date.
            // With "all-p2-d3", "p2" fails the day test but matches price, and then "d3" is tested
            // only as a date, so the day stays -1.
            int k = 1;
            if (arrayP.Length > k)
            {
                var s =arrayP[k];
                if (dayRegex.IsMatch(s))
                {
                    allParams[1] = int.Parse(s.TrimStart('d'));
                    k++;
                }
            }
            if (arrayP.Length > k)
            {
                var s = arrayP[k];
                if (priceRegex.IsMatch(s))
                {
                    allParams[2] = int.Parse(s.TrimStart('p'));
                    k++;
                }
            }
            if (arrayP.Length > k)
            {
                var s = arrayP[k];
                if (dateRegex.IsMatch(s))
                {
                    var arrayDate = s.Split('_');
                    allParams[3] = Convert.ToInt32(arrayDate[0]);
                    allParams[4] = Convert.ToInt32(arrayDate[1]);
                    k++;
                }
            }
            return allParams;
        }
        #endregion
        #region 代码逻辑
        static Regex monthRegex = new Regex("^\\d{4}-\\d{1,2}$", RegexOptions.Compiled);
        static Regex intRegex = new Regex("^\\d+$", RegexOptions.Compiled);
        #endregion

        #region 游船时刻表
        /// <summary>
        /// 游船时刻表
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Timetable()
        {
            ViewModel<DataTable> model = GetModel<DataTable>();
            if (model.ShopEntity == null)
                return null;
            
            
            // The "date" query value is normalised to a year-month string without a leading zero
            // on the month. With no value, the current month is used.
            string month = RequestParameter.QueryString("date");
            if (string.IsNullOrEmpty(month))
            {
                month = DateTime.Now.ToString("yyyy-M");
            }
            else
            {
                month = Convert.ToDateTime(month).ToString("yyyy-M");
            }

            //是否是下午场,默认成立为1
            string isDown = RequestParameter.QueryString("isDown", "1");
            // isDown, port0id and port1id must each be a single digit. Their defaults are "1", "1"
            // and "2", and anything else ends in a 404.
            if (!StringOP.ExecuteRegIsMatch(isDown, "^\\d$"))
            {
                Response.StatusCode = 404;
                return View404("");
            }
            //离开地点(港口)，默认成功一
            string port1 = RequestParameter.QueryString("port0id", "1");
            if (!StringOP.ExecuteRegIsMatch(port1, "^\\d$"))
            {
                Response.StatusCode = 404;
                return View404("");
            }
            //返回地点(港口)，默认成功二
            string port2 = RequestParameter.QueryString("port1id", "2");
            if (!StringOP.ExecuteRegIsMatch(port2, "^\\d$"))
            {
                Response.StatusCode = 404;
                return View404("");
            }
            var action = RequestParameter.QueryString("action");
            // "readtimetable" writes only the generated list items as HTML and skips the full
            // view.
            if (action == "readtimetable")
            {
                Response.ContentType = "text/html";
                Response.Charset = "utf-8";
                Response.Write(GetTimetable(model, month, isDown, port1, port2));
                return null;
            }
            ViewData["Timetable"] = GetTimetable(model, month, isDown, port1, port2);
            ViewData["month"] = month;
            return View(model);
        }
        /// <summary>
        /// 游船时刻表
        /// </summary>
        /// <param name="model">访问器</param>
        /// <param name="month">月份</param>
        /// <param name="isdown">是否是下午场</param>
        /// <param name="port1">离开地点(港口)</param>
        /// <param name="port2">返回地点(港口)</param>
        /// <returns></returns>
        public string GetTimetable(ViewModel model, string month, string isdown, string port1, string port2)
        {
            // Builds one li element per day of the month. Each shows the date, the weekday, an
            // optional cheapest line price and the yacht entries from YachtBLL.GetTimetable for
            // that day.
            var StrBud = new System.Text.StringBuilder();
            DataTable dt1 = model.serviceBLL.YachtBLL.GetTimetable(month, isdown, port1, port2);
            //日期价格
            var lineBLL = model.serviceBLL.LineBLL;
            string lineID = "69";
            string date = month + "-1";
            // Line prices for the fixed line id "69" are fetched from the first of the month to
            // the first of the next month.
            DataTable table = lineBLL.ListDatePrice(lineID, date, Convert.ToDateTime(month + "-1").AddMonths(1).ToShortDateString());

            var dt = Convert.ToDateTime(month + "-1");
            int countDay = System.DateTime.DaysInMonth(dt.Year, dt.Month);
            // week starts at the weekday of the 1st (0 = Sunday) and is advanced by hand after
            // each day, wrapping 6 back to 0.
            int week = (int)dt.DayOfWeek;
            int start = 1;
            if (dt.AddMonths(1) < DateTime.Now)
            {
                start = 32;
            }
            else if (dt > DateTime.Now)
            {
                start = 1;
            }
            else
            {
                start = DateTime.Now.Day;
            }

            // Weekday names indexed by DayOfWeek, Sunday first.
            var weekArry = new string[] { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };
            int index1 = 0;
            for (int i = 1; i <= countDay; i++)
            {
                // old holds the yachtID of the previous row and is reset per day, so grouping
                // never spans two days.
                string old = "", instr = "";



                // Saturday and Sunday items get the "sat" or "sun" CSS class, and weekdays get an
                // empty class.
                if (week == 6)
                    instr = "sat";
                else if (week == 0)
                    instr = "sun";

                try
                {
                    StrBud.Append("<li class=\"" + instr + "\"><span class=\"date\">" + dt.Month + "月" + i.ToString("00") + "日 " + weekArry[week] + "</span>");
                }
                catch (Exception)
                {
                    StrBud.Append("<li class=\"" + instr + "\"><span class=\"date\">" + dt.Month + "月" + i.ToString("00") + "日 " + week + "</span>");
                }

                // The cheapest line price is added only for the afternoon session with return port
                // "2". Rows match GoOffDate in "M-dd" form (the 5th of March gives "3-05") and are
                // sorted by price, so the first row is the lowest.
                if (isdown == "1" && port2 == "2")//下午场并且返回港口是海南省码头
                {
                    DataRow[] dateRow = table.Select("GoOffDate='" + dt.Month + "-" + i.ToString("00") + "'", "price");
                    if (dateRow.Length > 0)
                    {
                        DataRow row = dateRow[0];
                        StrBud.Append("<span class=\"price putong\"><a href=\"" + model.ShopUrl.LineShow(row["UrlTypeID"], row["lineID"]) + "\" target=\"_blank\">普通游船<span class=\"num\">￥" + row["Price"].ToString() + "元</span></a></span>");
                    }
                }

                // neStr is the pending HTML for the current yacht. It is written only when the
                // next yacht begins or the day ends, so a later row for the same yacht can replace
                // it.
                string neStr = "";
                // index1 is shared across all days and never rewinds. The loop stops at the first
                // row not dated day i, so rows must arrive sorted by YDate for each day to pick up
                // its rows.
                while (index1 < dt1.Rows.Count)
                {
                    if (ReadTableField.GetDateTime(dt1.Rows[index1]["YDate"]).ToShortDateString() != ReadTableField.GetDateTime(month + "-" + i.ToString()).ToShortDateString())
                        break;
                    var row = dt1.Rows[index1];
                    // A repeated yachtID replaces the pending entry with the highlighted "deal"
                    // version using this row's price.
                    if (old == row["yachtID"].ToString())
                    {
                        neStr = "<span class=\"price deal\"><a href=\"" + model.ShopUrl.YachtShow(row["YachtID"], isdown) + "\" target=\"_blank\">" + row["YachtName"].ToString() + "<span class=\"num\">￥" + row["Price"].ToString()+"元</span></a><span class=\"stj\"></span></span>";
                    }
                    else
                    {
                        // A new yacht flushes the previous yacht's pending entry before building
                        // its own.
                        if (neStr != "")
                        {
                            StrBud.Append(neStr);
                        }

                        // A positive price shows the amount, and recommended yachts get the "deal"
                        // class plus the extra "stj" span. A zero or negative price shows the name
                        // only.
                        if (ReadTableField.GetInt(row["Price"]) > 0)
                        {
                            if (ReadTableField.GetBoolean(row["Recommend"]))
                            {
                                neStr = "<span class=\"price deal\"><a href=\"" + model.ShopUrl.YachtShow(row["YachtID"], isdown) + "\" target=\"_blank\">" + row["YachtName"].ToString() + "<span class=\"num\">￥" + row["Price"].ToString() + "元</span></a><span class=\"stj\"></span></span>";
                            }
                            else 
                            {
                                neStr = "<span class=\"price\"><a href=\"" + model.ShopUrl.YachtShow(row["YachtID"], isdown) + "\" target=\"_blank\">" + row["YachtName"].ToString() + "<span class=\"num\">￥" + row["Price"].ToString() + "元</span></a></span>";
                            }
                        }
                        else 
                        {
                            neStr = "<span class=\"price\"><a href=\"" + model.ShopUrl.YachtShow(row["YachtID"], isdown) + "\" target=\"_blank\">" + row["YachtName"].ToString() + " </a></span>";
                        }
                        
                    }
                    old = row["yachtID"].ToString();
                    index1++;

                }
                // Flushes the last yacht of the day, which the loop leaves pending.
                if (neStr != "")
                {
                    StrBud.Append(neStr);
                }


                StrBud.Append(" </li>");
                if (week == 6)
                {
                    week = 0;
                }
                else
                {
                    week++;
                }
            }
            return StrBud.ToString();

        }

        #endregion

        #region 游船详情页
        /// <summary>
        /// 游船信息页
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Show(string yachtID)
        {
            ViewModel<DataTable> model = GetModel<DataTable>();
            if (model.ShopEntity == null)
                return null;

            var action = RequestParameter.QueryString("action");
            // "readprice" returns the price for one session and date as JSON. isdown must be one
            // digit, and nationalityID may be empty or all digits. The date must look like
            // year-month or year-month-day.
            if (action == "readprice")
            {
                Response.ContentType = "text/html";
                Response.Charset = "utf-8";
                //是否是下午场
                //下午场，返回下午场价格，否则，上午场价格
                string isDown = RequestParameter.QueryString("isdown");

                if (!StringOP.ExecuteRegIsMatch(isDown, "^\\d$"))
                {
                    Response.StatusCode = 404;
                    return View404("");
                }
                string nationalityID = RequestParameter.QueryString("nationalityID");
                if (!string.IsNullOrWhiteSpace(nationalityID) && !StringOP.ExecuteRegIsMatch(nationalityID, "^\\d+$"))
                {
                    Response.StatusCode = 404;
                    return View404("");
                }
                
                string date = RequestParameter.QueryString("date");
                if (!StringOP.ExecuteRegIsMatch(date, "^\\d+-\\d+(-\\d+)?$"))
                {
                    Response.StatusCode = 404;
                    return View404("");
                }
                var strJson = Obrobex.Function.WebUI.ToJson(model.serviceBLL.YachtBLL.ReadPrice(yachtID,isDown,nationalityID,date));
                Response.Write(strJson);

                return null;
            }
            // "ListMonthMinPrice" requires a month shaped as digits-dash-digits and passes a fixed
            // 5 to ListMonthMinPrice.
            if (action == "ListMonthMinPrice")
            {
                Response.ContentType = "text/html";
                Response.Charset = "utf-8";
                string date = RequestParameter.QueryString("month");
                if (!StringOP.ExecuteRegIsMatch(date, "^\\d+-\\d+$"))
                {
                    Response.StatusCode = 404;
                    return View404("");
                }
                var dt = model.serviceBLL.YachtBLL.ListMonthMinPrice(yachtID, date,5);
                Response.Write(Obrobex.Function.WebUI.ToJson(dt));
                return null;
            }
            
            if (action == "dataprice")
            {
                Response.ContentType = "text/html";
                Response.Charset = "utf-8";
                
                // Appending "-1" turns the month value into its first day. Prices are then read
                // from that day up to the first of the next month.
                string date = RequestParameter.QueryString("date") + "-1";
                DateTime dt = Convert.ToDateTime(date);
                Response.Write(Obrobex.Function.WebUI.ToJson(model.serviceBLL.YachtBLL.ReadDatePrice(yachtID, dt.ToShortDateString(), dt.AddMonths(1).ToShortDateString())));

                return null;
            }
            else if (action == "SendMain")
            {
                Response.ContentType = "text/html";
                Response.Charset = "utf-8";

                //邮件只带本站的游轮名称与本页地址
                string title = ReadTableField.GetStringT1Row(model.serviceBLL.YachtBLL.Read(yachtID), "YachtName");
                // GetLeftPart(UriPartial.Path) drops the query string, so the mailed link points
                // at the plain detail page. The URL, title and host are HTML-encoded before being
                // placed in the mail body.
                string pageUrl = System.Web.HttpUtility.HtmlEncode(Request.Url.GetLeftPart(UriPartial.Path));
                string pageTitle = System.Web.HttpUtility.HtmlEncode(title);
                string siteHost = System.Web.HttpUtility.HtmlEncode(Request.Url.Authority);

                string body = "";
                body += "<p><a href=\"" + pageUrl + "\"  target=\"_blank\">" + pageTitle + "<a><br />";
                body += "<a href=\"" + pageUrl + "\"  target=\"_blank\">" + pageUrl + "<a><br />";
                body += "<a href=\"http://" + siteHost + "\"  target=\"_blank\">http://" + siteHost + "<a></p>";

                Response.Write(Help.MailSend.SendMail(title,body,Request.QueryString["email"], true));

                return null;
            }
            
            // Normal page rendering starts here, and a yacht id with no row gives a 404.
            model.Data = model.serviceBLL.YachtBLL.Read(yachtID);
            if (model.Data.Rows.Count == 0)
            {
                Response.StatusCode = 404;
                return View404("");
            }
            // Ports for flag "1" are labelled first to last, and those for flag "0" last to first,
            // giving the two directions of the route.
            DataRow[] rows = model.serviceBLL.YachtBLL.ListSelectedPort(yachtID, "1").Select();
            if (rows.Length > 0)
            {
                ViewData["DownPortName"] = ReadTableField.GetString(rows[0]["YPName"]) + " → " + ReadTableField.GetString(rows[rows.Length - 1]["YPName"]);
            }
            rows = model.serviceBLL.YachtBLL.ListSelectedPort(yachtID, "0").Select();
            if (rows.Length > 0)
            {
                ViewData["UpPortName"] = ReadTableField.GetString(rows[rows.Length - 1]["YPName"]) + " → " + ReadTableField.GetString(rows[0]["YPName"]); ;
            }
            //--记录点击量            
            model.serviceBLL.AnalysisBLL.TongJi(GetClientID(), "ll", "sx", yachtID);

            // A non-empty "view" query value renders that named view instead of the default one
            // with the same model.
            if (RequestParameter.QueryString("view") != "")
	        {
                 return View(RequestParameter.QueryString("view"),model);
	        }

            return View(model);
        }


        #endregion
        #region 打印页面
        /// <summary>
        /// 游船打印页面
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Print(string yachtID)
        {
            ViewModel<DataTable> model = GetModel<DataTable>();
            if (model.ShopEntity == null)
                return null;
            // Unlike Show, Print renders even when Read returns no rows and records no hit.
            model.Data = model.serviceBLL.YachtBLL.Read(yachtID);

            DataRow[] rows = model.serviceBLL.YachtBLL.ListSelectedPort(yachtID, "1").Select();
            if (rows.Length > 0)
            {
                ViewData["DownPortName"] = ReadTableField.GetString(rows[0]["YPName"]) + " → " + ReadTableField.GetString(rows[rows.Length - 1]["YPName"]);
            }
            rows = model.serviceBLL.YachtBLL.ListSelectedPort(yachtID, "0").Select();
            if (rows.Length > 0)
            {
                ViewData["UpPortName"] = ReadTableField.GetString(rows[rows.Length - 1]["YPName"]) + " → " + ReadTableField.GetString(rows[0]["YPName"]); ;
            }

            return View(model);
        }
        #endregion
        #region json
        /// <summary>
        /// json输出
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult GetJson()
        {
            ViewModel<DataSet> model = GetModel<DataSet>();
            if (model.ShopEntity == null)
                return null;

            // The action name is lower-cased, so "yachtlist" matches in any case. Any other action
            // writes nothing and still returns null.
            var action = RequestParameter.QueryString("action", "").ToLower();
            string pageIndex = RequestParameter.QueryString("pageIndex", "1");
            if (action == "yachtlist")
            {

                string pageSize = RequestParameter.QueryString("pageSize", "20");
                string catenaID = RequestParameter.QueryString("catenaID");
                string starID = RequestParameter.QueryString("starID", "");
                string dayStr = RequestParameter.QueryString("dayStr");
                string startPrice = RequestParameter.QueryString("startPrice");
                string endPrice = RequestParameter.QueryString("endPrice");
                string goGoOffDate = RequestParameter.QueryString("goGoOffDate");
                string toGoOffDate = RequestParameter.QueryString("toGoOffDate");

                

                DataSet ds = model.serviceBLL.YachtBLL.ListPage(pageSize, pageIndex, catenaID, starID, dayStr, startPrice, endPrice, goGoOffDate, toGoOffDate);
                // ListPage's result must hold at least two tables. Only the second table is
                // rendered into list HTML, and with fewer tables the response stays empty.
                if (ds.Tables.Count >= 2)
                {
                    Response.Write(Help.WebUI.YachtListHtml(ds.Tables[1],model));
                }
            }
            return null;
        }
        #endregion
    }
}
