/*
 * Reads guestbook states from the G_State table obtained through StaticTables, either as the whole
 * list or as one state's name.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using ObneBex.SYS.DAL;
using Obrobex.DBUtility;
using Obrobex.Function;

namespace ObneBex.SYS.DAL.GuestBook
{
    public class StateDAL : BaseDAL, IStateDAL
    {

        /// <summary>
        /// 获取状态名
        /// </summary>
        /// <param name="stateID"></param>
        /// <returns></returns>
        public string GetStateName(string stateID)
        {
            // stateID is placed unquoted in the row filter, so it must be numeric text; e.g. "2"
            // gives StateID=2.
            DataRow[] rows = StaticTables.GetSTable("G_State").Select(string.Format("StateID={0}", stateID));
            return ReadTableField.GetStringT1Row(rows, "StateName");
        }



        /// <summary>
        /// 带图片链接值的列表
        /// </summary>
        /// <returns></returns>
        public DataTable List()
        {
            return StaticTables.GetSTable("G_State");
        }
    }
}
