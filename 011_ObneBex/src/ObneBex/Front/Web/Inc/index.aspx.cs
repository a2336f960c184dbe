/*
 * Page class GuestBook, whose Page_Load does nothing on load.
 */
using ObneBex.SYS.Config;

namespace ObneBex.Front.Web.Inc
{
    public partial class GuestBook : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
    }
}
