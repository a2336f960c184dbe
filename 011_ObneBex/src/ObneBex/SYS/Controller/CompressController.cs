/*
 * Runs the CompressJsOrCss compression routine when requested and returns null, so MVC sends an
 * empty result.
 */
using System;
using System.Web.Mvc;

namespace ObneBex.SYS.Controller
{
    public class CompressController : BaseCtl
    {
        public ActionResult Index()
        {
            Obrobex.Extension.CompressJsOrCss compress = new Obrobex.Extension.CompressJsOrCss();
            compress.Compress();
            return null;
        }
    }
}
