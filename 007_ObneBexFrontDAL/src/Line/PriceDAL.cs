/*
 * Reads a tour line's per-date prices from L_DatePrice. One method covers a single calendar month;
 * the other returns the lowest positive price per date over three months. Both turn a "yyyy-M"
 * month into its first day and query the half-open range from that day to the same day N months
 * later, passing the line ID and both bounds as parameters.
 */
using System;
using System.Data;

namespace ObneBex.Front.DAL.Line
{
    /// <summary>
    /// 线路班期价格(L_DatePrice)
    /// </summary>
    public class PriceDAL : BaseDAL
    {
        /// <summary>
        /// 某月的价格
        /// </summary>
        /// <param name="month">yyyy-M</param>
        public DataTable ReadPriceMonth(string lineID, string month)
        {
            // Appending "-1" gives the first of the month: "2010-12" becomes 2010-12-01, and the
            // end bound 2011-01-01 is excluded, so every December date is covered. A malformed
            // month makes Convert.ToDateTime throw FormatException.
            DateTime d = Convert.ToDateTime(month + "-1");
            string sql = "SELECT [GoOffDate],[Price],[Cost],[RemainNum],[DegreeID],[LineID],[IsSpecials],[MarketPrice] FROM [L_DatePrice] where LineID=@LineID and GoOffDate>=@StartDate and GoOffDate<@EndDate order by GoOffDate";
            return DA.GetDataTable(sql, DA.CreateParameter("@LineID", "", lineID),
                DA.CreateParameter("@StartDate", "", d.ToString("yyyy-MM-dd")), DA.CreateParameter("@EndDate", "", d.AddMonths(1).ToString("yyyy-MM-dd")));
        }

        /// <summary>
        /// 从指定月份起三个月内前num个出发日期的最低价格
        /// </summary>
        public DataTable ListMonthMinPrice(string lineID, string month, int num)
        {
            DateTime d = Convert.ToDateTime(month + "-1");
            // num is written into the text as TOP num. Grouping by GoOffDate leaves one row per
            // date, so at most the earliest num dates come back. A date whose prices are all 0 or
            // below is left out by Price>0.
            string sql = "SELECT top " + num + " GoOffDate,min(Price) as Price FROM [L_DatePrice] where LineID=@LineID and Price>0 and GoOffDate>=@StartDate and GoOffDate<@EndDate group by GoOffDate order by GoOffDate";
            return DA.GetDataTable(sql, DA.CreateParameter("@LineID", "", lineID),
                DA.CreateParameter("@StartDate", "", d.ToString("yyyy-MM-dd")), DA.CreateParameter("@EndDate", "", d.AddMonths(3).ToString("yyyy-MM-dd")));
        }
    }
}
