/*
 * Builds SQL text for reading ticket rows from T_Tickets. ListPage passes a filtered, sorted query
 * to PaginationReadTable for paging, and Read and ReadBySightsID run their own selects through
 * DA.GetDataTable. String values placed inside quotes go through SqlStr. Values placed without
 * quotes are checked against digit patterns first.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using Obrobex.Function;


namespace ObneBex.Front.DAL.Tickets
{
    public class TicketsDAL:BaseDAL
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlStr(string value)
        {
            // A null value becomes an empty string, and each single quote is doubled so the value
            // stays one SQL literal: O'Neil becomes O''Neil.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        #region//列表

        /// <summary>
        /// 按关键字检索，支持分页
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="keyWord"></param>      
        /// <param name="orderBy">支持指字段排序</param>
        public DataSet ListPage(string pageSize, string pageIndex, string keyWord,string sightsID,
            string orderBy, string siteID)
        {
            PaginationParameter pagin = new PaginationParameter();
            pagin.TableName = "T_Tickets t";
            pagin.PrimaryKeyField = "";
            pagin.ReturnFieldLists = "t.TicketsID,t.TicketsName,t.ListingPrice,t.Price,t.SightsID,t.Remarks,t.OrderID,t.SiteID";
            // This is the default sort order. It is replaced further down only when orderBy passes
            // the pattern check.
            pagin.SortFieldLists = "t.TicketsID desc";
            pagin.PageSize = pageSize;
            pagin.PageIndex = pageIndex;
            pagin.IsTotalPage = "";
            //检索条件
            StringBuilder sbCondition = new StringBuilder();
            // The always-true seed lets every optional filter below begin with "and" without
            // tracking whether it is the first one.
            sbCondition.Append("(1=1)");
            if (!string.IsNullOrEmpty(keyWord))
            {
                // Quotes are removed here rather than doubled. The keyword then goes either into
                // an unquoted numeric comparison or inside a LIKE literal.
                keyWord = keyWord.Replace("'","");
                // A keyword made only of digits is treated as an ID, so "123" gives
                // t.[TicketsID]=123. Any other keyword, such as "boat", becomes a substring match
                // on the name.
                if (StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))
                {
                    sbCondition.AppendFormat(" and (t.[TicketsID]={0})",keyWord);
                }
                else
                {
                    sbCondition.AppendFormat("and (t.[TicketsName] like '%{0}%')", keyWord);
                }             
            }
            if (!string.IsNullOrEmpty(sightsID))
            {
                // A single number gives an equality test, and a comma list such as "3,5,8" gives
                // in(3,5,8). Any other form adds no sights filter at all and is not rejected.
                if (StringOP.ExecuteRegIsMatch(sightsID, @"^\d+$"))
                {
                    sbCondition.AppendFormat("and t.sightsID={0}",sightsID);
                }
                else if (StringOP.ExecuteRegIsMatch(sightsID, @"^\d+(,\d+)*$"))
                {
                    sbCondition.AppendFormat(" and (t.[sightsID] in({0}))", sightsID);
                }
            }
            if (!string.IsNullOrWhiteSpace(siteID))
            {
                sbCondition.AppendFormat(" and t.siteID='{0}'",SqlStr(siteID));
            }
            pagin.WhereClause = sbCondition.ToString();
            //排序
            if (!string.IsNullOrEmpty(orderBy)
                && Regex.IsMatch(orderBy, @"^\s*[\w\.\[\]]+(\s+(asc|desc))?(\s*,\s*[\w\.\[\]]+(\s+(asc|desc))?)*\s*$", RegexOptions.IgnoreCase))
            {
                pagin.SortFieldLists = orderBy;
            }
            return PaginationReadTable(pagin); 
        }

        /// <summary>
        /// 读取门票
        /// </summary>
        /// <param name="ticketsID"></param>
        /// <returns></returns>
        public DataTable Read(string ticketsID)
        {
            // Both this method and ReadBySightsID compare IDs as quoted strings after SqlStr, so a
            // null ID is sent as an empty string.
            string strSql = "select t.TicketsID,t.TicketsName,t.ListingPrice,t.Price,t.SightsID,t.Remarks,t.OrderID,t.SiteID "
                + " from T_Tickets t where t.TicketsID='" + SqlStr(ticketsID) + "'";
            return DA.GetDataTable(strSql);
        }

        /// <summary>
        /// A row is returned only when both the site and the sights value match.
        /// </summary>
        public DataTable ReadBySightsID(string siteID,string sightsID)
        {
            string strSql = "select t.TicketsID,t.TicketsName,t.ListingPrice,t.Price,t.SightsID,t.Remarks,t.OrderID,t.SiteID "
                + " from T_Tickets t where t.SiteID='"+SqlStr(siteID)+"' and t.sightsID='"+SqlStr(sightsID)+"'";
            return DA.GetDataTable(strSql);
        }
    

        #endregion

    }
}
