/*
 * Runs a daily line price recalculation in the background. TaskStart runs SetAllLinePrice once on
 * a new thread. Each run reads the last logged time for "SetAllLinePrice" and recalculates only if
 * that time is before today's date. It then schedules itself on a one-shot timer for one minute
 * past the next midnight, so the chain repeats every day.
 */
using Obrobex.DBUtility;
using Obrobex.Function;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using ObneBex.Front.DAL;
using ObneBex.Front.COM;
using System.Threading;
using System.Timers;

namespace ObneBex.Web.Controllers.Front.Help
{
    public class Task
    {
        /// <summary>
        /// 线路或者城市价格计算启动任务
        /// </summary>
        public static void TaskStart()
        {
            //线路价格
            ThreadStart ts = new ThreadStart(() => SetAllLinePrice(null, null));
            Thread action = new Thread(ts);
            action.Start();
        }

        /// <summary>
        /// 定时更新所有价格
        /// </summary>
        private static void SetAllLinePrice(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                ServiceDAL serDal = ServiceDAL.GetServiceDAL();
                DataTable myTable = serDal.TaskDAL.GetLastTime("SetAllLinePrice");
                // With no log row the time defaults to DateTime.MinValue, so the first run always
                // recalculates.
                DateTime myReadTime = ReadTableField.GetDateTimeT1Row(myTable, "LogTime", DateTime.MinValue);
                if (myReadTime < DateTime.Now.Date)
                {
                    serDal.TaskDAL.SetAllLinePrice();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the next run is still scheduled below.
                FilesOP.WriteErrLog(ex.ToString(), WebConfig.AppPath + WebConfig.logsDir);
            }
            System.Timers.Timer myTimer = new System.Timers.Timer();
            // For example, at 23:30 the interval is 31 minutes, and just after midnight it is
            // close to 24 hours plus 1 minute.
            myTimer.Interval = (DateTime.Now.Date.AddDays(1).AddMinutes(1) - DateTime.Now).TotalMilliseconds;//实际间隔1天
            // The timer fires once, and each run creates its own new timer for the next day.
            myTimer.AutoReset = false;//设置是否循环执行
            myTimer.Elapsed += new System.Timers.ElapsedEventHandler(SetAllLinePrice);
            myTimer.Enabled = true;
            myTimer.Start();
        }
    }
}
