/*
 * Looks up order states in the DataTable that StaticTables returns for "A_State": GetStateName
 * filters it in memory for one state's name, and List returns the table whole.
 */
using System.Data;
using System.Data.Common;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Article
{
    /// <summary>
    ///订单状态操作
    /// </summary>
    public class State : BaseDAL
    {
        /// <summary>
        /// 获取订单状态名字
        /// </summary>
        /// <param name="stateID"></param>
        /// <returns></returns>
        public string GetStateName(string stateID)
        {
            // stateID is put unquoted into a DataTable.Select filter, so "3" gives the expression
            // StateID=3.
            DataRow[] drs = StaticTables.GetSTable("A_State").Select(string.Format("StateID={0}", stateID));

            return ReadTableField.GetStringT1Row(drs, "StateName");
        }

        public DataTable List()
        {
            return StaticTables.GetSTable("A_State");
        }
    }
}
