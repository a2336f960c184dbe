/*
 * Reads yacht facilities from Y_Facility, either all of them or only those linked to one yacht
 * through Y_YTOYF.
 */
namespace ObneBex.Front.DAL.Yacht
{
    using Obrobex.Function;
    using System.Collections.Generic;
    using System.Text;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.Common;
   /// <summary>
    /// 帆船设施类
   /// </summary>
    public class FacilityDAL:BaseDAL
    {
        /// <summary>
        /// 读取全部设施列表
        /// </summary>
        /// <returns></returns>
        public DataTable List()
        {
            // Passing null skips the join, so every facility is returned.
            return List(null);
        }
        /// <summary>
        /// 根据帆船编号读取绑定的设施列表
        /// </summary>
        /// <returns></returns>
        public DataTable List(string yachtID)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT f.YFID,f.YFName,f.[OrderID] FROM [Y_Facility] f");
            // A yacht id adds the link table and its join. The @yachtID parameter is created
            // either way, but is only referenced when this branch runs.
            if (!string.IsNullOrEmpty(yachtID))
            {
                sql.Append(",[Y_YTOYF] y");
                sql.Append(" where (f.[YFID]=y.[YFID]) and (y.yachtID=@yachtID) ");
            }
            // Sorted by OrderID descending, then YFID ascending.
            sql.Append(" order by f.[OrderID] desc,f.[YFID]");
            return DA.GetDataTable(sql.ToString(), DA.CreateParameter("@yachtID", "", yachtID));
        }
    }
}
