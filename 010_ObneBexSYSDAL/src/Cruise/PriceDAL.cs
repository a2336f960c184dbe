/*
 * Maintains the per-date price rows in C_DatePrice, each tied to a line, a departure date and a
 * room. Reads go through ReadPrice, which assembles a SELECT from caller-supplied TOP, WHERE and
 * ORDER BY fragments; ReadPriceMonth builds such a fragment for one calendar month. Writes are
 * built as lists of literal SQL statements, each value placed inside single quotes after EscapeSql
 * doubles its quotes, and the list is handed in one call to DA.ExecuteCommand. Update and
 * UpdatePriceControl both delete the affected rows first and then insert the new ones, so the
 * delete must stay at the head of the list. UpdatePriceControl and CancelPriceControl also set
 * SELRABEXProductID on the L_Line row.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Collections;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Cruise
{
    /// <summary>
    ///邮轮价格数据访问类
    /// </summary>
    public class PriceDAL : BaseDAL
    {
        /// <summary>
        /// 月度价格
        /// </summary>
        /// <param name="lineID">线路ID</param>
        /// <param name="month"></param>
        /// <returns></returns>
        public DataTable ReadPriceMonth(string lineID, string month)
        {
            // Only the year and month of the parsed value are used afterwards; text
            // Convert.ToDateTime cannot parse throws a FormatException.
            DateTime dt = Convert.ToDateTime(month);
            string wherestr = @"([LineID]='{0}') and ([GoOffDate] between '{1}-1 00:00:00' and '{2}-1 00:00:00')";
            // The range runs from day 1 of the month at midnight to day 1 of the next month at
            // midnight; AddMonths(1) carries December into January of the next year, and since
            // BETWEEN is inclusive a departure at exactly that second midnight also matches.
            wherestr = string.Format(wherestr, EscapeSql(lineID), dt.ToString("yyyy-M"), dt.AddMonths(1).ToString("yyyy-M"));
            // A null topNum leaves out the TOP clause, and rows come back in departure-date order.
            return this.ReadPrice(null, wherestr, "[GoOffDate]");
        }
        /// <summary>
        /// 查询价格
        /// </summary>
        /// <param name="topNum"></param>
        /// <param name="whereStr"></param>
        /// <param name="orderbyStr"></param>
        /// <returns></returns>
        public DataTable ReadPrice(string topNum, string whereStr, string orderbyStr)
        {
            // Each fragment is appended as-is, so any value inside whereStr must already be quoted
            // and escaped by the caller, as ReadPriceMonth does; a null or empty fragment drops
            // its clause entirely.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("SELECT");
            if (!string.IsNullOrEmpty(topNum))
            {
                sbSql.AppendFormat(" top {0}", topNum);
            }
            sbSql.Append(" [GoOffDate],[Price],[Cost],[RemainNum],[RoomID],[LineID],[IsSpecials],MarketPrice FROM [C_DatePrice]");
            if (!string.IsNullOrEmpty(whereStr))
            {
                sbSql.AppendFormat(" where {0}", whereStr);
            }
            if (!string.IsNullOrEmpty(orderbyStr))
            {
                sbSql.AppendFormat(" order by {0}", orderbyStr);
            }

            return DA.GetDataTable(sbSql.ToString());
        }
        public string Update(NameValueCollection values)
        {
            // "date" and "RoomIDs" are comma-separated lists; a missing key gives null and Split
            // then throws a NullReferenceException.
            string[] dates = values["date"].Split(',');
            string[] roomIDs = values["RoomIDs"].Split(',');
            ArrayList sqlLists = new ArrayList();
            // Every row of the line on the listed dates is deleted, for all rooms, not only those
            // in RoomIDs; the escaped list "a,b" becomes IN ('a','b') once each comma is replaced.
            sqlLists.Add(string.Format("delete [C_DatePrice] WHERE ([LineID]='{0}') and (GoOffDate IN ('{1}'));", EscapeSql(values["LineID"]), EscapeSql(values["date"]).Replace(",","','")));

            string scriptSQL = @"INSERT INTO [C_DatePrice]([GoOffDate],[Price],[Cost],[RemainNum],[RoomID],LineID,IsSpecials,MarketPrice)VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}');";
            string price = string.Empty;
            string cost = string.Empty;
            string remainNum = string.Empty;
            string isSpecials = string.Empty;
            string marketPrice = string.Empty; 
            // Each room reads keys suffixed with its ID, so room 7 uses Price_7, Cost_7,
            // RemainNum_7, MarketPrice_7 and IsSpecials_7; a missing market price becomes "0" and
            // any non-empty IsSpecials value becomes "1".
            foreach (string roomID in roomIDs)
            {
                marketPrice = values["MarketPrice_" + roomID];
                marketPrice = string.IsNullOrEmpty(marketPrice) ? "0" : marketPrice;
                price = values["Price_" + roomID];
                cost = values["Cost_" + roomID];
                remainNum = values["RemainNum_" + roomID];
                isSpecials = string.IsNullOrEmpty(values["IsSpecials_" + roomID]) ? "0" : "1";
                // Returning here happens before the list is executed, so not even the delete runs
                // when one room lacks a price or a remaining count.
                if (string.IsNullOrEmpty(price) || string.IsNullOrEmpty(remainNum) || string.IsNullOrEmpty(isSpecials))
                {
                    return "price/remainNum/isSpecials参数为空";
                }
                // Every room gets one INSERT per date, so 2 rooms and 3 dates add 6 inserts after
                // the delete.
                foreach (var date in dates)
                {
                    sqlLists.Add(string.Format(scriptSQL, EscapeSql(date), EscapeSql(price), EscapeSql(cost), EscapeSql(remainNum), EscapeSql(roomID), EscapeSql(values["LineID"]), isSpecials, EscapeSql(marketPrice)));
                }
            }
            // Success is reported as the string "True" and failure as a message, so callers must
            // compare text.
            if (DA.ExecuteCommand(sqlLists))
            {
                return "True";
            }
            return "保存失败";
        }

        public bool UpdatePriceControl(string lineID,string delRoomIDs, DataTable priceDT, string productID, string updateTime)
        {
            ArrayList sqlLists = new ArrayList();
            // All price rows of the line are deleted whatever their date, and priceDT then
            // supplies the full new set; it needs columns GoOffDate, MarketPrice, Price, Cost,
            // RoomID and IsSpecials.
            sqlLists.Add(string.Format("delete [C_DatePrice] WHERE ([LineID]='{0}');", EscapeSql(lineID)));

            string scriptSQL = @"INSERT INTO [C_DatePrice]([GoOffDate],[Price],[Cost],[RemainNum],[RoomID],LineID,IsSpecials,MarketPrice)VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}');";
            string price = string.Empty;
            string cost = string.Empty;
            string remainNum = string.Empty;
            string isSpecials = string.Empty;
            string marketPrice = string.Empty;

            string goOffDate;
            foreach (DataRow dr in priceDT.Rows)
            {
                goOffDate = ReadTableField.GetString(dr["GoOffDate"]);
                marketPrice = ReadTableField.GetString(dr["MarketPrice"]);
                price = ReadTableField.GetString(dr["Price"]);
                cost = ReadTableField.GetString(dr["Cost"]);
                string roomID = ReadTableField.GetString(dr["RoomID"]);
                isSpecials = ReadTableField.GetString(dr["IsSpecials"]);
                sqlLists.Add(string.Format(scriptSQL, EscapeSql(goOffDate), EscapeSql(price), EscapeSql(cost), EscapeSql(remainNum), EscapeSql(roomID), EscapeSql(lineID), EscapeSql(isSpecials), EscapeSql(marketPrice)));
            }

            if (!string.IsNullOrEmpty(delRoomIDs))
            {
                // delRoomIDs is a comma list whose rooms are also removed from L_Degree, e.g.
                // "4,5" gives in('4','5').
                sqlLists.Add("delete from L_Degree where RoomID in('" + EscapeSql(delRoomIDs).Replace(",", "','") + "')");
            }

            // The product ID and update time are written to the line last, in the same statement
            // list as the price rows.
            sqlLists.Add(string.Format("update L_Line set SELRABEXProductID='{0}',SELRABEXUpdateTime='{1}' where lineID='{2}'", EscapeSql(productID), EscapeSql(updateTime), EscapeSql(lineID)));
            return DA.ExecuteCommand(sqlLists);
        }

        public int CancelPriceControl(string lineID)
        {
            // Only SELRABEXProductID is reset, to 0; SELRABEXUpdateTime keeps its last value.
            string strSql = "update L_Line set SELRABEXProductID=0 where lineID=@lineID";
            return DA.ExecuteCommand(strSql, CommandType.Text, new DbParameter[] { DA.CreateParameter("@lineID", "", lineID) });
        }

        public int Delete(string lineID,string goOffDateS)
        {
            //30天前的数据也清除
            string strSql = "delete [C_DatePrice] WHERE (([LineID]='{0}') and (GoOffDate IN ('{1}'))) or ([GoOffDate]  < DATEADD(dd,-30,getdate()));";
            // The age clause sits outside the lineID test in the OR, so each call purges old rows
            // of every line, not only this one.
            strSql = string.Format(strSql, EscapeSql(lineID), EscapeSql(goOffDateS).Replace(",","','"));
            return DA.ExecuteCommand(strSql);
        }

        /// <summary>
        /// Null becomes an empty string and each ' is doubled, so it's becomes it''s; the result is
        /// meant only for a value placed between single quotes.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }
    }
}
