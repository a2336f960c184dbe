//**********默认引用*************Start****

using System;
using System.Data;
using System.Data.Common;

using Obrobex.DBUtility;

//********默认引用***************End****


namespace ObneBex.Front.DAL.Task
{
    /// <summary>
    /// Reads and writes D_TaskLog. GetLastTime returns every log row for a task key.
    /// SetAllLinePrice runs the p_SetAllLinePrice stored procedure, then logs the key
    /// SetAllLinePrice with the current local time.
    /// </summary>
    public class TaskDAL : BaseDAL
    {
        /// <summary>
        /// 获取最后一次操作的时间
        /// </summary>
        /// <param name="TaskKey"></param>
        /// <returns></returns>
        public DataTable GetLastTime(string TaskKey)
        {
            string strSql = "select * from D_TaskLog where TaskKey='" + (TaskKey ?? "").Replace("'", "''") + "'";
            return DA.GetDataTable(strSql);
        }

        /// <summary>
        /// 更新线路点击，价格等；
        /// </summary>
        public void SetAllLinePrice()
        {
            // If the procedure call throws, no log row is written.
            DA.ExecuteCommand("p_SetAllLinePrice", CommandType.StoredProcedure);
            //写日志。
            string strSql = "insert into D_TaskLog(TaskKey,LogTime)values('SetAllLinePrice','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "') ";
            DA.ExecuteCommand(strSql);
        }

    }
}
