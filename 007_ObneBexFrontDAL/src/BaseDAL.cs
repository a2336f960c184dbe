/*
 * Base class for the front-end data-access classes. It holds one lazily created DataAccess on the
 * "SQLConnStr" connection name. It also offers two shared reads: a paged query through the
 * p_Pagination stored procedure, and a single-field lookup built from table, field and condition
 * text.
 */
using System.Data;
using System.Data.Common;
using Obrobex.DBUtility;

namespace ObneBex.Front.DAL
{
    /// <summary>
    /// 前台DAL基类
    /// </summary>
    public class BaseDAL
    {
        DataAccess da = null;

        internal DataAccess DA
        {
            get
            {
                // Created on first use and then reused for all later calls on the same instance.
                if (da == null)
                {
                    da = new DataAccess("SQLConnStr");
                }
                return da;
            }
        }

        /// <summary>
        /// 连接多表查询，单表查询可用此方法(带分页)
        /// </summary>
        /// <returns>Table0:总数(第2列),Table1:当前页</returns>
        public DataSet PaginationReadTable(PaginationParameter pp)
        {
            // All eight PaginationParameter values go to p_Pagination as named parameters. Per the
            // summary, Table0 carries the total in its second column and Table1 the requested
            // page.
            DbParameter[] ParamTable = {
                                DA.CreateParameter("@TableName", "", pp.TableName),
                                DA.CreateParameter("@PrimaryKeyField", "", pp.PrimaryKeyField),
                                DA.CreateParameter("@ReturnFieldLists", "", pp.ReturnFieldLists),
                                DA.CreateParameter("@SortFieldLists", "", pp.SortFieldLists),
                                DA.CreateParameter("@PageSize", "", pp.PageSize),
                                DA.CreateParameter("@PageIndex", "", pp.PageIndex),
                                DA.CreateParameter("@IsTotalPage", "", pp.IsTotalPage),
                                DA.CreateParameter("@WhereClause", "", pp.WhereClause)
                            };
            return DA.GetDataSet("p_Pagination", CommandType.StoredProcedure, ParamTable);
        }

        /// <summary>
        /// 读取某表某字段的值(第一条)
        /// </summary>
        /// <param name="table">数据表</param>
        /// <param name="where">where条件语句(不能含'where'字符串)</param>
        /// <param name="field">需要返回的字段</param>
        /// <returns></returns>
        public string Get(string table, string where, string field)
        {
            // Table and field are wrapped in brackets and the condition in parentheses, so
            // Get("A_Class","ClassID=5","PinYin") runs select top 1 [PinYin] from [A_Class] where
            // (ClassID=5). The where text is inserted as raw SQL.
            string strSql = string.Format("select top 1 [{0}] from [{1}] where ({2})", field, table, where);
            object str = DA.ExecuteScalar(strSql);
            // A null scalar becomes an empty string.
            return str == null ? "" : str.ToString();
        }
    }
}
