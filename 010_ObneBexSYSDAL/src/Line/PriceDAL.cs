/*
 * Maintains per-date prices in L_DatePrice for a line and its degrees, plus the SELRABEX product
 * fields on L_Line. ReadPriceMonth turns a month into a date range and delegates to ReadPrice,
 * which assembles the SELECT from optional top, where and order parts. Update and
 * UpdatePriceControl first queue a delete of the affected rows, then one INSERT per degree and
 * date or per DataTable row, and run the whole list in a single DA.ExecuteCommand call. Text
 * values placed into SQL go through Escape, which doubles single quotes.
 */
using System;
using System.Text;
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using Obrobex.DBUtility;
using ObneBex.SYS.Config;
using System.Data.Common;
using Obrobex;

namespace ObneBex.SYS.DAL.Line
{
    public class PriceDAL : BaseDAL
    {
        public DataTable ReadPriceMonth(string lineID, string month)
        {
            // month must parse with Convert.ToDateTime; its day and time are dropped by the yyyy-M
            // format below.
            DateTime dt = Convert.ToDateTime(month);
            string whereStr = @"([LineID]={0}) and ([GoOffDate] between '{1}-1 00:00:00' and '{2}-1 00:00:00')";
            // Produces year-month text without leading zeros, followed by -1: a March value gives
            // ...-3-1 to ...-4-1, and December rolls over to January of the next year through
            // AddMonths. Because BETWEEN is inclusive, a row dated exactly at midnight on the
            // first of the next month also matches.
            whereStr = string.Format(whereStr, long.Parse(lineID), dt.ToString("yyyy-M"),dt.AddMonths(1).ToString("yyyy-M"));
            return ReadPrice(null, whereStr, "[GoOffDate]");
        }

        /// <summary>
        /// topNum, whereStr and orderbyStr are inserted verbatim, so each must already be valid
        /// SQL. A null or empty part is left out.
        /// </summary>
        public DataTable ReadPrice(string topNum, string whereStr, string orderbyStr)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT");
            if (!string.IsNullOrEmpty(topNum))
            {
                sql.AppendFormat(" top {0}", topNum);
            }
            sql.Append(" [GoOffDate],[Price],[Cost],[RemainNum],[DegreeID],[LineID],[IsSpecials],MarketPrice FROM [L_DatePrice]");
            if (!string.IsNullOrEmpty(whereStr))
            {
                sql.AppendFormat(" where {0}", whereStr);
            }
            if (!string.IsNullOrEmpty(orderbyStr))
            {
                sql.AppendFormat(" order by {0}", orderbyStr);
            }
            return DA.GetDataTable(sql.ToString());
        }

        public string Update(NameValueCollection values)
        {
            // Both keys hold comma-separated lists. A missing key gives null, and Split then
            // throws before anything is queued.
            string[] dates = values["date"].Split(',');
            string[] degreeIDs = values["degreeIDs"].Split(',');
            ArrayList sqlList = new ArrayList();
            // Replacing commas with ',' turns "a,b" into the IN list 'a','b', so only the listed
            // dates of this line are cleared before they are reinserted.
            sqlList.Add(string.Format("delete [L_DatePrice] WHERE ([LineID]='{0}') and (GoOffDate IN ('{1}'));", Escape(values["LineID"]), Escape(values["date"]).Replace(",", "','")));
            string sql = "INSERT INTO [L_DatePrice]([GoOffDate],[Price],[Cost],[RemainNum],[DegreeID],LineID,IsSpecials,MarketPrice)VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}');";
            string price = string.Empty;
            string cost = string.Empty;
            string remainNum = string.Empty;
            string isSpecials = string.Empty;
            string marketPrice = string.Empty;
            // Each degree reads its own Price_, Cost_, RemainNum_, MarketPrice_ and IsSpecials_
            // keys, suffixed with its id. For degrees "5,6" and two dates, one delete and four
            // inserts are queued.
            foreach (string degreeID in degreeIDs)
            {
                marketPrice = values["MarketPrice_" + degreeID];
                marketPrice = string.IsNullOrEmpty(marketPrice) ? "0" : marketPrice;
                price = values["Price_" + degreeID];
                cost = values["Cost_" + degreeID];
                remainNum = values["RemainNum_" + degreeID];
                // Any non-empty IsSpecials_ value counts as "1", and an absent one as "0".
                isSpecials = string.IsNullOrEmpty(values["IsSpecials_" + degreeID]) ? "0" : "1";
                if ((string.IsNullOrEmpty(price)) || (string.IsNullOrEmpty(remainNum)) || (string.IsNullOrEmpty(isSpecials)))
                {
                    // Returns before DA.ExecuteCommand runs, so nothing queued so far is executed,
                    // including the delete.
                    return "price/remainNum/isSpecials参数为空";

                }
                foreach (string goOffDate in dates)
                {
                    sqlList.Add(string.Format(sql, Escape(goOffDate), Escape(price), Escape(cost), Escape(remainNum), Escape(degreeID), Escape(values["LineID"]), Escape(isSpecials),Escape(marketPrice)));
                }
            }
            // Success is reported as the string "True"; any other return value is a message.
            if (DA.ExecuteCommand(sqlList)) return "True";
            return "保存失败";
        }

