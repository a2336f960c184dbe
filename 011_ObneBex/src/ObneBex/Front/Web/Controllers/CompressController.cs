/*
 * Handles a request by running a CompressJsOrCss job built with the current time, then returns
 * null so the action renders no view of its own.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Obrobex.Function;
using Obrobex.DBUtility;
using ObneBex.Front.DAL;
using ObneBex.SYS.BLL;
using ObneBex.Front.COM;
using Obrobex.Extension;

namespace ObneBex.Front.Web.Controllers
{
    /// <summary>
    /// 压缩js和css
    /// </summary>
    public class CompressController : BaseCtl
    {
        /// <summary>
        /// 执行
        /// </summary>
        public ActionResult Index()
        {
            DateTime nowTimes = DateTime.Now;
            // The time is read once and handed to the job before Compress runs.
            CompressJsOrCss compress = new CompressJsOrCss(nowTimes);
            compress.Compress();
            return null;
        }
    }
}
