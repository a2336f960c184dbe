/*
 * Reads rows of the C_Pic picture table with parameterized queries. List returns one cruise's
 * pictures, leaves out rows with a negative OrderID, and orders by OrderID descending, then PicID.
 * Read returns every column of one picture.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Obrobex.DBUtility;

namespace ObneBex.Front.DAL.Cruise
{
    /// <summary>
    /// 邮轮图片表
    /// </summary>
    public class PicDAL : BaseDAL
    {
        /// <summary>
        /// 列出邮轮图片
        /// </summary>
        /// <returns></returns>
        public DataTable List(string cruiseID)
        {
            // A null or empty ID is replaced by "0", so the query still binds a value rather than
            // a null parameter.
            if(string.IsNullOrEmpty(cruiseID))
            {
              cruiseID="0";
            }
            string sqlstr = "SELECT [PicID],[cruiseID],[PicName],[Url],[OrderID] FROM [C_Pic] where [cruiseID]=@CruiseID and orderID>=0 order by [OrderID] desc,[PicID]";
            DbParameter[] parameters = { DA.CreateParameter("@CruiseID", "", cruiseID) };
            return DA.GetDataTable(sqlstr, parameters);
        }

        /// <summary>
        /// 阅读图片
        /// </summary>
        /// <param name="picID"></param>
        /// <returns></returns>
        public DataTable Read(string picID)
        {
            if(string.IsNullOrEmpty(picID))
            {
              picID="0";
            }
            string sqlstr = "SELECT * FROM [C_Pic] where [picID]=@PicID";
            DbParameter[] parameters = { DA.CreateParameter("@PicID", "", picID) };
            return DA.GetDataTable(sqlstr, parameters);
        }
    }
}
