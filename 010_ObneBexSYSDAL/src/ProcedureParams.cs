/*
 * Builds the parameter arrays for two paging stored procedures. One is a typed SqlClient set for
 * table, field, page and filter arguments. The other is a provider-neutral set created through a
 * DataAccess instance from a PaginationSqlParameterModel. Both methods only return arrays and run
 * nothing themselves.
 */
using System.Data;
using System.Data.SqlClient;
using Obrobex.DBUtility;
using ObneBex.SYS.Config;

namespace ObneBex.SYS.DAL
{
    /// <summary>
    /// This class is used to supply the needed parameters for each
    /// stored procedure.
    /// </summary>
    public abstract class ProcedureParams
    {
          /// <summary>
        /// 得到分页（参数）
        /// </summary>
        public static SqlParameter[] GetPageParams(string tableName, string fldNameIndex, string fldNameSelect, int pageSize, int currentPage, int isReCount, int orderType, string strWhere)
        {
            // Values are assigned below by array index, so this list and those assignments must
            // stay in the same order. The text arguments are declared with sizes of 300 or 1000.
            SqlParameter[] parms = new SqlParameter[]{
				new SqlParameter("@tblName", SqlDbType.VarChar, 300),
				new SqlParameter("@fldName", SqlDbType.VarChar, 300),
				new SqlParameter("@fldNameSelect", SqlDbType.VarChar, 1000),
				new SqlParameter("@PageSize", SqlDbType.Int),
				new SqlParameter("@PageIndex", SqlDbType.Int),
				new SqlParameter("@IsReCount", SqlDbType.Bit),
				new SqlParameter("@OrderType", SqlDbType.Bit),
				new SqlParameter("@strWhere", SqlDbType.VarChar, 1000)};
            parms[0].Value = tableName;
            parms[1].Value = fldNameIndex;
            parms[2].Value = fldNameSelect;
            parms[3].Value = pageSize;
            parms[4].Value = currentPage;
            // isReCount and orderType are ints sent as Bit parameters, so 0 means false and any
            // non-zero value means true.
            parms[5].Value = isReCount;
            parms[6].Value = orderType;
            parms[7].Value = strWhere;
            return parms;
        }
        
        public static System.Data.Common.DbParameter[] GetPaginationParams(Obrobex.DBUtility.DataAccess da, PaginationSqlParameterModel pspm)
        {
            // Each value comes straight from the model with an empty second argument to
            // CreateParameter. The parameter names must match the procedure's argument names as
            // written.
            System.Data.Common.DbParameter[] parms = new System.Data.Common.DbParameter[]{
				da.CreateParameter("@TableName", "",pspm.TableName),
				da.CreateParameter("@PrimaryKeyField", "",pspm.PrimaryKeyField),
				da.CreateParameter("@ReturnFieldLists", "",pspm.ReturnFieldLists),
				da.CreateParameter("@SortFieldLists", "",pspm.SortFieldLists),
				da.CreateParameter("@PageSize", "",pspm.PageSize),
				da.CreateParameter("@PageIndex", "",pspm.PageIndex),
				da.CreateParameter("@IsTotalPage", "",pspm.IsTotalPage),
				da.CreateParameter("@WhereClause", "",pspm.WhereClause)};
            return parms;
        }
    }
}
