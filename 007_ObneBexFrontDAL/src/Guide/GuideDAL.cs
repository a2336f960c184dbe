/*
 * Reads travel-guide records from G_Guide, with a paged search plus single-guide lookups of the
 * guide itself, its bound sights and its prices. The paged search fills a PaginationParameter for
 * the inherited PaginationReadTable. The lookups pass guideID as the named parameter @GuideID to
 * DA.GetDataTable. Values spliced into SQL text go through Checked, and siteID is quoted with
 * apostrophes doubled.
 */
namespace ObneBex.Front.DAL.Guide
{
    using System;
    using Obrobex.Function;
    using System.Text;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.Common;
    using System.Text.RegularExpressions;

    public class GuideDAL:BaseDAL
    {
        /// <summary>
        /// Only a comma list of optionally negative integers is allowed, for example "4, 7,-2";
        /// unlike the article pattern, no subselect form is accepted.
        /// </summary>
        private const string IdListPattern = @"\A\s*-?\d+\s*(,\s*-?\d+\s*)*\z";
        private const string OrderByPattern = @"\A[\w\.\[\]\s,]+\z";
        /// <summary>
        /// 向导列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="keyWord"></param>
        /// <param name="sightsID"></param>
        /// <param name="orderBy"></param>
        /// <param name="siteID"></param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string keyWord, string sightsID, string orderBy,string siteID)
        {
            PaginationParameter param = new PaginationParameter();
            param.TableName = "G_Guide g";
            param.PrimaryKeyField = "";
            param.ReturnFieldLists = "g.[GuideID],g.[GuideName],g.[OrderID],g.[SiteID]";
            param.SortFieldLists = "g.GuideID desc";
            param.PageSize = pageSize;
            param.PageIndex = pageIndex;
            param.IsTotalPage = "";
            StringBuilder strWhere = new StringBuilder();
            strWhere.Append("(1=1)");
            if (!string.IsNullOrEmpty(keyWord))
            {//按关键词查询
                keyWord = keyWord.Replace("'", "");
                // Apostrophes are stripped first. An all-digit keyword then matches GuideID
                // exactly, and anything else is a LIKE on GuideName.
                if (StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))
                {
                    strWhere.AppendFormat(" and (g.[GuideID]={0})", keyWord);
                }
                else
                {
                    strWhere.AppendFormat("and (g.[GuideName] like '%{0}%')", keyWord);
                }
            }
            if (!string.IsNullOrEmpty(sightsID))
            {//按关联分类查询
                // A guide qualifies when G_Sights links it to any of the listed sights.
                strWhere.AppendFormat(" and (g.[GuideID] in(select GuideID from G_Sights where SightsID in({0}) ))", Checked(sightsID, IdListPattern));
            }
            if (!string.IsNullOrWhiteSpace(siteID))
            {
                strWhere.AppendFormat(" and g.siteID='{0}'", siteID.Replace("'", "''"));
            }
            param.WhereClause = strWhere.ToString();
            if (!string.IsNullOrEmpty(orderBy))
            {
                // A non-empty orderBy replaces the default GuideID desc sort, and one failing
                // OrderByPattern throws ArgumentException.
                param.SortFieldLists = Checked(orderBy, OrderByPattern);
            }
            return PaginationReadTable(param);
        }
        /// <summary>
        /// 读取指南信息
        /// </summary>
        /// <param name="guideID"></param>
        /// <returns></returns>
        public DataTable Read(string guideID)
        {
            string sql = @"select g.[GuideID],g.[GuideName],g.[OrderID],g.[SiteID] from G_Guide g where g.GuideID=@GuideID";
            return DA.GetDataTable(sql, DA.CreateParameter("@GuideID", "", guideID));
        }

        /// <summary>
        /// 读取指南绑定景点列表
        /// </summary>
        /// <param name="guideID"></param>
        /// <returns></returns>
        public DataTable ListSights(string guideID)
        {
            string sql = @"select s.SightsID,SightsName from S_Sights s,G_Sights gs where s.SightsID=gs.SightsID and GuideID=@GuideID ";
            return DA.GetDataTable(sql, DA.CreateParameter("@GuideID", "", guideID));
        }
        /// <summary>
        /// 读指南价格
        /// </summary>
        /// <param name="guideID"></param>
        /// <returns></returns>
        public DataTable ListPrice(string guideID)
        {
            // Returns every G_Price column for the guide, so the result's shape follows that
            // table.
            string sql = @"select *  from G_Price where GuideID=@GuideID ";
            return DA.GetDataTable(sql, DA.CreateParameter("@GuideID", "", guideID));
        }

        private static string Checked(string value, string pattern)
        {
            if (value == null || !Regex.IsMatch(value, pattern))
            {
                throw new ArgumentException("Invalid query value.");
            }
            return value;
        }
    }
}
