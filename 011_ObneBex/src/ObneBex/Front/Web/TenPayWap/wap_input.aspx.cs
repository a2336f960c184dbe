/*
 * Reads name, bank and total from the query string into public fields on load. The defaults are an
 * empty name, bank "0" and total zero when a value is missing or cannot be parsed.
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
    public class Input : System.Web.UI.Page
    {
        public string name="";
        public string bank="0";
        public decimal total=0;
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // The indexer returns null for a missing parameter, so Trim throws and the catch
                // sets the default.
                name = Request.QueryString["name"].Trim();
            }
            catch 
            {
                name = "";
            }
            try
            {
                bank = Request.QueryString["bank"].Trim();
            }
            catch
            {
                bank = "0";
            }
            try
            {
                // Convert.ToDecimal gives 0 for a missing value and throws on non-numeric text,
                // which the catch also maps to 0.
                total = Convert.ToDecimal(Request.QueryString["total"]);
            }
            catch
            {
                total = 0;

            }
        }
    }
}