        public bool UpdatePriceControl(string lineID, string delDegreeIDs, DataTable priceDT, string productID, string updateTime)
        {
            ArrayList sqlList = new ArrayList();
            // Clears every price row of the line, not just some dates, and then rebuilds them from
            // priceDT.
            sqlList.Add(string.Format("delete [L_DatePrice] WHERE ([LineID]='{0}');", Escape(lineID)));
            string sql = "INSERT INTO [L_DatePrice]([GoOffDate],[Price],[Cost],[RemainNum],[DegreeID],LineID,IsSpecials,MarketPrice)VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}');";
            string price = string.Empty;
            string cost = string.Empty;
            string remainNum = string.Empty;
            string isSpecials = string.Empty;
            string marketPrice = string.Empty;
            foreach (DataRow row in priceDT.Rows)
            {
                string goOffDate = ReadTableField.GetString(row["GoOffDate"]);
                marketPrice = ReadTableField.GetString(row["MarketPrice"]);
                price = ReadTableField.GetString(row["Price"]);
                cost = ReadTableField.GetString(row["Cost"]);
                string degreeID = ReadTableField.GetString(row["DegreeID"]);
                isSpecials = ReadTableField.GetString(row["IsSpecials"]);
                sqlList.Add(string.Format(sql, Escape(goOffDate), Escape(price), Escape(cost), Escape(remainNum), Escape(degreeID), Escape(lineID), Escape(isSpecials),Escape(marketPrice)));
            }
            if (!string.IsNullOrEmpty(delDegreeIDs))
            {
                // Each id is parsed to long and rejoined, so "3,7" stays "3,7", while a
                // non-numeric entry throws before any SQL runs.
                string ids = string.Join(",", Array.ConvertAll(delDegreeIDs.Split(','), s => long.Parse(s).ToString()));
                sqlList.Add("delete from L_Degree where DegreeID in(" + ids + ")");
            }
            sqlList.Add(string.Format("update L_Line set SELRABEXProductID='{0}',SELRABEXUpdateTime='{1}' where lineID='{2}'", Escape(productID), Escape(updateTime), Escape(lineID)));
            return DA.ExecuteCommand(sqlList);
        }

        public int CancelPriceControl(string lineID)
        {
            // Only resets SELRABEXProductID to 0; L_DatePrice rows and SELRABEXUpdateTime are left
            // as they are.
            string sql = "update L_Line set SELRABEXProductID=0 where lineID=@LineID";
            return DA.ExecuteCommand(sql, CommandType.Text, new DbParameter[] { DA.CreateParameter("@LineID", "", lineID) });
        }

        public int Delete(string lineID,string goOffDateS)
        {
            // Besides the listed dates of this line, the or-branch deletes rows of any line whose
            // GoOffDate is more than 30 days before the server's current time.
            string sql = "delete [L_DatePrice] WHERE (([LineID]=@LineID) and (GoOffDate IN ('{0}'))) or ([GoOffDate]  < DATEADD(dd,-30,getdate()));";
            sql = string.Format(sql, Escape(goOffDateS).Replace(",", "','"));
            return DA.ExecuteCommand(sql, CommandType.Text, new DbParameter[] { DA.CreateParameter("@LineID", "", lineID) });
        }

        private static string Escape(string value)
        {
            // Null passes through unchanged, and string.Format renders it as empty text; O'Neil
            // becomes O''Neil.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
