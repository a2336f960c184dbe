/*
 * Looks up countries in the L_State table obtained through StaticTables.GetSTable. It filters that
 * DataTable in memory and does not query the database here.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Line
{
    /// <summary>
    /// For [L_State]Table
    /// </summary>
    public class StateDAL : BaseDAL
    {
        /// <summary>
        /// 根据StateID获取国家名称
        /// </summary>
        /// <param name="stateID"></param>
        /// <returns></returns>
        public string GetStateName(string stateID)
        {
            // Single quotes in stateID are doubled for the DataTable.Select filter expression, and
            // a null ID becomes an empty string. The matching rows and the StateName column are
            // handed to ReadTableField.GetStringT1Row, whose result is returned.
            DataRow[] drs = StaticTables.GetSTable("L_State").Select(string.Format("StateID='{0}'", (stateID ?? "").Replace("'", "''")));
            return ReadTableField.GetStringT1Row(drs, "StateName");
        }
        /// <summary>
        /// 国家列表
        /// </summary>
        /// <returns></returns>
        public DataTable List()
        {
            return StaticTables.GetSTable("L_State");
        }
    }
}
