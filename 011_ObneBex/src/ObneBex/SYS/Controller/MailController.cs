/*
 * Sends an e-mail from the system back end. Send shows the NoPurview view to users who are not
 * logged in. For action "Send" it reads the address, title and content from the form, passes them
 * to MailSender.SendMail, writes its result and ends the response. Any other action value shows
 * the default view.
 */
using System.Data;
using System.Web;
using System.Web.Mvc;
using Obrobex;
using Obrobex.DBUtility;
using Obrobex.Function;
using Obrobex.Mail;
using ObneBex.SYS.BLL;
using ObneBex.SYS.ViewModel;

namespace ObneBex.SYS.Controller
{
    /// <summary>
    /// 发送邮件
    /// </summary>
    public class MailController : BaseCtl
    {
        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Send()
        {
            ViewPageModel<DataTable, object, object> model = new ViewPageModel<DataTable, object, object>();
            if (!model.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            // The action comes from query parameter "a" and is matched case-sensitively against
            // "Send".
            string action = RequestParameter.QueryString("a");
            switch (action)
            {
                case "Send": // 发送
                    // A null sender-info object is passed to SendMail.
                    SenderInfor si = null;
                    // 账号表id
                    string platformID = RequestParameter.Form("platformID");
                    string email = RequestParameter.Form("EmailAddress");
                    string title = RequestParameter.Form("EmailTitle");
                    string content = RequestParameter.Form("emailContent");
                    Response.Write(model.MailSender.SendMail(title, content, email, false, si));
                    // Response.End stops processing after the written result, so no view is
                    // rendered for a send.
                    Response.End();
                    return null;
            }
            // Reached when "a" is absent or has any value other than "Send".
            return View();
        }

    }
}
