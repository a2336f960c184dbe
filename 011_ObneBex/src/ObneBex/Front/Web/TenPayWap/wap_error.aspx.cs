/*
 * Code-behind for the wap payment error page; its load handler is empty, so loading the page runs
 * no server-side logic.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ObneBex.Front.Web.TenPayWap
{
    public class Error : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
