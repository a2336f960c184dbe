/*
 * Tour-line business layer that turns front-end requests into calls on serviceDAL.LineDAL. Most
 * list queries are limited to AllMobileShopID; the detail read and the browsing history use
 * ShopID, and ListTopByTagALL takes a shop ID from the caller. The price-calendar methods build
 * HTML list items, with per-day option data embedded as JSON-like text. AddLineAlready and
 * GetLineAlready share the "COOKIESAlaredyLineIDs" cookie, a pipe-delimited list of line IDs with
 * the most recently viewed first. SaveComment keeps one like/comment record per line and IP,
 * merging a new submission into any stored one.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Obrobex.DBUtility;
using Obrobex.Function;
using ObneBex.Front.BLL;
using ObneBex.Front.COM;
using ObneBex.Front.DAL;

namespace ObneBex.Front.BLL.Line
{
    /// <summary>
    /// 线路服务类
    /// </summary>
    public class LineBLL : BaseBLL
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public LineBLL(ObneBex.Front.BLL.ServiceBLL _serviceBLL)
            : base(_serviceBLL)
        {
            tbName = "l_line";
            pk = "lineid";
        }

        #region 线路

        /// <summary>
        /// 线路列表分页
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="cityID"></param>
        /// <param name="keyWord"></param>
        /// <param name="tagID"></param>
        /// <param name="days"></param>
        /// <param name="orderby">排序方式 1: 价格从低到高 2: 价格从高到低 3: 出游次数从高到低 4: 收藏人气从高到低 5: 天旅顾问推荐 6: 相关度 不传这个参数默认按按相关度排序。</param>
        /// <param name="where"></param>
        /// <param name="endPrice"></param>
        /// <param name="startPrice"></param>
        /// <param name="isTour">线路类型 1: 仅散客 2: 仅团队 0: 全部 该字段为空的线路返回0，默认为1，仅散客报名。</param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string cityID, string keyWord, string tagID, string ztTagID, string days, string orderby, string isTour, string startPrice, string endPrice, string where, string goGoOffDate = "", string toGoOffDate = "")
        {
            return serviceDAL.LineDAL.ListPage(this.AllMobileShopID, pageSize, pageIndex, cityID, keyWord, tagID, ztTagID, days, orderby, isTour, startPrice, endPrice, where, goGoOffDate, toGoOffDate);
        }

        /// <summary>
        /// 顶部线路列表
        /// </summary>
        /// <param name="topNum"></param>
        /// <returns></returns>
        public DataTable ListTop(string topNum)
        {
            return serviceDAL.LineDAL.ListTop(AllMobileShopID, topNum, null);
        }

        /// <summary>
        /// 新版本顶部线路列表
        /// </summary>
        /// <param name="topNum"></param>
        /// <param name="lineScore"></param>
        /// <returns></returns>
        public DataTable NewListTop(string topNum, string lineScore = "", string tagIDs = "")
        {
            return serviceDAL.LineDAL.NewListTop(AllMobileShopID, topNum, lineScore, tagIDs);
        }


        /// <summary>
        /// 按价格返回列表
        /// </summary>
        /// <param name="topNum"></param>
        /// <param name="minPrice"></param>
        /// <param name="maxPrice"></param>
        /// <returns></returns>
        public DataTable ListTopByPrice(string topNum, string minPrice, string maxPrice)
        {
            return serviceDAL.LineDAL.ListTopByPrice(AllMobileShopID, topNum, minPrice, maxPrice);
        }

        /// <summary>
        /// 按标签获取列表
        /// </summary>
        /// <param name="topNum"></param>
        /// <param name="tagID"></param>
        /// <param name="subTagID"></param>
        /// <param name="day"></param>
        /// <returns></returns>
        public DataTable ListTopByTag(string topNum, string tagID, string subTagID = null, string day = null, string cityID = null, string ztTagID = null)
        {
            return serviceDAL.LineDAL.ListTopByTag(AllMobileShopID, topNum, tagID, subTagID, day, cityID, ztTagID);
        }


        /// <summary>
        /// Same query as ListTopByTag, but the caller chooses the shop ID and must supply every
        /// filter.
        /// </summary>
        public DataTable ListTopByTagALL(string shopID, string topNum, string tagID, string subTagID, string day, string cityID, string ztTagID)
        {
            return serviceDAL.LineDAL.ListTopByTag(shopID, topNum, tagID, subTagID, day, cityID, ztTagID);
        }

        public DataTable ListTopByDay(string topNum, string day)
        {
            return serviceDAL.LineDAL.ListTopByDay(AllMobileShopID, topNum, day);
        }

        /// <summary>
        /// 相关推荐
        /// </summary>
        /// <param name="topNum"></param>
        /// <param name="sightsStr"></param>
        /// <returns></returns>
        public DataTable ListTopByXG(string topNum, string sightsStr, string lineID)
        {
            return serviceDAL.LineDAL.ListTopByXG(AllMobileShopID, topNum, sightsStr, lineID);
        }

        /// <summary>
        /// 根据分站获取线路数量
        /// </summary>
        /// <returns></returns>
        public string GetCount()
        {
            return serviceDAL.LineDAL.GetCount(AllMobileShopID);
        }

        #endregion

        #region 价格日期信息

        /// <summary>
        /// Convert.ToDateTime throws FormatException when month plus "-1" is not a valid date, so
        /// month must look like yyyy-M.
        /// </summary>
        public DataTable DatePrice(string lineID, string month, int num)
        {
            DateTime d1 = Convert.ToDateTime(month + "-1");
            return serviceDAL.LineDAL.DatePrice(lineID, month, num);
        }

        /// <summary>
        /// Returns calendar HTML on success, or a Chinese error message on bad input; callers
        /// cannot tell the two apart by type.
        /// </summary>
        public string GetPriceMonth(string lineID, string month)
        {
            if (string.IsNullOrEmpty(lineID))
            {
                return "lineID参数为空";
            }
            // Accepts a four-digit year, a hyphen and a one- or two-digit month, so both 2010-1
            // and 2010-01 pass.
            if (!StringOP.ExecuteRegIsMatch(month, "^\\d{4}\\-\\d{1,2}$"))
            {
                return "month格式错误，月分格式应如：2010-12";
            }
            DateTime d1 = Convert.ToDateTime(month + "-1");
            // The end bound is exclusive, so a 31-day month yields exactly 31 day cells.
            DateTime d2 = d1.AddMonths(1);
            DateTime t = DateTime.Now;
            string dt = t.ToString("yyyy-M-d");
            StringBuilder sb = new StringBuilder();

            // Empty cells pad the first row so day 1 falls under its weekday column.
            int dayOfWeek = ReadTableField.GetInt(d1.DayOfWeek);
            for (int i = 0; i < dayOfWeek; i++)
            {
                sb.Append("<li></li>");
            }

            DataTable dt1 = serviceDAL.LineDAL.Price.ReadPriceMonth(lineID, month);

            string li = "<li class=\"{0}\" date=\"{1}\" data=\"{2}\">{3}</li>";
            for (DateTime t1 = d1; t1 < d2; t1 = t1.AddDays(1))
            {
                // The unpadded yyyy-M-d form must match the GoOffDate text in the price table for
                // the Select filter to find rows.
                string dt1_1 = t1.ToString("yyyy-M-d");
                string className = "selectitem";
                if (dt1_1 == dt)
                {
                    className += " today";
                }

                // A day can match several rows, one per price option, and all of them are packed
                // into the data attribute.
                DataRow[] dts = dt1.Select(string.Format("GoOffDate='{0}'", dt1_1));
                string jsonStr = string.Empty;
                if (dts.Length > 0)
                {
                    className += " have";
                    jsonStr = GetOneDayJsonStr(dts);
                }
                // Each cell carries "selectitem", plus "today" for the current date and "have"
                // when prices exist; the visible text is just the day number.
                sb.AppendFormat(li, className, dt1_1, jsonStr, t1.Day);
            }
            return sb.ToString();
        }

        public DataTable ListMonthMinPrice(string lineID, string month, int num)
        {
            return serviceDAL.LineDAL.Price.ListMonthMinPrice(lineID, month, num);
        }

        /// <summary>
        /// With two rows the output looks like [{'DegreeID':'..',...},{...}]. Single quotes keep it
        /// from closing the double-quoted data attribute it is placed in.
        /// </summary>
        private string GetOneDayJsonStr(DataRow[] drs)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            string json = "'DegreeID':'{0}','Price':'{1}','Cost':'{2}','RemainNum':'{3}','IsSpecials':'{4}'";
            for (int i = 0; i < drs.Length; i++)
            {
                // Every item after the first is preceded by a comma, so there is never a trailing
                // comma.
                if (0 == i)
                {
                    sb.Append("{");
                }
                else
                {
                    sb.Append(",{");
                }
                sb.AppendFormat(json, drs[i]["DegreeID"], drs[i]["Price"], drs[i]["Cost"], drs[i]["RemainNum"],
                                  ReadTableField.GetBoolean(drs[i]["IsSpecials"]) ? "1" : "0");
                sb.Append("}");
            }
            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// 返回接受散客或团队
        /// </summary>
        /// <param name="isTour"></param>
        /// <returns></returns>
        public string GetIsTourExt(object isTour)
        {
            string str = "";
            // A true value means team bookings only; anything else means individual travellers and
            // teams are both accepted.
            if (ReadTableField.GetBoolean(isTour))
            {
                str = "仅接受团队报名";
            }
            else
            {
                str = "接受散客和团队报名";
            }
            return str;
        }

        #endregion

        #region 详情

        public DataSet ReadAllInfo(string lineID)
        {
            DataSet ds = serviceDAL.LineDAL.ReadAllInfo(lineID, ShopID);
            return ds;
        }

        public DataTable Read(string lineID)
        {
            // A blank ID becomes "0" so the lookup still runs.
            if (string.IsNullOrWhiteSpace(lineID))
            {
                lineID = "0";
            }
            return serviceDAL.LineDAL.Read(lineID);
        }

        public DataTable ListSupplier(string lineID)
        {
            return serviceDAL.LineDAL.ListSupplier(lineID);
        }

        public DataTable ListDegree(string lineID)
        {
            return serviceDAL.LineDAL.Degree.List(lineID);
        }

        public DataTable ReadDegree(string degreeID)
        {
            return serviceDAL.LineDAL.Degree.Read(degreeID);
        }

        public string GetLineDegreePrice(string ID, string startOff)
        {
            DataTable dt = null;
            // With no month given, the two-argument DatePrice overload is called with "1".
            if (string.IsNullOrEmpty(startOff))
            {
                dt = serviceDAL.LineDAL.DatePrice(ID, "1");
            }
            else
            {
                DateTime dtime = ReadTableField.GetDateTime(startOff + "-1");
                // A month earlier in the current year, or any month of an earlier year, gets an
                // empty table instead of a query, so past months serialize to no prices.
                if (dtime.Year < DateTime.Now.Year || (dtime.Month < DateTime.Now.Month && dtime.Year == DateTime.Now.Year))
                {
                    dt = new DataTable("aa");
                }
                else
                {
                    dt = serviceDAL.LineDAL.DatePrice(ID, startOff, 1);
                }
            }

            return WebUI.ToJson(dt);
        }

        public DataTable GetGoOffDateList(string lineID, string topNum)
        {
            return serviceDAL.LineDAL.GetGoOffDateList(lineID, topNum);
        }

        public DataTable ListDegreePrice(string lineID, string topNum)
        {
            return serviceDAL.LineDAL.DatePrice(lineID, topNum);
        }

        public DataTable GetSpecialsDate(string lineID)
        {
            return serviceDAL.LineDAL.GetSpecialsDate(lineID);
        }

        public DataTable ReadDate(string lineID)
        {
            return serviceDAL.LineDAL.ReadDate(lineID);
        }
        /// <summary>
        /// 粗粒度设置已浏览标识
        /// </summary>
        /// <param name="LineID"></param>
        public void AddLineAlready(string LineID)
        {
            // Any failure, such as no current HttpContext, is swallowed and the history is simply
            // not updated.
            try
            {
                HttpContext context = HttpContext.Current;
                HttpCookie cookie = new HttpCookie("COOKIESAlaredyLineIDs");

                cookie = context.Request.Cookies["COOKIESAlaredyLineIDs"];
                if (cookie == null || cookie.Value.Trim().Length <= 0)
                {
                    cookie = new HttpCookie("COOKIESAlaredyLineIDs");
                    cookie.Value = "|" + LineID + "|";
                }
                else
                {
                    cookie.Value = "|" + LineID + cookie.Value.Replace("|" + LineID + "|", "|");
                }

                // Adding to the response sends the updated list back to the browser.
                context.Response.Cookies.Add(cookie);
            }
            catch (Exception ex)
            {

            }
        }
               

        #endregion

        #region 部分地区（三亚）

        public DataTable ListPart(string tagID)
        {
            return serviceDAL.LineDAL.ListPart(AllMobileShopID, tagID);
        }
        #endregion

        #region 已经浏览列表

        /// <summary>
        /// Static and compiled, shared by every instance. It admits only digits and commas, so
        /// cookie text reaches the ID-list query only in that shape.
        /// </summary>
        static Regex lineIDsRegex = new Regex(@"^[\d,]+$", RegexOptions.Compiled);
        /// <summary>
        /// 获取已浏览线路
        /// </summary>
        /// <returns></returns>
        public DataTable GetLineAlready()
        {
            try
            {
                HttpCookie cookie = HttpContext.Current.Request.Cookies["COOKIESAlaredyLineIDs"];
                // Returns null rather than an empty table, so callers must check for null.
                if (cookie == null || string.IsNullOrEmpty(cookie.Value))
                {
                    return null;
                }
                // A cookie of "|5|7|" becomes "5,7", the comma-separated form matched by the regex
                // and passed to ListTop.
                string ids = cookie.Value.Trim(new char[] { '|' }).Replace("|", ",");
                if (lineIDsRegex.IsMatch(ids))
                {
                    // At most five lines are returned, limited to the current ShopID.
                    DataTable dtLines = serviceDAL.LineDAL.ListTop(this.ShopID, "5", ids);
                    return dtLines;
                }
            }
            catch (Exception ex)
            {
            }

            // Reached when the cookie text fails the regex or an exception was swallowed.
            return null;
        }
        #endregion

        #region 无价付款天数相关

        //查询线路分组信息（无价付款）
        public DataTable GetTagGoOffDate(string tagID)
        {
            return serviceDAL.LineDAL.GetTagGoOffDate(this.AllMobileShopID, tagID);
        }

        #endregion

        #region 无价付款线路价格金额统计

        //查询线路日期线路价格信息（无价付款）
        public DataTable ListDatePrice(string tagID, string startdDate, string endDate)
        {
            return serviceDAL.LineDAL.ListDatePrice(this.AllMobileShopID, tagID, startdDate, endDate);
        }

        #endregion

        #region 线路图片
        public DataTable ListPic( string lineID)
        {
            return serviceDAL.LineDAL.ListPic(lineID);
        }
        #endregion
        #region 小旅行转换
        /// <summary>
        /// 获取线路编号
        /// </summary>
        /// <param name="ProductID"></param>
        /// <returns></returns>
        public string GetProductIDToLineID(string ProductID)
        {
            if (string.IsNullOrWhiteSpace(ProductID))
            {
                return "";
            }
            // The prefix is WebConfig.productNumber followed by "01". An ID without it yields "".
            string str = WebConfig.productNumber + "01";
            if (ProductID.IndexOf(str) > -1)
            {
                // Replace removes every occurrence, then leading zeros are trimmed. If
                // productNumber were AB, "AB01000123" would give "123", while "AB01000" would give
                // "".
                ProductID = ProductID.Replace(str, "");
                if (string.IsNullOrWhiteSpace(ProductID))
                {
                    return "";
                }
                return ProductID.TrimStart(new char[] { '0' });
            }
            return "";
        }
        #endregion

        #region 我的行程单

        /// <summary>
        /// 获取我的行程单
        /// </summary>
        /// <param name="groupID">客人ID</param>
        /// <returns></returns>
        public DataSet BusinessListPage(string pageIndex, string pageSize, string groupID = "", string productID = "", string bStateID = "")
        {
            //初始化一个webService 调用OA的方法获取数据
            OAService.BusinessService bs = new OAService.BusinessService(System.Configuration.ConfigurationManager.AppSettings["InvokeUserName"], System.Configuration.ConfigurationManager.AppSettings["InvokeUserPwd"]);//获得业务信息
            // The credentials come from the InvokeUserName and InvokeUserPwd app settings. The
            // service takes pageIndex before pageSize, the same order as this method's parameters.
            DataSet ds = bs.ListPage(pageIndex, pageSize, groupID, productID, bStateID);
            return ds;
        }

        #endregion

        #region 线路评论

        /// <summary>
        /// 保存评论
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string SaveComment(NameValueCollection values)
        {
            // Validation runs in order and returns the first failure message; a successful save
            // returns whatever the DAL insert or update returns.
            if (string.IsNullOrWhiteSpace(values["IP"]))
            {
                return "IP不能为空";
            }
            if (string.IsNullOrWhiteSpace(values["LineID"]))
            {
                return "请选择对应的线路进行评论";
            }
            if (string.IsNullOrWhiteSpace(values["IsPraise"]) && string.IsNullOrWhiteSpace(values["remark"]))
            {
                return "请点赞或评论";
            }
            // When given, IsPraise must be exactly "1" or "-1"; it may be absent only if a remark
            // is supplied.
            if (!string.IsNullOrWhiteSpace(values["IsPraise"]) && values["IsPraise"] != "1" && values["IsPraise"] != "-1")
            {
                return "请点赞";
            }
            // Calls the DAL directly, so a missing line fails here before any comment record is
            // read.
            if (!(serviceDAL.LineDAL.Read(values["LineID"]).Rows.Count > 0))
            {
                return "线路不存在";
            }
            // One record is kept per line and IP, so the IP acts as the visitor identity.
            DataTable dt = serviceDAL.LineDAL.ReadComment(values["LineID"], values["IP"]);
            //如果记录存在，已经点过赞或者已经评论过，则不能执行
            if (dt.Rows.Count > 0)
            {
                //如果已经点赞或者评论过则返回
                if (!string.IsNullOrWhiteSpace(ReadTableField.GetStringT1Row(dt, "IsPraise")) && !string.IsNullOrWhiteSpace(ReadTableField.GetStringT1Row(dt, "remark")))
                {
                    // A record that already has both a like and a remark cannot be changed again.
                    return "已点赞或评论";
                }
                // The copy lets stored values be merged in without altering the caller's
                // collection. For example, a visitor who first only liked and now sends only a
                // remark ends up with the old like, the new remark and the existing CommentID in
                // one update.
                NameValueCollection values1 = new NameValueCollection(values);
                if (string.IsNullOrWhiteSpace(values1["IsPraise"]))
                {
                    //如果已经评论了则点赞不在保存，使用之前的点赞
                    if (!string.IsNullOrWhiteSpace(ReadTableField.GetStringT1Row(dt, "IsPraise")))
                    {
                        values1["IsPraise"] = ReadTableField.GetStringT1Row(dt, "IsPraise");
                    }
                }
                if (string.IsNullOrWhiteSpace(values1["remark"]))
                {
                    //本次未评论则使用之前的评论
                    if (!string.IsNullOrWhiteSpace(ReadTableField.GetStringT1Row(dt, "remark")))
                    {
                        values1["remark"] = ReadTableField.GetStringT1Row(dt, "remark");
                    }
                }
                // The stored CommentID tells UpdateComment which record to overwrite.
                values1["CommentID"] = ReadTableField.GetStringT1Row(dt, "CommentID");
                return serviceDAL.LineDAL.UpdateComment(values1);
            }

            return serviceDAL.LineDAL.InsertComment(values);
        }

        /// <summary>
        /// 读取点赞记录
        /// </summary>
        /// <param name="LineID"></param>
        /// <param name="IP"></param>
        /// <returns></returns>
        public DataTable ReadComment(string LineID, string IP)
        {
            // Blank arguments become "0" so the query still runs and simply finds nothing for
            // them.
            if (string.IsNullOrWhiteSpace(LineID))
            {
                LineID = "0";
            }
            if (string.IsNullOrWhiteSpace(IP))
            {
                IP = "0";
            }
            return serviceDAL.LineDAL.ReadComment(LineID, IP);
        }

        #endregion
    }
}
