/*
 * Code-behind for a page whose load handler is empty, so no server-side work runs when the page
 * loads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Json;

using ObneBex.SYS.BLL; 
using Obrobex.DBUtility;


namespace Mvc57023.Web.TenPay
{
    public partial class show : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {


              
        }

    }
}
