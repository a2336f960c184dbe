/*
 * Sends one message over SMTP using the sender settings given at construction. The host setting is
 * split on ':' to get an optional port, and recipients are split on ';' and ','. Subject and body
 * are encoded as UTF-8, and credentials are set only when a user name is present.
 */
using System.Net;
using System.Net.Mail;
using System.Text;

namespace Obrobex.Mail
{
    /// <summary>
    /// 发件人信息
    /// </summary>
    public class SenderInfor
    {
        /// <summary>
        /// 发件人地址
        /// </summary>
        public string senderMail;
        /// <summary>
        /// 发件人显示名称
        /// </summary>
        public string senderName;
        /// <summary>
        /// SMTP服务器，可带端口，如 smtp.site.example 或 127.0.0.1:2525（不带时为25）
        /// </summary>
        public string smtpClient;
        /// <summary>
        /// SMTP登录名，为空时不登录
        /// </summary>
        public string user;
        /// <summary>
        /// SMTP密码
        /// </summary>
        public string passWord;
    }

    /// <summary>
    /// 邮件内容
    /// </summary>
    public class MailContent
    {
        /// <summary>
        /// 收件人，多个用 ; 或 , 隔开
        /// </summary>
        public string toMail;
        public string strSubject;
        public string strBody;
        public bool isHtml;
    }

    /// <summary>
    /// 通过 SMTP 发送邮件
    /// </summary>
    public class Mail
    {
        private readonly SenderInfor sender;

        public Mail(SenderInfor sender)
        {
            this.sender = sender;
        }

        /// <summary>
        /// 发送邮件，成功返回 true；SMTP 出错时抛出异常
        /// </summary>
        public bool ServiceSendMail(MailContent content)
        {
            // Only the first two parts are used, so "host:2525" gives port 2525. A non-numeric
            // port throws FormatException from int.Parse.
            string[] host = sender.smtpClient.Split(':');
            using (MailMessage msg = new MailMessage())
            using (SmtpClient smtp = new SmtpClient(host[0], host.Length > 1 ? int.Parse(host[1]) : 25))
            {
                msg.From = new MailAddress(sender.senderMail, sender.senderName ?? "", Encoding.UTF8);
                foreach (string to in content.toMail.Split(new[] { ';', ',' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    // Trimming allows spaces after the separators. A malformed address throws
                    // FormatException here, before anything is sent.
                    msg.To.Add(to.Trim());
                }
                msg.Subject = content.strSubject;
                msg.SubjectEncoding = Encoding.UTF8;
                msg.Body = content.strBody;
                msg.BodyEncoding = Encoding.UTF8;
                msg.IsBodyHtml = content.isHtml;
                if (!string.IsNullOrEmpty(sender.user))
                {
                    smtp.Credentials = new NetworkCredential(sender.user, sender.passWord);
                }
                // Failures come out of Send as exceptions, so the method returns true whenever it
                // returns at all.
                smtp.Send(msg);
            }
            return true;
        }
    }
}
