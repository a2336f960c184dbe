/*
 * Provides cruise-ship queries for the front end, mostly by forwarding to serviceDAL.YachtDAL and
 * its Catena, Price, Port, Facility, Room, Pic, Travel and Nationality members, adding the
 * inherited ShopID where a method is shop-scoped. ListPage builds a paging request whose WHERE
 * clause joins ships to series and appends optional series, star, price and date filters.
 * ListFacility and ListPort mark which catalogue rows a given ship uses. OneDayDoing and
 * GetPriceMonth turn stored text and price rows into HTML fragments, and GetPriceMonth uses
 * GetOneDayJsonStr for each day's data. ToSqlNumber reduces numeric filter text to a plain
 * invariant number before it enters the clause.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Data;

using Obrobex.DBUtility;
using Obrobex.Function;
using ObneBex.Front.DAL;
using ObneBex.Front.COM;

namespace ObneBex.Front.BLL.Yacht
{
    /// <summary>
    /// YachtBLL 的摘要说明
    /// </summary>
    public class YachtBLL : BaseBLL
    {

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_serviceBLL"></param>
        public YachtBLL(ServiceBLL _serviceBLL)
            : base(_serviceBLL)
        {
            // Points the inherited table and key fields at the ship table and its ID column.
            tbName = "Y_Yacht";
            pk = "YachtID";
        }

        /// <summary>
        /// 获得系列名
        /// </summary>
        /// <param name="catenaID"></param>
        /// <returns></returns>
        public string GetCatenaName(string catenaID)
        {
            // Blank input returns an empty name without a DAL call.
            if (string.IsNullOrEmpty(catenaID))
            {
                return "";
            }

            return serviceDAL.YachtDAL.Catena.GetCatenaName(catenaID);
        }

        /// <summary>
        /// 据目录名取得系列ID
        /// </summary>
        /// <param name="DirName"></param>
        /// <returns></returns>
        public string GetCatenaID(string DirName)
        {
            if (string.IsNullOrWhiteSpace(DirName))
            {
                // "0" stands for no series here, and the lookup below is given the same "0" as its
                // fallback.
                return "0";
            }

            return ReadTableField.GetStringT1Row(
                serviceDAL.YachtDAL.Catena.ReadByDir(DirName, ShopID),
                "CatenaID", "0");
        }

        /// <summary>
        /// 获得系列绑定DropDownList Option
        /// </summary>
        /// <param name="selectedID"></param>
        /// <returns></returns>
        public string GetCatenaOption(string selectedID)
        {
            if (string.IsNullOrEmpty(selectedID))
            {
                // An empty selection becomes "0", so WebUI.GetOption always receives a value to
                // select against.
                selectedID = "0";
            }
            return WebUI.GetOption(selectedID, "CatenaID", "CatenaName", serviceDAL.YachtDAL.Catena.List(ShopID));
        }

        /// <summary>
        /// 据目录名取得系列信息
        /// </summary>
        /// <param name="catenaDir"></param>
        /// <returns></returns>
        public DataTable ReadCatenaByDir(string catenaDir)
        {
            return serviceDAL.YachtDAL.Catena.ReadByDir(catenaDir, ShopID);
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="catenaID">系列</param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string catenaID)
        {
            // Passes "" for starID, which the IsNullOrEmpty check below skips, and null for the
            // rest, so only the series filter can apply.
            return ListPage(pageSize, pageIndex, catenaID, "", null, null, null, null, null);
        }


        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="catenaID">系列</param>
        /// <param name="starID">星级</param>
        /// <param name="days">天数</param>
        /// <param name="startPrice">最低价</param>
        /// <param name="endPrice">最高价</param>
        /// <param name="goGoOffDate">出发日期起</param>
        /// <param name="toGoOffDate">出发日期止</param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string catenaID, string starID,
            string days = null, string startPrice = null, string endPrice = null,
            string goGoOffDate = null, string toGoOffDate = null)
        {
            PaginationParameter tmpPP = new PaginationParameter();
            // Two tables are listed with a comma; the condition that joins them is put in the
            // WHERE clause built below.
            tmpPP.TableName = "[Y_Yacht] y,Y_Catena c";
            tmpPP.PrimaryKeyField = "";
            tmpPP.ReturnFieldLists = "y.[YachtID],y.[YachtName],y.[CatenaID],y.[PicUrl],y.[StarID],y.[Tonnage],y.[Decks],"
            + "y.[Length],y.description,y.[Width],y.[DecorationT],y.[FullSize],y.[UpstreamTime],y.[DownstreamTime],y.[OrderID],"
            + "y.[Recommend],c.CatenaName ";
            // Rows with the highest OrderID come first, and ties are broken by the larger YachtID.
            tmpPP.SortFieldLists = " y.[OrderID] desc,y.[YachtID] desc";
            tmpPP.PageSize = pageSize;
            tmpPP.PageIndex = pageIndex;
            tmpPP.IsTotalPage = "";

            StringBuilder strWhere = new StringBuilder();
            // Every query starts with the ship–series join and the ShopID condition on the series;
            // each later filter is appended with " and".
            strWhere.Append("(y.CatenaID=c.CatenaID) and c.ShopID=" + ShopID + " ");

            if (!string.IsNullOrEmpty(catenaID))
            {
                // Filter values pass through ToSqlNumber, so non-numeric input becomes 0 rather
                // than text in the clause.
                strWhere.AppendFormat(" and (y.[CatenaID]={0})", ToSqlNumber(catenaID));
            }

            if (!string.IsNullOrEmpty(starID))
            {
                strWhere.AppendFormat(" and (y.[starID]={0})", ToSqlNumber(starID));
            }

            // Either bound opens one subquery on Y_Price, and "where 1=1" lets each present bound
            // be appended with " and". Example: startPrice "1000" with a blank endPrice gives "
            // and y.[YachtID] in(select YachtID from Y_Price where 1=1 and Price>=1000) ".
            if (!string.IsNullOrWhiteSpace(startPrice) || !string.IsNullOrWhiteSpace(endPrice))
            {
                strWhere.Append(" and y.[YachtID] in(select YachtID from Y_Price where 1=1");
                if (!string.IsNullOrWhiteSpace(startPrice))
                {
                    strWhere.AppendFormat(" and Price>={0}", ToSqlNumber(startPrice));
                }
                if (!string.IsNullOrWhiteSpace(endPrice))
                {
                    strWhere.AppendFormat(" and Price<={0}", ToSqlNumber(endPrice));
                }
                strWhere.Append(") ");
            }

            // Both dates must be given and both must parse; if either is missing or invalid, the
            // date filter is dropped without an error.
            if (!string.IsNullOrWhiteSpace(goGoOffDate) && !string.IsNullOrWhiteSpace(toGoOffDate))
            {
                DateTime goDate, toDate;
                if (DateTime.TryParse(goGoOffDate, out goDate) && DateTime.TryParse(toGoOffDate, out toDate))
                {
                    // Dates are written as yyyyMMdd HH:mm:ss with the invariant culture, so 5 Dec
                    // 2010 becomes '20101205 00:00:00' whatever the server culture.
                    strWhere.AppendFormat(" and y.[YachtID] in(select YachtID from Y_Price where YDate>='{0}' and YDate<='{1}') ",
                        goDate.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture),
                        toDate.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture));
                }
            }

            tmpPP.WhereClause = strWhere.ToString();
            return serviceDAL.YachtDAL.PaginationReadTable(tmpPP);
        }

        /// <summary>
        /// 转成可拼入SQL的数值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string ToSqlNumber(string value)
        {
            decimal number;
            // NumberStyles.Number accepts a sign, a decimal point, thousands separators and
            // surrounding spaces, so " 1,200.50 " yields "1200.50"; unparsable text, including
            // null, yields "0".
            if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }
            return "0";
        }

        /// <summary>
        /// 行程表
        /// </summary>
        /// <param name="month"></param>
        /// <param name="isdown">1船上2船下</param>
        /// <param name="port1"></param>
        /// <param name="port2"></param>
        /// <returns></returns>
        public DataTable GetTimetable(string month, string isdown, string port1, string port2)
        {
            return serviceDAL.YachtDAL.GetTimetable(ShopID, month, isdown, port1, port2);
        }

        /// <summary>
        ///  获得XXX船从XX转机可出行的月份(不分页)
        /// </summary>
        /// <param name="yachtID"></param>
        /// <param name="isdown"></param>
        /// <param name="nationalityID"></param>
        /// <param name="roomID"></param>
        /// <param name="month"></param>
        /// <returns></returns>
        public DataTable ReadPrice(string yachtID, string isdown, string nationalityID, string roomID, string month)
        {
            return serviceDAL.YachtDAL.ReadPrice(yachtID, isdown, nationalityID, roomID, month);
        }

        /// <summary>
        ///  获得XXX船从转机可出行的月份
        /// </summary>
        /// <param name="yachtID"></param>
        /// <param name="isdown"></param>
        /// <param name="nationalityID"></param>
        /// <param name="month"></param>
        /// <returns></returns>
        public DataTable ReadPrice(string yachtID, string isdown, string nationalityID, string month)
        {
            // Same as the five-argument overload with roomID set to "".
            return serviceDAL.YachtDAL.ReadPrice(yachtID, isdown, nationalityID, "", month);
        }

        /// <summary>
        ///  获得XXX船，XX到XXX日期出行的价格
        /// </summary>
        /// <param name="yachtID"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public DataTable ReadDatePrice(string yachtID, string startDate, string endDate)
        {
            return serviceDAL.YachtDAL.ReadDatePrice(yachtID, startDate, endDate);
        }

        /// <summary>
        /// 获得XXX船上/船下 前N个出行日的价格
        /// </summary>
        /// <param name="yachtID"></param>
        /// <param name="topNum"></param>
        /// <param name="isdown"></param>
        /// <returns></returns>
        public DataTable ListTopDatePrice(string yachtID, string topNum, string isdown)
        {
            return serviceDAL.YachtDAL.ListTopDatePrice(yachtID, topNum, isdown);
        }


        /// <summary>
        ///  获得XXX船, 最小的价格
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable ReadMinPrice(string yachtID)
        {
            // Sends "" for isDown; the overload below lets the caller choose that value.
            return serviceDAL.YachtDAL.ReadMinPrice(yachtID, "");
        }

        /// <summary>
        ///  获得XXX船, 最小的价格
        /// </summary>
        /// <param name="yachtID"></param>
        /// <param name="isDown"></param>
        /// <returns></returns>
        public DataTable ReadMinPrice(string yachtID, string isDown)
        {
            return serviceDAL.YachtDAL.ReadMinPrice(yachtID, isDown);
        }

        /// <param name="yachtID"></param>
        /// <param name="isDown"></param>
        /// <returns></returns>
        public DataTable ReadDate(string yachtID, string isDown)
        {
            return serviceDAL.YachtDAL.ReadDate(yachtID, isDown);
        }

        /// <summary>
        ///  一日行程动态拼接
        /// </summary>
        /// <param name="Doing"></param>
        /// <param name="template"></param>
        /// <returns></returns>
        public string OneDayDoing(string Doing, string template)
        {
            // Empty text returns "" without applying the template.
            if (string.IsNullOrEmpty(Doing))
                return "";

            StringBuilder sb = new StringBuilder();
            // Lines are split on '\n' only, so a '\r' from CRLF text stays at the end of the
            // line's last part.
            string[] texts = Doing.Split('\n');
            string[] stmp;
            foreach (string tmp in texts)
            {
                // Empty entries, such as those from consecutive line breaks, produce no output.
                if (string.IsNullOrEmpty(tmp))
                {
                    continue;
                }
                stmp = tmp.Split('|');
                // A line with two parts fills {0} with the first part and {1} with the second. A
                // line without '|' fills {1} with the whole line and leaves {0} empty. A line with
                // three or more parts puts only the first part in {1} and drops the rest. Example:
                // "08:00|Board" becomes Format(template, "08:00", "Board").
                if (stmp.Length == 2)
                    sb.Append(string.Format(template, stmp[0], stmp[1]));
                else if (stmp.Length == 1)
                    sb.Append(string.Format(template, "", stmp[0]));
                else if (stmp.Length > 0)
                    sb.Append(string.Format(template, "", stmp[0]));
            }

            return sb.ToString();
        }

        /// <summary>
        /// 探险推荐的船只制定行程日期
        /// </summary>
        /// <returns></returns>
        public DataTable ListPriceTop(string topDays)
        {
            // Today's date is passed as ToShortDateString text, so its format follows the current
            // culture; "1" is a fixed argument for the DAL.
            return serviceDAL.YachtDAL.ListPriceTop(ShopID, DateTime.Now.ToShortDateString(), topDays, "1");
        }


        /// <summary>
        /// 不分页ListByCatena
        /// </summary>
        /// <param name="catenaID"></param>
        /// <param name="isDown"></param>
        /// <returns></returns>
        public DataTable ListByCatena(string catenaID, string isDown)
        {
            return serviceDAL.YachtDAL.ListByCatena(ShopID, catenaID, isDown);
        }

        /// <summary>
        /// 查询所有的船设施，并判断指定船的设施是否被选中
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable ListFacility(string yachtID)
        {
            // The full facility list and the ship's own list come from two separate queries, and
            // the loop below compares them in memory.
            DataTable dtFacility = serviceDAL.YachtDAL.Facility.List();
            DataTable dtY_Facility = serviceDAL.YachtDAL.Facility.List(yachtID);
            // The column is added without a type, so it is a string column and the 0 or 1 assigned
            // below is stored as "0" or "1".
            dtFacility.Columns.Add("isSelected");

            int isSelected = 0;
            for (int i = 0; i < dtFacility.Rows.Count; i++)
            {
                isSelected = 0;
                foreach (DataRow dr in dtY_Facility.Rows)
                {
                    // Rows match on YFID read through ReadTableField.GetInt; the inner loop stops
                    // at the first match, so the cost is at most all rows times the selected rows.
                    if (ReadTableField.GetInt(dtFacility.Rows[i]["YFID"])
                        == ReadTableField.GetInt(dr["YFID"]))
                    {
                        isSelected = 1;
                        break;
                    }
                }
                dtFacility.Rows[i]["isSelected"] = isSelected;
            }
            return dtFacility;
        }

        /// <summary>
        /// 查询所有的靠泊码头，并判断指定船的靠泊码头是否被选中
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable ListPort(string yachtID, string isDown)
        {
            // Works like ListFacility but keys on YPID, and the ship's ports are also filtered by
            // isDown.
            DataTable dtPort = serviceDAL.YachtDAL.Port.List();
            DataTable dtY_Port = serviceDAL.YachtDAL.Port.List(yachtID, isDown);

            dtPort.Columns.Add("isSelected");

            int isSelected = 0;
            for (int i = 0; i < dtPort.Rows.Count; i++)
            {
                isSelected = 0;
                foreach (DataRow dr in dtY_Port.Rows)
                {
                    if (ReadTableField.GetInt(dtPort.Rows[i]["YPID"])
                        == ReadTableField.GetInt(dr["YPID"]))
                    {
                        isSelected = 1;
                        break;
                    }
                }
                dtPort.Rows[i]["isSelected"] = isSelected;
            }
            return dtPort;
        }

        /// <summary>
        /// 查询已选择的靠泊码头
        /// </summary>
        /// <param name="yachtID"></param>
        /// <param name="isDown">空表示所有</param>
        /// <returns></returns>
        public DataTable ListSelectedPort(string yachtID, string isDown)
        {
            // Returns only the ship's ports, without the full list or the isSelected column that
            // ListPort adds.
            return serviceDAL.YachtDAL.Port.List(yachtID, isDown);
        }

        /// <summary>
        /// 根据月份读出指定XML格式的数据
        /// </summary>
        /// <param name="yachtID"></param>
        /// <param name="month"></param>
        /// <returns></returns>
        public string GetPriceMonth(string yachtID, string month)
        {
            // Validation failures come back as message text in place of the HTML, and both share
            // the string return type.
            if (string.IsNullOrEmpty(yachtID))
            {
                return "yachtID参数为空";
            }
            // The pattern needs a four-digit year, a hyphen and a one- or two-digit month, such as
            // "2010-12" or "2011-3".
            if (!StringOP.ExecuteRegIsMatch(month, @"^\d{4}\-\d{1,2}$"))
            {
                return "month格式错误，月分格式应如：2010-12";
            }
            // Appending "-1" gives the first day of the month; endDate is the first of the next
            // month and serves as the loop's exclusive bound.
            DateTime beginDate = Convert.ToDateTime(month + "-1");
            DateTime endDate = beginDate.AddMonths(1);

            // Dates use the unpadded yyyy-M-d form here and in the loop, so today's date and the
            // Select filter compare the same text.
            string today = DateTime.Now.ToString("yyyy-M-d");
            StringBuilder sbRet = new StringBuilder();
            // DayOfWeek counts Sunday as 0, so a month starting on Tuesday gets two empty <li>
            // cells before day 1, which lines up a Sunday-first grid.
            int dayOfWeek = Convert.ToInt32(beginDate.DayOfWeek);
            for (int i = 0; i < dayOfWeek; i++)
            {
                sbRet.Append("<li></li>");
            }
            DataTable dt = serviceDAL.YachtDAL.Price.ReadPriceMonth(yachtID, month);
            string strFormat = @"<li class=""{0}"" date=""{1}"" data=""{2}"">{3}</li>";
            for (DateTime dtBegin = beginDate; dtBegin < endDate; dtBegin = dtBegin.AddDays(1))
            {
                string date = dtBegin.ToString("yyyy-M-d");
                string style = "selectitem";
                if (date == today)
                {
                    style += " today";
                }
                // Rows whose YDate equals the unpadded date, such as 2010-12-5, are that day's
                // prices; a day without any keeps an empty data attribute and no "have" class.
                DataRow[] drs = dt.Select(string.Format("YDate='{0}'", date));
                string data = string.Empty;
                if (drs.Length > 0)
                {
                    style += " have";
                    data = GetOneDayJsonStr(drs);
                }
                // The class can end up as "selectitem today have", and the cell text is the day of
                // the month starting from 1.
                sbRet.AppendFormat(strFormat, style, date, data, dtBegin.Day);
            }
            return sbRet.ToString();
        }

        /// <summary>
        /// 一天的数据按{ YRID:1,YNID:5,Recommend:0,IsDown:0,Price:3675 } 格式转成字符串
        /// </summary>
        /// <param name="drs"></param>
        /// <returns></returns>
        private string GetOneDayJsonStr(DataRow[] drs)
        {
            // Builds an array such as
            // [{'YRID':'1','YNID':'5','Recommend':'0','IsDown':'0',Price:'3675'}] with
            // single-quoted keys and values, except that the Price key is bare. GetPriceMonth
            // calls it only when at least one row matched.
            StringBuilder sbRet = new StringBuilder("[");
            string formatRoom = "'YRID':'{0}','YNID':'{1}','Recommend':'{2}','IsDown':'{3}',Price:'{4}'";
            for (int i = 0; i < drs.Length; i++)
            {
                // The first object gets no leading comma, and each later one is prefixed with ",".
                if (0 == i)
                {
                    sbRet.Append("{");
                }
                else
                {
                    sbRet.Append(",{");
                }
                // Recommend and IsDown are reduced to '1' or '0' through GetBoolean, while YRID,
                // YNID and Price are written as their raw field values.
                sbRet.AppendFormat(formatRoom, drs[i]["YRID"], drs[i]["YNID"],
                    ReadTableField.GetBoolean(drs[i]["Recommend"]) ? "1" : "0",
                    ReadTableField.GetBoolean(drs[i]["IsDown"]) ? "1" : "0",
                    drs[i]["Price"]);
                sbRet.Append("}");
            }
            sbRet.Append("]");
            return sbRet.ToString();
        }

        /// <summary>
        /// 据系列ID取系列信息
        /// </summary>
        /// <param name="catenaID"></param>
        /// <returns></returns>
        public DataTable ReadCatena(string catenaID)
        {
            return serviceDAL.YachtDAL.Catena.Read(catenaID);
        }

        /// <summary>
        /// 列出系列
        /// </summary>
        /// <returns></returns>
        public DataTable ListCatena()
        {
            return serviceDAL.YachtDAL.Catena.List(ShopID);
        }

        /// <summary>
        /// 据ID取得邮轮信息
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable Read(string yachtID)
        {
            return serviceDAL.YachtDAL.Read(yachtID, ShopID);
        }

        /// <summary>
        /// 据名称取得邮轮信息
        /// </summary>
        /// <param name="yachtName"></param>
        /// <returns></returns>
        public DataTable ReadByName(string yachtName, string siteID)
        {
            // Unlike Read above, which adds ShopID, this lookup takes the siteID from the caller.
            return serviceDAL.YachtDAL.ReadByName(yachtName, siteID);
        }

        /// <summary>
        /// 列出行程
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable ListTravel(string yachtID, string isDown)
        {
            return serviceDAL.YachtDAL.Travel.List(yachtID, isDown);
        }

        /// <summary>
        /// 据国籍ID读取国籍信息
        /// </summary>
        /// <param name="yNID"></param>
        /// <returns></returns>
        public DataTable ReadNationality(string yNID)
        {
            return serviceDAL.YachtDAL.Nationality.Read(yNID);
        }

        /// <summary>
        /// 列出邮轮价格里有的国籍
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable ListNationality(string yachtID)
        {
            return serviceDAL.YachtDAL.Nationality.ListNationality(yachtID);
        }

        /// <summary>
        /// 列出邮轮图片
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable ListPic(string yachtID)
        {
            return serviceDAL.YachtDAL.Pic.List(yachtID);
        }

        /// <summary>
        ///  读取邮轮图片信息
        /// </summary>
        /// <param name="picID"></param>
        /// <returns></returns>
        public DataTable ReadPic(string picID)
        {
            return serviceDAL.YachtDAL.Pic.Read(picID);
        }

        /// <summary>
        ///  读取邮轮房间信息
        /// </summary>
        /// <param name="yRID"></param>
        /// <returns></returns>
        public DataTable ReadRoom(string yRID)
        {
            return serviceDAL.YachtDAL.Room.Read(yRID);
        }

        /// <summary>
        ///  读取邮轮房间信息(最小的价格)
        /// </summary>
        /// <param name="yRID"></param>
        /// <returns></returns>
        public DataTable ReadRoomMinPrice(string yRID)
        {
            return serviceDAL.YachtDAL.Room.ReadRoomMinPrice(yRID);
        }

        /// <summary>
        /// 列出邮轮房间
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable ListRoom(string yachtID)
        {
            return serviceDAL.YachtDAL.Room.List(yachtID);
        }

        /// <summary>
        ///  列出邮轮供应商
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable ListSuppliers(string yachtID)
        {
            return serviceDAL.YachtDAL.ListSuppliers(yachtID);
        }

        /// <summary>
        /// 列出邮轮年度/季节看点
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public string ListSights(string yachtID, string isdown)
        {
            DataTable dt = serviceDAL.YachtDAL.ListSights(yachtID, isdown);

            // Returns the rows serialised by WebUI.ToJson rather than the DataTable itself.
            return WebUI.ToJson(dt);
        }

        /// <summary>
        /// 没有指定系列的推荐
        /// </summary>
        /// <param name="topNum"></param>
        /// <returns></returns>
        public DataTable ListTop(string topNum)
        {
            // An empty catenaID asks the DAL for recommendations not tied to a series.
            return serviceDAL.YachtDAL.ListTop(ShopID, topNum, "");
        }

        /// <summary>
        /// 指定系列的推荐
        /// </summary>
        /// <param name="topNum"></param>
        /// <param name="catenaID"></param>
        /// <returns></returns>
        public DataTable ListTop(string topNum, string catenaID)
        {
            return serviceDAL.YachtDAL.ListTop(ShopID, topNum, catenaID);
        }

        /// <summary>
        /// 显示指定航线三个月内指定天数的最低价格
        /// (天数用“,”隔开)
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="month"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public DataTable ListMonthMinPrice(string lineID, string month, int num)
        {
            // num is the only int parameter in this class and is forwarded unchanged with lineID
            // and month.
            return serviceDAL.YachtDAL.Price.ListMonthMinPrice(lineID, month, num);
        }


    }
}
