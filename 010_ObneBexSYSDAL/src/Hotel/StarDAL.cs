/*
 * Looks up hotel star ratings in the H_Star table obtained through StaticTables.GetSTable. It
 * filters rows of that DataTable in memory and does not query the database here.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Hotel
{
    /// <summary>
    /// For [H_Star]Table
    /// </summary>
    public class StarDAL : BaseDAL
    {
        /// <summary>
        /// 根据starID获取酒店星级名称
        /// </summary>
        /// <param name="starID"></param>
        /// <returns></returns>
        public string GetStarName(string starID)
        {
            // DataTable.Select takes a filter expression, so single quotes in starID are doubled
            // to keep the literal intact. The matching rows and the StarName column go to
            // ReadTableField.GetStringT1Row, and its result is returned.
            DataRow[] drs = StaticTables.GetSTable("H_Star").Select(string.Format("starID='{0}'", (starID ?? "").Replace("'", "''")));
            return ReadTableField.GetStringT1Row(drs, "StarName");
        }
        /// <summary>
        /// 酒店星级列表
        /// </summary>
        /// <returns></returns>
        public DataTable List()
        {
            return StaticTables.GetSTable("H_Star");
        }
    }
}
