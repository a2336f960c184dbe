/*
 * Reads a yacht's prices from Y_Price: every row of one calendar month, or the lowest positive
 * price per date for up to num dates over three months. A "yyyy-M" month becomes its first day,
 * and the query covers the half-open range up to one or three months later.
 */
using System;
using System.Data;

namespace ObneBex.Front.DAL.Yacht
{
    /// <summary>
    /// 游艇价格(Y_Price)
    /// </summary>
    public class PriceDAL : BaseDAL
    {
        /// <summary>
        /// 某月的价格
        /// </summary>
        /// <param name="month">yyyy-M</param>
        public DataTable ReadPriceMonth(string yachtID, string month)
        {
            DateTime d = Convert.ToDateTime(month + "-1");
            string sql = "SELECT [YDate],[YachtID],[YNID],[YRID],[Price],[Recommend],[IsDown] FROM [Y_Price] where YachtID=@YachtID and YDate>=@StartDate and YDate<@EndDate order by YDate";
            return DA.GetDataTable(sql, DA.CreateParameter("@YachtID", "", yachtID),
                DA.CreateParameter("@StartDate", "", d.ToString("yyyy-MM-dd")), DA.CreateParameter("@EndDate", "", d.AddMonths(1).ToString("yyyy-MM-dd")));
        }

        /// <summary>
        /// 从指定月份起三个月内前num个出发日期的最低价格
        /// </summary>
        public DataTable ListMonthMinPrice(string yachtID, string month, int num)
        {
            // "2011-3" becomes 2011-03-01 and the end bound 2011-06-01, so March, April and May
            // are covered and June 1 is not.
            DateTime d = Convert.ToDateTime(month + "-1");
            // Several rows on one YDate, such as different cabins, collapse into one row carrying
            // their minimum price. TOP num then keeps the earliest num such dates.
            string sql = "SELECT top " + num + " YDate,min(Price) as Price FROM [Y_Price] where YachtID=@YachtID and Price>0 and YDate>=@StartDate and YDate<@EndDate group by YDate order by YDate";
            return DA.GetDataTable(sql, DA.CreateParameter("@YachtID", "", yachtID),
                DA.CreateParameter("@StartDate", "", d.ToString("yyyy-MM-dd")), DA.CreateParameter("@EndDate", "", d.AddMonths(3).ToString("yyyy-MM-dd")));
        }
    }
}
