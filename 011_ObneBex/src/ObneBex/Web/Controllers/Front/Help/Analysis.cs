/*
 * Runs a statistics job on a background thread after a one-minute wait, logging any exception to
 * the error log. Each run then arms a one-shot timer for 01:00 the next day, whose handler repeats
 * the same steps, so the job recurs daily.
 */
using System;
using System.Threading;
using System.Timers;
using ObneBex.Front.COM;
using ObneBex.Front.DAL;
using Obrobex.Function;

namespace ObneBex.Web.Controllers.Front.Help
{
    /// <summary>
    /// 统计
    /// </summary>
    public class Analysis
    {
        static ThreadStart bb;

        public static void TongJi()
        {
            var aa = new System.Threading.Thread(() =>
                    {
                        TongJiDo(null, null);
                    });
            aa.Start();
        }

        static void TongJiDo(object sender, ElapsedEventArgs e)
        {
            // This wait also applies to every timer-triggered run.
            Thread.Sleep(60000);
            try
            {
                ServiceDAL.GetServiceDAL().AnalysisDAL.TongJi();
            }
            catch (Exception err)
            {
                FilesOP.WriteErrLog(err.ToString(), WebConfig.AppPath + WebConfig.logsDir);
            }
            System.Timers.Timer tm = new System.Timers.Timer();
            // Example: at 22:30 the interval is 2.5 hours, reaching 01:00 the next day.
            tm.Interval = DateTime.Now.Date.AddDays(1).AddHours(1).Subtract(DateTime.Now).TotalMilliseconds;

            // Each run creates its own new timer, so the schedule carries on from run to run.
            tm.AutoReset = false;//设置是执行一次（false）还是一直执行(true)；
            tm.Elapsed += new System.Timers.ElapsedEventHandler(TongJiDo);//到达时间的时候执行事件；
            tm.Enabled = true;//是否执行System.Timers.Timer.Elapsed事件；
            tm.Start();
        }

    }
}
