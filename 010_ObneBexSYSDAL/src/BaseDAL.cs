/*
 * Provides the shared data-access base that the module's DAL classes inherit: a DataAccess bound
 * to the "SQLConnStr" connection name, created on first use, plus query helpers built on it.
 * Listing methods hand table, column, sort and filter text to the stored procedures p_InnerJoin
 * and p_Pagination, so callers supply SQL fragments rather than finished statements. Other methods
 * run a short ad hoc scalar query, insert a U_Logs row, or return lookup tables fetched by name
 * from StaticTables. Subclasses reach the database only through the DA property.
 */
using System.Data;
using System.Data.Common;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL
{
    public class BaseDAL
    {
        /// <summary>
        /// Backing field for DA; it stays null until DA is first read, so constructing a DAL object
        /// opens nothing.
        /// </summary>
        DataAccess da = null;
        public BaseDAL()
        {
        }

        /// <summary>
        /// The field is per instance, not static, so each DAL object creates and keeps its own
        /// DataAccess on first access and reuses it afterwards.
        /// </summary>
        internal DataAccess DA
        {
            get
            {
                if (da == null)
                {
                    da = new DataAccess("SQLConnStr");
                }
                return da;
            }
        }

        /// <summary>
        /// 连接多表查询，单表查询可用此方法(不带分页)
        /// </summary>
        /// <param name="TableName">表名称</param>
        /// <param name="ReturnFieldLists">列名称,多个列请用逗号隔开(如果有聚合函数请自行添加\n如果有子查询语句但不参与排序可以放在这里)</param>
        /// <param name="SortFieldLists">需要参与排序的列名称,多个列请用逗号隔开(如果有聚合函数请自行添加，如果有子查询语句则不要放在这里)</param>
        /// <param name="WhereClause">查询条件(不带“where\g\r”)</param>
        /// <returns></returns>
        public DataTable InnerJoinReadTable(string TableName, string ReturnFieldLists, string SortFieldLists, string WhereClause)
        {
            // The four strings are passed to p_InnerJoin as they are, so each must already be a
            // valid fragment, e.g. WhereClause "StateID=1" with no leading where keyword.
            DbParameter[] ParamTable = {
                                DA.CreateParameter("@TableName","",TableName),//* 表名
                                DA.CreateParameter("@ReturnFieldLists","",ReturnFieldLists),//* 需要返回的列(除聚合函数语句外\n不含子查询语句(但可写在其它字段中))
                                DA.CreateParameter("@SortFieldLists","",SortFieldLists),//* 排序的字段名(除聚合函数语句外\n需要包含主键值\n不含子查询语句)
                                DA.CreateParameter("@WhereClause","",WhereClause)
                            };
            // No page size or index is sent, so the number of rows is whatever p_InnerJoin returns
            // for the filter.
            DataTable dt = this.DA.GetDataTable("p_InnerJoin", CommandType.StoredProcedure, ParamTable);
            return dt; 
        }
        /// <summary>
        /// 连接多表查询，单表查询可用此方法(带分页)
        /// </summary>
        /// <returns></returns>
        public DataSet PaginationReadTable(PaginationSqlParameterModel pspm)
        {
            // Parameter building is delegated to ProcedureParams.GetPaginationParams with this
            // instance's DA. MapDAL.ListPage and VisaDAL.ListPage fill the model and end here.
            DbParameter[] ParamTable = ProcedureParams.GetPaginationParams(this.DA, pspm);
            // The result is a DataSet rather than a DataTable, so callers pick the table they need
            // from it.
            DataSet ds = this.DA.GetDataSet("p_Pagination", CommandType.StoredProcedure, ParamTable);
            return ds;
        }

        /// <summary>
        /// 通过类代码读取栏目名称
        /// </summary>
        /// <param name="table">数据表</param>
        /// <param name="where">where条件语句(不能含'where'字符串)</param>
        /// <param name="field">需要返回的字段列表(单值)</param>
        /// <returns></returns>
        public string GetLableData(string table, string where, string field)
        {
            // The three arguments are spliced into the statement text, not bound as parameters:
            // field and table go inside brackets and where goes verbatim inside parentheses. For
            // example, field "Name", table "D_Tag" and where "TagID=3" give select top 1 [Name]
            // from [D_Tag] where (TagID=3).
            string strSql = "select top 1 [{0}] from [{1}] where ({2})";
            strSql = string.Format(strSql, field, table, where);
            object str = DA.ExecuteScalar(strSql);
            // No matching row gives null, which becomes an empty string. A DBNull value is not
            // null, so it goes through ToString, which also yields an empty string.
            if (str != null)
                return str.ToString();
            else
                return "";
        }

        #region 日志


        /// <summary>
        /// 增加用户管理日志
        /// </summary>
        /// <param name="logIntro">日志介绍</param>
        /// <param name="userID">操作者id</param>
        /// <param name="ip">ip</param>
        /// <param name="classID">类型id</param>
        public void AddUserLog(string logIntro, int userID, string ip, string classID)
        {
            // userID is converted to its decimal text before binding, so every value is bound as a
            // string.
            DbParameter[] ParamTable ={
                                DA.CreateParameter("@LogIntro","",logIntro),
                                DA.CreateParameter("@UserID","",userID.ToString()), 
                                DA.CreateParameter("@log_ip","",ip),
                                DA.CreateParameter("@classid","",classID.ToString())                                                             
                            };
            // Only these four columns are written; any other U_Logs columns take their database
            // defaults.
            string strsql = @"INSERT INTO U_Logs([LogIntro],[UserID],[log_ip],[classid]	)VALUES(@LogIntro,@UserID,@log_ip,@classid)";
            DA.ExecuteCommand(strsql, ParamTable);
        }

        #endregion

        #region 配置



        /// <summary>
        /// 介绍某表的结构
        /// </summary>
        /// <param name="tbName">表名</param>
        /// <returns></returns>
        public DataTable TbStructure(string tbName)
        {
            // Fetches the full p_tablelist result, then narrows it with the filter text
            // tbname='<tbName>' and the sort text colorder asc. For example, tbName V_Visa gives
            // tbname='V_Visa', and the rows come back in colorder order.
            return ReadTableField.GetNewDataTable((DataTable)StaticTables.GetSTableByProcedure("p_tablelist"), "tbname='" + tbName + "'", "colorder asc");
        }

        /// <summary>
        /// 联系方式枚举
        /// </summary>
        /// <returns></returns>
        public DataTable ListContact()
        {
            // Like ListInvokeuser and ReadConfig, this returns a table fetched by name from
            // StaticTables, not through this instance's DA.
            return StaticTables.GetSTable("D_Contact");
        }

        public DataTable ListInvokeuser()
        {
            return StaticTables.GetSTable("invokeuser");
        }

        /// <summary>
        /// 获取所有配置信息
        /// </summary>
        /// <returns></returns>
        public DataTable ReadConfig()
        {
            // Returns the D_Config table with all its rows, as StaticTables supplies it.
            return StaticTables.GetSTable("D_Config");
        }

        #endregion

    }
}
