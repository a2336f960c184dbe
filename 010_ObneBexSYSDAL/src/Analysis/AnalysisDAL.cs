/*
 * Data access for usage statistics. It keeps daily per-site counters in AS_Analysis, keyed by
 * site, day, type code and category code. It also reads the AS_Category and AS_Type lists and the
 * search-keyword records in AS_Search, with one totals row per keyword in AS_SearchNum. Save bumps
 * or creates today's counter, and List sums counters over an optional date range. The ListPage*
 * methods pack a table expression, field list, sort and where clause into a
 * PaginationSqlParameterModel for PaginationReadTable. DeleteSearchNum rereads an AS_SearchNum row
 * through ReadSearchNum, then passes two deletes together to DA.ExecuteCommand.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Analysis
{
    /// <summary>
    /// 统计管理
    /// </summary>
    public class AnalysisDAL : BaseDAL
    {
        /// <summary>
        /// 列出统计信息
        /// </summary>
        /// <returns>数据行集</returns>
        public DataTable List(string shopID,string startDate,string endDate)
        {
            List<System.Data.Common.DbParameter> prams = new List<System.Data.Common.DbParameter>();
            // Totals Num for each (TypeCode, CategoryCode) pair of one site. Each optional date
            // bound below adds its own predicate and parameter, so with neither bound given every
            // day of the site is summed.
            string strSql = "select TypeCode,CategoryCode,sum(num) cnum  from AS_Analysis where siteID=@siteID ";
            // A null shopID becomes an empty string instead of dropping the filter, so the site
            // predicate is always in the query.
            prams.Add(DA.CreateParameter("@siteID", "", shopID ?? ""));
            if (!string.IsNullOrWhiteSpace(startDate))
            {
                // Both bounds are inclusive and are compared as the caller's strings, so equal
                // start and end values select a single day.
                strSql += " and adate>=@startDate";
                prams.Add(DA.CreateParameter("@startDate", "", startDate));
            }
            if (!string.IsNullOrWhiteSpace(endDate))
            {
                strSql += " and adate<=@endDate";
                prams.Add(DA.CreateParameter("@endDate", "", endDate));
            }
            // GROUP BY must follow every WHERE predicate, so it is appended only after both
            // optional bounds.
            strSql += " group by TypeCode,CategoryCode";
            DataTable dt=DA.GetDataTable(strSql, prams.ToArray());
            return dt;
        }

        /// <summary>
        /// 统计类别列表
        /// </summary>
        public DataTable CategoryList()
        {
            // Highest OrderID first.
            string strSql = "select * from AS_Category order by OrderID desc";
            return DA.GetDataTable(strSql);
        }

        /// <summary>
        /// 统计类型列表
        /// </summary>
        public DataTable TypeList()
        {
            string strSql = "select * from AS_Type order by OrderID desc";
            return DA.GetDataTable(strSql);
        }

        /// <summary>
        /// 保存统计信息
        /// </summary>
        public int Save(string SiteID,string TypeCode, string CategoryCode)
        {
            // Counters are bucketed by the server's local calendar day, so there is one row per
            // site, day, type and category.
            string aDate = System.DateTime.Now.ToString("yyyy-MM-dd");
            string strSql = @"";
            // Upsert in one batch: if the row for this site, day and codes exists, its Num goes up
            // by one; otherwise a row starting at 1 is inserted. For example, three calls on one
            // day with the same codes leave one row with Num 3.
            strSql += " if exists ( select 1 from AS_Analysis where SiteID=@SiteID and "
                + " ADate=@ADate and TypeCode=@TypeCode and CategoryCode=@CategoryCode) ";
            strSql += " begin ";
            strSql += " update AS_Analysis set Num=num+1 where SiteID=@SiteID and "
                + " ADate=@ADate and TypeCode=@TypeCode and CategoryCode=@CategoryCode ";
            strSql += " end ";
            strSql += " else  ";
            strSql += " begin ";
            strSql += " insert into AS_Analysis(SiteID,ADate,TypeCode,CategoryCode,Num)values(@SiteID,@ADate,@TypeCode,@CategoryCode,'1')";
            strSql += " end ";
            System.Data.Common.DbParameter[] parameters =
            {
                DA.CreateParameter("@SiteID","",SiteID ?? ""),
                DA.CreateParameter("@ADate","",aDate),
                DA.CreateParameter("@TypeCode","",TypeCode ?? ""),
                DA.CreateParameter("@CategoryCode","",CategoryCode ?? "")
            };
            return DA.ExecuteCommand(strSql, parameters);
        }

        /// <summary>
        /// 获得分页数据
        /// </summary>
        public DataSet ListPageSearch(string pageSize, string pageIndex,string shopID, string SearchKey, string keyWord)
        {
            PaginationSqlParameterModel psp = new PaginationSqlParameterModel();

            // The two tables are listed comma-separated and the join condition is the first where
            // predicate, so each search row is paired with its keyword's totals row.
            psp.TableName = "[AS_Search] s,[AS_SearchNum] sn";
            psp.PrimaryKeyField = "";
            psp.ReturnFieldLists = "sn.[SearchKeyID],sn.[Num],sn.[GoToUrl],s.[SearchID],s.[SearchKey],s.[Referer],s.[SearchDate],s.[IP],s.[ShopID]";
            psp.SortFieldLists = "s.[SearchID] desc";
            psp.PageSize = pageSize;
            psp.PageIndex = pageIndex;
            psp.IsTotalPage = "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The join predicate must come first because each optional filter below starts with "
            // and ".
            sb.Append(" sn.SearchKey=s.SearchKey");
            if (!string.IsNullOrWhiteSpace(SearchKey))
            {
                // Each exact-match filter doubles single quotes so the value stays inside its
                // quoted SQL literal; blank or whitespace values skip the filter.
                sb.AppendFormat(" and sn.[SearchKey]='{0}'", SearchKey.Replace("'", "''"));
            }
            if (!string.IsNullOrWhiteSpace(shopID))
            {
                sb.AppendFormat(" and s.[ShopID]='{0}'", shopID.Replace("'", "''"));
            }
            // keyWord is checked with IsNullOrEmpty, so a whitespace-only keyword still applies: "
            // " matches any key containing a space.
            if (!string.IsNullOrEmpty(keyWord))
            {
                sb.AppendFormat(" and sn.[SearchKey] like '%{0}%'", keyWord.Replace("'", "''"));
            }
            psp.WhereClause = sb.ToString();
            return this.PaginationReadTable(psp);
        }


        /// <summary>
        /// 获得分页数据
        /// </summary>
        public DataSet ListPageSearchNum(string pageSize, string pageIndex, string keyWord)
        {
            PaginationSqlParameterModel psp = new PaginationSqlParameterModel();

            psp.TableName = "[AS_SearchNum] sn";
            psp.PrimaryKeyField = "sn.[SearchKeyID]";
            psp.ReturnFieldLists = "sn.[SearchKeyID],sn.[SearchKey],sn.[Num],sn.[GoToUrl]";
            // Most-searched keywords come first; SearchKeyID descending gives equal counts a fixed
            // order.
            psp.SortFieldLists = "sn.[Num] desc,sn.[SearchKeyID] desc";
            psp.PageSize = pageSize;
            psp.PageIndex = pageIndex;
            psp.IsTotalPage = "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // 1=1 lets the optional keyword filter always start with " and ".
            sb.Append("1=1");
            if (!string.IsNullOrEmpty(keyWord))
            {
                sb.AppendFormat(" and sn.[SearchKey] like '%{0}%'", keyWord.Replace("'", "''"));
            }
            psp.WhereClause = sb.ToString();
            return this.PaginationReadTable(psp);
        }

        #region 采用临时统计拼接
        /// <summary>
        /// 获得数据
        /// </summary>
        public DataSet ListPageSearchNumDate(string pageSize, string pageIndex, string keyWord, string goDate, string toDate,string IsTag)
        {
            PaginationSqlParameterModel psp = new PaginationSqlParameterModel();

            // Counts AS_Search rows per SearchKey over the filtered period instead of reading the
            // stored AS_SearchNum totals. SearchKeyID and GoToUrl are fetched from AS_SearchNum by
            // key through scalar subqueries, so a key without such a row gets null for both. The
            // four {n} slots take the date, keyword and tag fragments built below, each empty when
            // unused.
            string tableName = @"(select  n.SearchKey,COUNT(n.SearchKey) as Num,(select sn.SearchKeyID from dbo.AS_SearchNum sn where n.SearchKey=sn.SearchKey) as SearchKeyID,(select sn.GoToUrl from dbo.AS_SearchNum sn where n.SearchKey=sn.SearchKey) as GoToUrl from (select SearchKey  from dbo.AS_Search where 1=1 {0} {1} {2} {3}) n group by  n.SearchKey) tab";

            psp.PrimaryKeyField = "";
            psp.ReturnFieldLists = "tab.[SearchKeyID],tab.[SearchKey],tab.[Num],tab.[GoToUrl]";
            psp.SortFieldLists = "tab.[Num] desc,tab.[SearchKeyID] desc";
            psp.PageSize = pageSize;
            psp.PageIndex = pageIndex;
            psp.IsTotalPage = "";

            // goDate is inclusive and toDate exclusive, so the period runs from goDate up to, but
            // not including, toDate.
            string goDate_where = ""; if (!string.IsNullOrEmpty(goDate))
            {
                goDate_where = string.Format(" and SearchDate>='{0}'", goDate.Replace("'", "''"));
            }
            string toDate_where = ""; if (!string.IsNullOrEmpty(toDate))
            {
                toDate_where = string.Format(" and SearchDate<'{0}'", toDate.Replace("'", "''"));
            }
            string keyWord_where = ""; if (!string.IsNullOrEmpty(keyWord))
            {
                // This fragment has no leading space; it relies on the spaces between the slots in
                // the template.
                keyWord_where = string.Format("and SearchKey like '%{0}%'",keyWord.Replace("'", "''"));
            }
            string IsTag_where = ""; if (!string.IsNullOrWhiteSpace(IsTag))
            {
                // IsTag acts only as a switch: any non-blank value excludes keywords equal to some
                // D_Tag TagName, and its content is never used.
                IsTag_where = string.Format(" and SearchKey not in(select TagName from D_Tag)"); 
            }
            // The aggregated subquery, aliased tab, becomes the table expression, which is why the
            // field list and sort refer to tab columns.
            psp.TableName=string.Format(tableName,goDate_where,toDate_where,keyWord_where,IsTag_where);  
            return this.PaginationReadTable(psp);
        }
        #endregion

        /// <summary>
        /// 得到统计搜索关键词表数据
        /// </summary>
        public DataTable ReadSearchNum(string SearchKeyID, string SearchKey)
        {
            List<System.Data.Common.DbParameter> prams = new List<System.Data.Common.DbParameter>();
            // Both filters are optional. With both blank every AS_SearchNum row is returned; with
            // both given, a row must match the id and the key.
            string strSql = "SELECT * FROM [AS_SearchNum] where 1=1";
            if (!string.IsNullOrWhiteSpace(SearchKeyID))
            {
                strSql += " and SearchKeyID=@SearchKeyID";
                prams.Add(DA.CreateParameter("@SearchKeyID", "", SearchKeyID));
            }
            if (!string.IsNullOrWhiteSpace(SearchKey))
            {
                strSql += " and SearchKey=@SearchKey";
                prams.Add(DA.CreateParameter("@SearchKey", "", SearchKey));
            }
           
            DataTable dt = DA.GetDataTable(strSql, prams.ToArray());
            return dt;
        }

        /// <summary>
        /// 重定向搜索关键词
        /// </summary>
        public string UpdateSearchGoToUrl(string SearchKeyID, string GoToUrl)
        {
            string strSql = @"UPDATE [AS_SearchNum] SET [GoToUrl]=@GoToUrl WHERE SearchKeyID=@SearchKeyID;";
            System.Data.Common.DbParameter[] parameters =
            {
                DA.CreateParameter("@SearchKeyID","",SearchKeyID),
                DA.CreateParameter("@GoToUrl","",GoToUrl)
            };
            // DA.ExecuteCommand's integer result is returned as a string.
            return DA.ExecuteCommand(strSql, parameters).ToString();
        }
   
        /// <summary>
        /// 删除搜索关键词
        /// </summary>
        public string DeleteSearchNum(string SearchKeyID)
        {
            // Outcomes are reported as returned strings; only the literal "True" means
            // DA.ExecuteCommand reported success.
            if (string.IsNullOrEmpty(SearchKeyID))
            {
                return "统计SearchKeyID不能为空";
            }
            try
            {
                // The row is reread so both deletes use the stored keyword text and id instead of
                // the caller's string.
                DataTable dt = ReadSearchNum(SearchKeyID, "");

                if (dt.Rows.Count > 0)
                {
                    ArrayList SQLStringList = new ArrayList();
                    // AS_Search rows are tied to AS_SearchNum by keyword text, not id, so they are
                    // removed by SearchKey, with quotes doubled to keep the key inside its
                    // literal.
                    SQLStringList.Add(string.Format("delete from [AS_Search] where SearchKey='{0}';", (ReadTableField.GetStringT1Row(dt, "SearchKey") ?? "").Replace("'", "''")));
                    int searchKeyID;
                    // The id is parsed to an int before being written unquoted into the second
                    // statement. A non-numeric value returns early, before either delete runs.
                    if (!int.TryParse(ReadTableField.GetStringT1Row(dt, "SearchKeyID"), out searchKeyID))
                    {
                        return "统计SearchKeyID不存在";
                    }
                    SQLStringList.Add(string.Format("delete from [AS_SearchNum] where SearchKeyID={0};", searchKeyID));

                    if (DA.ExecuteCommand(SQLStringList))
                    {
                        return "True";
                    }
                    else
                    {
                        return "删除操作失败";
                    }
                }
                return "统计SearchKeyID不存在";
            }
            catch (Exception ex)
            {
                // Any exception, for example from the database, is returned as its message text.
                return ex.Message;
            }
        }
    }
}
