/*
 * Business logic for yachts and their related data: series (catena), star grades, message tags,
 * rooms, nationalities, facilities, ports, pictures, daily itinerary and per-date prices. Most
 * calls are passed to YachtDAL or one of its sub-objects. Write methods return "True" on success
 * or a message, which is often an exception's Message. The series list, the paging query and the
 * saved yacht and series rows all use the current ShopID from BaseBLL. GetPriceMonth renders a
 * month calendar as HTML list items, with each day's prices embedded as text built by
 * GetOneDayJsonStr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Collections.Specialized;
using Obrobex.DBUtility;
using ReadTableField = Obrobex.DBUtility.ReadTableField;
using Obrobex.Function;
using ObneBex.SYS.DAL;
using ObneBex.SYS.DAL.Yacht;
using ObneBex.SYS.Config;

namespace ObneBex.SYS.BLL.Yacht
{
    public class YachtBLL : BaseBLL
    {
        /// <summary>
        /// One DAL instance per YachtBLL. Its Catena, Star, Room, Nationality, Facility, Port, Pic,
        /// Travel and Price members serve the sections below.
        /// </summary>
        private YachtDAL yachtDAL = ClassFactory.GetYachtDAL();


        #region 系列
        /// <summary>
        /// 根据catenaID获取CatenaName
        /// </summary>
        /// <param name="catenaID"></param>
        /// <returns></returns>
        public string GetCatenaName(string catenaID)
        {
            // An empty ID gives an empty name without a query.
            if (string.IsNullOrEmpty(catenaID))
            {
                return "";
            }
            return yachtDAL.Catena.GetCatenaName(catenaID);
        }

        /// <summary>
        /// 获取系列的select的option
        /// </summary>
        /// <param name="selectedID"></param>
        /// <returns></returns>
        public string GetCatenaOption(string selectedID)
        {
            // An empty selection becomes "0" before the options are built from the current shop's
            // series.
            if (string.IsNullOrEmpty(selectedID)) { selectedID = "0"; }
            return Obrobex.Function.WebUI.GetOption(selectedID, "CatenaID", "CatenaName", yachtDAL.Catena.List(ShopID));
        }

        public string DeleteCatena(string catenaID)
        {
            if (string.IsNullOrEmpty(catenaID)) { return "catenaID不能为空"; }
            try
            {
                // A series that still has yachts is refused, so yachts must be deleted first.
                if (yachtDAL.Catena.CountYacht(catenaID) > 0)
                {
                    return "请先删除本系列下的游船";
                }
                // A delete count of 0 is reported as failure.
                if (yachtDAL.Catena.Delete(catenaID) > 0)
                {
                    return "True";
                }
                else
                {
                    return "删除失败";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 保存系列
        /// </summary>
        /// <param name="catenaID">传入0，则新增，其它值为更新</param>
        /// <param name="values">其中OrderID键可以不存在，内部会增加，但不为True，不会增加</param>
        /// <returns></returns>
        public string SaveCatena(ref string catenaID, NameValueCollection values)
        {
            // The required-value check and the insert/update choice both read the "catenaID" key
            // of values; "0" means insert.
            if (string.IsNullOrEmpty(values["catenaID"]))
            {
                return "catenaID参数不能为";
            }
            try
            {
                NameValueCollection nv = new NameValueCollection(values);
                // The copy gets OrderID "0" when none is given, and its ShopID is overwritten with
                // the current shop.
                nv["OrderID"] = string.IsNullOrEmpty(values["OrderID"]) ? "0" : values["OrderID"];
                nv["ShopID"] = ShopID;
                if ("0" == values["catenaID"])
                {
                    yachtDAL.Catena.Insert(nv);
                }
                else
                {
                    yachtDAL.Catena.Update(nv);
                }

                // "True" is returned whenever the insert or update does not throw; the DAL results
                // are not checked.
                return "True";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 根据目录获取系列数据
        /// </summary>
        /// <param name="catenaDir"></param>
        /// <returns></returns>
        public DataTable ReadCatenaByDir(string catenaDir)
        {
            return yachtDAL.Catena.ReadByDir(catenaDir);
        }
        #endregion

        /// <summary>
        /// 根据系列查询游船
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="catenaID"></param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string catenaID)
        {
            // An empty starID means no grade filter is added.
            return this.ListPage(pageSize, pageIndex, catenaID, "");
        }

        /// <summary>
        /// 根据等级系列查询游船
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="catenaID"></param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string catenaID, string starID)
        {
            // Pages over a join of yachts, series and star grades, returning the yacht columns
            // plus CatenaName and StarName.
            PaginationSqlParameterModel model = new PaginationSqlParameterModel();
            model.TableName = "[Y_Yacht] y,Y_Catena c,Y_Star s";
            model.PrimaryKeyField = "";
            model.ReturnFieldLists = "y.[YachtID],y.[YachtName],y.[CatenaID],y.[PicUrl],y.[StarID],y.[Tonnage],y.[Decks],y.[Length],y.description,y.[Width],y.[DecorationT],y.[FullSize],y.[UpstreamTime],y.[DownstreamTime],y.[OrderID],y.[Recommend],c.CatenaName,s.StarName ";
            // Higher OrderID comes first, with newer YachtID breaking ties.
            model.SortFieldLists = " y.[OrderID] desc,y.[YachtID] desc";
            model.PageSize = pageSize;
            model.PageIndex = pageIndex;
            model.IsTotalPage = "";
            StringBuilder where = new StringBuilder();
            where.Append("(y.CatenaID=c.CatenaID) and y.StarID=s.StarID and y.ShopID='" + ShopID + "'");
            // TryParse leaves 0 when the text is not a number, so "abc" adds "and
            // (y.[CatenaID]=0)" rather than failing. Only an integer is placed in the clause.
            if (!string.IsNullOrEmpty(catenaID))
            {
                int catena;
                int.TryParse(catenaID, out catena);
                where.AppendFormat(" and (y.[CatenaID]={0})", catena);
            }
            // The grade filter follows the same rule: a non-numeric starID filters on 0.
            if (!string.IsNullOrEmpty(starID))
            {
                int star;
                int.TryParse(starID, out star);
                where.AppendFormat(" and (y.[starID]={0})", star);
            }
            model.WhereClause = where.ToString();

            return yachtDAL.PaginationReadTable(model);
        }

        #region 游船等级
        /// <summary>
        /// 通过等级ID获取等级名称
        /// </summary>
        /// <param name="starID"></param>
        /// <returns></returns>
        public string GetStarName(string starID)
        {
            // An empty ID gives an empty name without a query.
            if (string.IsNullOrEmpty(starID))
            {
                return "";
            }
            return yachtDAL.Star.GetStarName(starID);
        }

        /// <summary>
        ///获取等级的select中的option
        /// </summary>
        /// <param name="selectedID"></param>
        /// <returns></returns>
        public string GetStarOption(string selectedID)
        {
            // An empty selection becomes "0". Unlike the series options, the grade list is not
            // filtered by shop.
            if (string.IsNullOrEmpty(selectedID)) selectedID = "0";
            return Obrobex.Function.WebUI.GetOption(selectedID, "starID", "StarName", yachtDAL.Star.List());
        }
        #endregion

        #region 留言模板
        /// <summary>
        /// A missing yacht ID is replaced with "0" before querying the tags.
        /// </summary>
        public DataTable ListTag(string yachtID, string isDown)
        {
            yachtID = string.IsNullOrEmpty(yachtID) ? "0" : yachtID;
            return yachtDAL.ListTag(yachtID, isDown);
        }
        #endregion

        public string Save(ref string yachtID, NameValueCollection values)
        {
            // Both yachtID and YachtName must be present, and "0" for yachtID means insert.
            if (string.IsNullOrEmpty(values["yachtID"]) || string.IsNullOrEmpty(values["YachtName"]))
            { return "yachtID/YachtName参数不能为"; }
            try
            {
                NameValueCollection nv = new NameValueCollection(values);
                // Any non-empty Recommend value, such as "on", is stored as "1"; absent or empty
                // is stored as "0".
                nv["Recommend"] = string.IsNullOrEmpty(values["Recommend"]) ? "0" : "1";
                nv["ShopID"] = ShopID;
                if ("0" == values["yachtID"])
                {
                    // The ID from the insert or update is written back through the ref parameter
                    // and used by the steps below.
                    yachtID = yachtDAL.Insert(nv);
                }
                else
                {
                    yachtID = yachtDAL.Update(nv);
                }
                string res = string.Empty;
                // Up-direction tags ("0"), down-direction tags ("1") and suppliers are saved in
                // that order. The first result other than "True" is returned at once, and the
                // earlier steps are not undone here.
                res = this.UpdateTags(yachtID, values["UpSightsIDs"], "0");
                if ("True" != res) { return res; }
                res = this.UpdateTags(yachtID, values["DownSightsIDs"], "1");
                if ("True" != res) { return res; }
                res = yachtDAL.UpdateSuppliers(yachtID, values["SID"]);
                if ("True" != res) { return res; }

                return "True";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Turns the DAL's bool into "True" or a message, and returns an exception's Message
        /// instead of throwing.
        /// </summary>
        private string UpdateTags(string yachtID, string TagIDs, string isDown)
        {
            try
            {
                if (yachtDAL.UpdateTags(yachtID, TagIDs, isDown))
                {
                    return "True";
                }
                else
                {
                    return "更新留言Tag失败";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public string Delete(string yachtID)
        {
            if (string.IsNullOrEmpty(yachtID)) { return "yachtID不能为空"; }
            // The delete only proceeds when UserIsContainRole accepts the given role list for the
            // current user.
            if (!ServiceBLL.WebSafe.UserIsContainRole("36|37|42"))
            {
                return "只有部门主管才能删除游船！";
            }
            // After a successful delete AnalysisBLL.Save is called. This method has no try, so DAL
            // exceptions reach the caller.
            if (yachtDAL.Delete(yachtID))
            {
                ServiceBLL.AnalysisBLL.Save("sc", "sx");
                return "True";
            }
            else
            {
                return "删除失败";
            }
        }

        public string DeleteRoom(string yRID)
        {
            if (string.IsNullOrEmpty(yRID)) { return "yRID不能为空"; }
            try
            {
                // The DAL's bool decides between "True" and the failure message.
                if (yachtDAL.Room.Delete(yRID))
                {
                    return "True";
                }
                else
                {
                    return "删除失败";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public string SaveRoom(ref string yRID, NameValueCollection values)
        {
            // yRID, YachtID and YRName are required, and "0" for yRID means insert.
            if (string.IsNullOrEmpty(values["yRID"]) || string.IsNullOrEmpty(values["YachtID"]) || string.IsNullOrEmpty(values["YRName"]))
            { return "yRID/YachtID/YRName参数不能为"; }
            try
            {
                // Any non-empty IsBase becomes "1", otherwise "0".
                string Base = string.IsNullOrEmpty(values["IsBase"]) ? "0" : "1";
                string res = string.Empty;
                if ("0" == values["yRID"])
                {
                    // The collection goes to the DAL as received. The resulting room ID is written
                    // back through the ref parameter.
                    yRID = yachtDAL.Room.Insert(values);
                }
                else
                {
                    yRID = yachtDAL.Room.Update(values);
                }

                // The base-room flag is set after saving, using the saved room ID. Its result
                // alone decides the returned string.
                if (yachtDAL.Room.SetBaseRoom(yRID, values["YachtID"], Base))
                {
                    return "True";
                }
                else
                {
                    return "设置基本房型失败";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public string DeleteNationality(string yNID)
        {
            if (string.IsNullOrEmpty(yNID)) { return "yNID不能为空"; }
            try
            {
                if (yachtDAL.Nationality.Delete(yNID))
                {
                    return "True";
                }
                else
                {
                    return "删除失败";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public string SaveNationality(ref string yNID, NameValueCollection values)
        {
            // Same flow as SaveRoom: validate, insert on "0" or update, then set the base flag for
            // the saved nationality.
            if (string.IsNullOrEmpty(values["yNID"]) || string.IsNullOrEmpty(values["YachtID"]) || string.IsNullOrEmpty(values["YPNName"]))
            { return "yNID/YachtID/YPNName参数不能为"; }
            try
            {
                string Base = string.IsNullOrEmpty(values["IsBase"]) ? "0" : "1";
                if ("0" == values["yNID"])
                {
                    yNID = yachtDAL.Nationality.Insert(values);
                }
                else
                {
                    yNID = yachtDAL.Nationality.Update(values);
                }

                // The base-nationality flag uses the ID returned by the insert or update.
                if (yachtDAL.Nationality.SetBaseNationality(yNID, values["YachtID"], Base))
                {
                    return "True";
                }
                else
                {
                    return "设置基本国籍失败";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        #region  公共设施
        /// <summary>
        /// Returns every facility with an added isSelected column: 1 when the yacht has that YFID,
        /// 0 otherwise. For example, with all facility IDs 1, 2, 3 and saved ID 2, the result is 0,
        /// 1, 0.
        /// </summary>
        public DataTable ListFacility(string yachtID)
        {
            DataTable dt = yachtDAL.Facility.List();
            DataTable saveDt = yachtDAL.Facility.List(yachtID);

            // The column is added with no type given, so it is a string column and holds "1" or
            // "0".
            dt.Columns.Add("isSelected");

            int selectedInt = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                selectedInt = 0;
                // Linear scan of the yacht's facilities for each facility row; the first match
                // ends the scan.
                foreach (DataRow dr in saveDt.Rows)
                {
                    if (ReadTableField.GetInt(dt.Rows[i]["YFID"]) == ReadTableField.GetInt(dr["YFID"]))
                    {
                        selectedInt = 1;
                        break;
                    }
                }
                dt.Rows[i]["isSelected"] = selectedInt;
            }
            return dt;
        }

        public string SaveFacility(NameValueCollection values)
        {
            if (string.IsNullOrEmpty(values["YachtID"]))
            {
                return "YachtID不能为空";
            }
            try
            {
                // The whole collection goes to the DAL; only YachtID is checked here.
                if (yachtDAL.Facility.Update(values))
                {
                    return "True";
                }
                else
                {
                    return "保存公共设施港口";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        #endregion

        public string SavePic(ref string picID, NameValueCollection values)
        {
            // PicID, YachtID and PicName are required. A picID of "0" inserts, and any other value
            // updates.
            if (string.IsNullOrEmpty(values["PicID"]) || string.IsNullOrEmpty(values["YachtID"]) || string.IsNullOrEmpty(values["PicName"]))
            {
                return "PicID/YachtID/PicName参数不能为";
            }
            try
            {
                if ("0" == values["picID"])
                {
                    yachtDAL.Pic.Insert(values);
                }
                else
                {
                    yachtDAL.Pic.Update(values);
                }
                // "True" is returned whenever the insert or update does not throw.
                return "True";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public string DelPic(string picID)
        {
            if (string.IsNullOrEmpty(picID))
            {
                return "picID不能为空";
            }
            try
            {
                // Any count of 0 or more is treated as success, so deleting a missing picture
                // still returns "True".
                if (yachtDAL.Pic.Delete(picID) >= 0)
                {
                    return "True";
                }
                else
                {
                    return "删除失败";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Same marking as ListFacility, but for ports, matched on YPID and limited to the given
        /// direction (isDown).
        /// </summary>
        public DataTable ListPort(string yachtID, string isDown)
        {
            DataTable dt = yachtDAL.Port.List();
            DataTable saveDt = yachtDAL.Port.List(yachtID, isDown);

            // The column is added with no type given, so it is a string column holding "1" or "0".
            dt.Columns.Add("isSelected");

            int selectedInt = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                selectedInt = 0;
                foreach (DataRow dr in saveDt.Rows)
                {
                    if (ReadTableField.GetInt(dt.Rows[i]["YPID"]) == ReadTableField.GetInt(dr["YPID"]))
                    {
                        selectedInt = 1;
                        break;
                    }
                }
                dt.Rows[i]["isSelected"] = selectedInt;
            }
            return dt;
        }

        public string SavePort(NameValueCollection values)
        {
            // Both the yacht and the direction are required, because ports are saved per
            // direction.
            if (string.IsNullOrEmpty(values["YachtID"]) || string.IsNullOrEmpty(values["isDown"]))
            {
                return "YachtID/isDown不能为空";
            }
            try
            {
                if (yachtDAL.Port.Update(values))
                {
                    return "True";
                }
                else
                {
                    return "保存港口失败";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public string SaveTravel(NameValueCollection values)
        {
            if (string.IsNullOrEmpty(values["YachtID"]) || string.IsNullOrEmpty(values["isDown"]))
            {
                return "YachtID/isDown不能为空";
            }
            try
            {
                // Doing and Dinner are comma lists paired by position. A missing key makes Split
                // throw, and the catch returns the message.
                string[] Doing = values["Doing"].Split(',');
                string[] Dinner = values["Dinner"].Split(',');
                // The lists must have the same length. When they differ, nothing is deleted or
                // written.
                if (Doing.Length == Dinner.Length)
                {
                    // The existing itinerary for this yacht and direction is removed first, then
                    // rewritten one day at a time. Days are numbered from 1, so "a,b,c" with
                    // "x,y,z" produces days 1, 2 and 3.
                    yachtDAL.Travel.Delete(values["YachtID"], values["isDown"]);
                    for (int i = 0; i < Doing.Length; i++)
                    {
                        yachtDAL.Travel.UpdateJourneyOneDay(values["YachtID"], (i + 1).ToString(), Doing[i], Dinner[i], values["isDown"]);
                    }
                    return "True";
                }
                else
                {
                    return "行程数据丢失";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        #region 价格
        /// <summary>
        /// 获取时段价格表的字符串形式
        /// </summary>
        /// <param name="yachtID">游船ID</param>
        /// <param name="month">年月，如：2010－12</param>
        /// <returns></returns>
        public string GetPriceMonth(string yachtID, string month)
        {
            if (string.IsNullOrEmpty(yachtID))
            {
                return "yachtID参数为空";
            }
            // month must be a four-digit year, a dash and a one- or two-digit month, such as
            // "2010-12" or "2010-5".
            if (!StringOP.ExecuteRegIsMatch(month, @"^\d{4}\-\d{1,2}$"))
            {
                return "month格式错误，月分格式应如：2010-12";
            }
            // The range runs from day 1 up to, but not including, the first day of the next month.
            DateTime firstDay = Convert.ToDateTime(month + "-1");
            DateTime lastDay = firstDay.AddMonths(1);
            DateTime today = DateTime.Now;
            // Uses "yyyy-M-d" with no leading zeros, the same format used for each cell's date and
            // for the YDate lookup.
            string todayStr = today.ToString("yyyy-M-d");
            StringBuilder sb = new StringBuilder();
            // DayOfWeek counts Sunday as 0, so a month starting on a Wednesday gets 3 empty cells
            // before day 1.
            int firstDayOfWeek = Convert.ToInt32(firstDay.DayOfWeek);
            for (int i = 0; i < firstDayOfWeek; i++)
            {
                sb.Append("<li></li>");
            }
            DataTable dt = yachtDAL.Price.ReadPriceMonth(yachtID, month);
            const string liStr = "<li class=\"{0}\" date=\"{1}\" data=\"{2}\">{3}{4}</li>";
            for (DateTime t = firstDay; t < lastDay; t = t.AddDays(1.0))
            {
                string tStr = t.ToString("yyyy-M-d");
                string hasClass = "selectitem";
                if (tStr == todayStr)
                {
                    hasClass = hasClass + " today";
                }
                // Selects the month's price rows whose YDate equals this day.
                DataRow[] drs = dt.Select(string.Format("YDate='{0}'", tStr));
                string xStr = string.Empty;
                if (drs.Length > 0)
                {
                    // Days with prices get the "have" class and carry their price rows in the data
                    // attribute.
                    hasClass = hasClass + " have";
                    xStr = GetOneDayJsonStr(drs);
                }
                string isDown = "";
                if (drs.Length > 0)
                {
                    // GetBooleanT1Row reads the isdown flag from the matched rows: true gives the
                    // 下 marker and false gives 上.
                    if (ReadTableField.GetBooleanT1Row(drs, "isdown")) { isDown = "<sup>下</sup>"; }
                    else { isDown = "<sup>上</sup>"; }
                }
                // Each cell carries the classes, the date string, the price data and the day
                // number, followed by the marker.
                sb.AppendFormat(liStr, new object[] { hasClass, tStr, xStr, t.Day, isDown });
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds a bracketed list with one object per row, for example "[{...},{...}]". Keys are
        /// single-quoted, except Price, which is unquoted.
        /// </summary>
        private string GetOneDayJsonStr(DataRow[] drs)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            string jsonStr = "'YRID':'{0}','YNID':'{1}','Recommend':'{2}','IsDown':'{3}',Price:'{4}'";
            for (int i = 0; i < drs.Length; i++)
            {
                // A comma goes before every object after the first.
                if (0 == i)
                {
                    sb.Append("{");
                }
                else
                {
                    sb.Append(",{");
                }
                // Recommend and IsDown are written as "1" or "0", while YRID, YNID and Price are
                // written as stored.
                sb.AppendFormat(jsonStr, drs[i]["YRID"]
                                         , drs[i]["YNID"]
                                         , ReadTableField.GetBoolean(drs[i]["Recommend"]) ? "1" : "0"
                                         , ReadTableField.GetBoolean(drs[i]["IsDown"]) ? "1" : "0"
                                         , drs[i]["Price"]);
                sb.Append("}");
            }
            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// 保存游船价格
        /// </summary>
        /// <param name="values">包含的参数
        /// yachtid,游船ID
        /// IsDown,是否下水游船
        /// date,批量保存的日期，如：2012-5-13,2012-8-12
        /// price,房型价格|房型价格，如：1,1,1500,0|2,1,1300,0</param>
        /// <returns></returns>
        public string SavePrice(NameValueCollection values)
        {
            // yachtID, IsDown, date and price are all required. date is a comma list of days, and
            // price is groups separated by "|", each group holding comma-separated fields.
            if (string.IsNullOrEmpty(values["yachtID"])
                || string.IsNullOrEmpty(values["IsDown"])
                || string.IsNullOrEmpty(values["date"])
                || string.IsNullOrEmpty(values["price"]))
            {
                return "yachtID/IsDown/date/price参数为空";
            }
            try
            {
                string[] da = values["date"].Split(',');
                string[] p = values["price"].Split('|');
                foreach (string d in da)
                {
                    foreach (string xp in p)
                    {
                        // A price group with fewer than 4 fields rejects the whole request before
                        // anything is saved. For example, "1,1,1500" fails and "1,1,1500,0"
                        // passes. The dates are not parsed here.
                        string[] xd = xp.Split(',');
                        if (xd.Length < 4)
                        {
                            return "价格参数不完整";
                        }
                    }
                }
                // The DAL receives the full collection and applies the dates and groups itself.
                if (yachtDAL.Price.Update(values))
                {
                    return "True";
                }
                else
                {
                    return "保存失败";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 删除时段价格
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string DeletePrice(NameValueCollection values)
        {
            // Both the yacht and the dates are required.
            if (string.IsNullOrEmpty(values["yachtID"])
                || string.IsNullOrEmpty(values["date"]))
            {
                return "yachtID/date参数为空";
            }
            try
            {
                // Success needs at least one deleted row.
                if (yachtDAL.Price.Delete(values) > 0)
                {
                    return "True";
                }
                else
                {
                    return "删除失败";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        #endregion

        /// <summary>
        /// Reads one series by ID, with no shop filter.
        /// </summary>
        public DataTable ReadCatena(string catenaID)
        {
            return yachtDAL.Catena.Read(catenaID);
        }

        /// <summary>
        /// 获取本店的系列数据
        /// </summary>
        /// <returns></returns>
        public DataTable ListCatena()
        {
            // Lists only the current shop's series.
            return yachtDAL.Catena.List(this.ShopID);
        }

        public DataTable Read(string yachtID)
        {
            return yachtDAL.Read(yachtID);
        }

        /// <summary>
        /// Returns the itinerary for one yacht and one direction.
        /// </summary>
        public DataTable ListTravel(string yachtID, string isDown)
        {
            return yachtDAL.Travel.List(yachtID, isDown);
        }

        public DataTable ReadNationality(string yNID)
        {
            return yachtDAL.Nationality.Read(yNID);
        }

        public DataTable ListNationality(string yachtID)
        {
            // Returns the nationality rows of one yacht.
            return yachtDAL.Nationality.ListNationality(yachtID);
        }

        public DataTable ListPic(string yachtID)
        {
            return yachtDAL.Pic.List(yachtID);
        }

        public DataTable ReadPic(string picID)
        {
            return yachtDAL.Pic.Read(picID);
        }

        public DataTable ReadRoom(string yRID)
        {
            return yachtDAL.Room.Read(yRID);
        }

        /// <summary>
        /// Returns the room types of one yacht.
        /// </summary>
        public DataTable ListRoom(string yachtID)
        {
            return yachtDAL.Room.List(yachtID);
        }

        /// <summary>
        /// Returns the suppliers linked to the yacht by Save.
        /// </summary>
        public DataTable ListSuppliers(string yachtID)
        {
            return this.yachtDAL.ListSuppliers(yachtID);
        }

    }
}
