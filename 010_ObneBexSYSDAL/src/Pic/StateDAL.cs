/*
 * Serves the P_State table from the StaticTables cache, either as a whole table or as one state's
 * name.
 */
using System.Data;

namespace ObneBex.SYS.DAL.Pic
{
    /// <summary>
    /// 状态，把静态表数据拿出来方便使用
    /// </summary>
    public class StateDAL : BaseDAL
    {
        /// <summary>
        /// 获取状态
        /// </summary>
        /// <param name="stateID"></param>
        /// <returns></returns>
        public string GetStateName(string stateID)
        {
            DataTable dt = StaticTables.GetSTable("P_State");
            // stateID is placed into a DataTable.Select filter expression, so it must be text that
            // the expression accepts as a StateID value, such as a number.
            DataRow[] drs = dt.Select(string.Format("StateID={0}", stateID));
            return Obrobex.DBUtility.ReadTableField.GetStringT1Row(drs, "StateName");
        }

        /// <summary>
        /// 列出状态
        /// </summary>
        /// <returns></returns>
        public DataTable List()
        {
            return StaticTables.GetSTable("P_State");
        }


    }
}
