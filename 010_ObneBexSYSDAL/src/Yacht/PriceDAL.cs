/*
 * Stores and queries yacht prices in Y_Price, whose rows reference Y_Room through YRID and
 * Y_Nationality through YNID. ReadPriceMonth turns a month into a date-range filter and delegates
 * to ReadPrice, which assembles a SELECT from raw WHERE and ORDER BY fragments. Update replaces
 * the prices for a set of dates by deleting and reinserting rows, after removing the WebCache
 * entry named YachtListSpecialsPriceTop. GetYDates binds parameters; the other queries format
 * values quoted by ToSqlLiteral or ToSqlLiteralList into SQL text.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Specialized;
using System.Data.Common;
using System.Collections;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Yacht
{
    public class PriceDAL : BaseDAL
    {
        /// <summary>
        /// 根据订单查询，渲染订单搜索结果
        /// </summary>
        /// <param name="yachtID"></param>
        /// <param name="month"></param>
        /// <returns></returns>
        public DataTable ReadPriceMonth(string yachtID, string month)
        {
            // Convert.ToDateTime parses month and throws FormatException on text it cannot read.
            // The bounds are midnight on the first day of that month and of the next; AddMonths
            // carries December into January of the following year. For example, a March value
            // gives YDate between '<year>-3-1 00:00:00' and '<year>-4-1 00:00:00'.
            DateTime tDate = Convert.ToDateTime(month);
            string whereStr = "([YachtID]={0}) and ([YDate] between '{1}-1 00:00:00' and '{2}-1 00:00:00')";
            whereStr = string.Format(whereStr, ToSqlLiteral(yachtID), tDate.ToString("yyy-M"), tDate.AddMonths(1).ToString("yyy-M"));

            // No topNum is given, so ReadPrice applies its default cap of 1500 rows, ordered by
            // YDate.
            return ReadPrice(null, whereStr, "[YDate]");
        }   
        public DataTable ReadPrice(string topNum, string whereStr, string orderbyStr)
        {
            // Without a topNum the query is capped at 1500 rows, so a TOP clause is always
            // written.
            if (string.IsNullOrEmpty(topNum))
                topNum = "1500";
            StringBuilder comText = new StringBuilder();
            comText.Append("SELECT");
            if (!string.IsNullOrEmpty(topNum))
                comText.AppendFormat(" top {0}",topNum);
            comText.Append(" [YDate],[YachtID],[YNID],[YRID],[Price],[Recommend],[IsDown] FROM [Y_Price]");

            // whereStr and orderbyStr are inserted verbatim as SQL text, so any values inside them
            // must already be quoted, as ReadPriceMonth does.
            if (!string.IsNullOrEmpty(whereStr))
                comText.AppendFormat(" where {0}",whereStr);

            if (!string.IsNullOrEmpty(orderbyStr))
                comText.AppendFormat(" order by {0}",orderbyStr);
            return DA.GetDataTable(comText.ToString());
        }
        public Boolean Update(NameValueCollection values)
        {
            //更新内容包含  yachtsID YDate IsDown

            string[] strArr = values["date"].Split(',');
            // price holds groups separated by |, and each group is a comma list read as YRID,
            // YNID, Price, Recommend (val[0] to val[3]). A group with fewer than four items throws
            // IndexOutOfRangeException.
            string[] strP = values["price"].Split('|');
            ArrayList comList = new ArrayList();
            // Existing rows for this yacht on the listed dates are deleted first, so the inserts
            // below fully replace them.
            comList.Add(string.Format("delete [Y_Price] WHERE ([yachtID]={0}) and (YDate IN ({1}))", ToSqlLiteral(values["yachtID"]), ToSqlLiteralList(values["date"])));
            string comText = "INSERT INTO [Y_Price]([YDate],[YachtID],[YNID],[YRID],[Price],[Recommend],[IsDown])VALUES({0},{1},{2},{3},{4},{5},{6})";
            // One row is inserted per date and price group, all with the same IsDown value; two
            // dates and two groups add four INSERT statements after the single delete.
            foreach (string di in strArr)
            {
                foreach (string pi in strP)
                {
                    string newPi = pi;
                    string[] val = newPi.Split(',');
                    comList.Add(string.Format(comText, ToSqlLiteral(di), ToSqlLiteral(values["yachtID"]), ToSqlLiteral(val[1]), ToSqlLiteral(val[0]), ToSqlLiteral(val[2]), ToSqlLiteral(val[3]), ToSqlLiteral(values["IsDown"])));
                }
            }


            // The cache entry is removed before the commands run, so it is dropped whether or not
            // the update succeeds.
            Obrobex.CacheCls.WebCache.DelCache(CacheName.YachtListSpecialsPriceTop);
            return DA.ExecuteCommand(comList);
        }
        public int Delete(NameValueCollection values)
        {
            // Besides this yacht's listed dates, the OR branch removes price rows of any yacht
            // whose YDate lies more than 180 days before the current server time.
            string comText = "delete [Y_Price] WHERE (([yachtID]={0}) and (YDate IN ({1}))) or ([YDate]  < DATEADD(dd,-180,getdate()));";

            comText = string.Format(comText, ToSqlLiteral(values["yachtID"]), ToSqlLiteralList(values["date"]));

            return DA.ExecuteCommand(comText);
        }
        private static string ToSqlLiteral(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }
        /// <summary>
        /// Splits on commas and quotes each item, so a date list d1,d2 becomes 'd1','d2' for the IN
        /// clauses.
        /// </summary>
        private static string ToSqlLiteralList(string list)
        {
            string[] items = list.Split(',');
            for (int i = 0; i < items.Length; i++)
                items[i] = ToSqlLiteral(items[i]);
            return string.Join(",", items);
        }
        /// <summary>
        /// 获取船期出发日期书
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable GetYDates(string yachtID, string isDown, string num)
        {
            // Returns distinct dates later than the current server time for the given yacht and
            // IsDown value, in ascending order.
            string comText = "select distinct YDate from Y_Price where yachtID=@yachtID and IsDown=@IsDown and YDate>getdate() order by YDate ";
            DbParameter[] cmdParms ={
                                       DA.CreateParameter("@yachtID","", yachtID),
                                       DA.CreateParameter("@IsDown","", isDown)
                                };
            return DA.GetDataTable(comText, cmdParms);
        }

    }
}
