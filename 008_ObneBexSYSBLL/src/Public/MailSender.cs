/*
 * Sends one email through the Mail helper and reports success as a bool. Every overload ends in
 * the five-argument SendMail. When no sender is passed, that overload builds one from the site
 * configuration. Exceptions thrown while sending are written to the error log and turned into
 * false, so callers never see them.
 */
using System;
using System.Net.Mail;
using System.Web;
using Obrobex.Mail;
using Obrobex.Function;
using ObneBex.SYS.Config;
using Obrobex.DBUtility;

namespace ObneBex.SYS.BLL.Public
{
    /// <summary>
    /// 功能 - 邮件发送
    /// </summary>
    public class MailSender : BaseBLL
    {
        /// <summary>
        /// 服务业务逻辑
        /// </summary>
        /// <param name="service"></param>
        public MailSender(ServiceBLL service)
        {
            // ServiceBLL gives access to the configuration that the default sender is read from.
            this.ServiceBLL = service;
        }

        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="Subject">邮件主题包含HTML（如果IsBodyHtml参数值为true，Subject参数可以包含HTML）</param>
        /// <param name="Body">邮件正文</param>
        /// <param name="toMail">接受地址集合</param>
        /// <param name="isHtml">邮件正文是否为HTML格式</param>
        public bool SendMail(string Subject, string Body, string toMail, bool isHtml)
        {
            // Passing null makes the full overload build the sender from configuration.
            return SendMail(Subject, Body, toMail, isHtml, null);
        }

        /// <summary>
        /// 通过指定发件人发送邮件
        /// </summary>
        /// <param name="Subject">邮件主题包含HTML（如果IsBodyHtml参数值为true，Subject参数可以包含HTML）</param>
        /// <param name="Body">邮件正文</param>
        /// <param name="toMail">接受地址集合</param>
        /// <param name="isHtml">邮件正文是否为HTML格式</param>
        public bool SendMail(string Subject, string Body, string toMail, bool isHtml, SenderInfor sender)
        {
            // The senderMail, WebName, smtpServer, senderUser and senderPassWord configuration
            // fields fill a new sender. ReadConfig is called again for each field.
            if (null == sender)
            {
                sender = new SenderInfor();
                sender.senderMail = ReadTableField.GetStringT1Row(ServiceBLL.ItemBLL.ReadConfig(), "senderMail");
                sender.senderName = ReadTableField.GetStringT1Row(ServiceBLL.ItemBLL.ReadConfig(), "WebName");
                sender.smtpClient = ReadTableField.GetStringT1Row(ServiceBLL.ItemBLL.ReadConfig(), "smtpServer");
                sender.user = ReadTableField.GetStringT1Row(ServiceBLL.ItemBLL.ReadConfig(), "senderUser");
                sender.passWord = ReadTableField.GetStringT1Row(ServiceBLL.ItemBLL.ReadConfig(), "senderPassWord");
            }

            // The Mail object is built outside the try, so any exception from its constructor
            // reaches the caller instead of being logged.
            Mail mail = new Mail(sender);
            try
            {
                MailContent con = new MailContent();
                con.toMail = toMail;
                con.strSubject = Subject;
                con.strBody = Body;
                con.isHtml = isHtml;
                // The result of ServiceSendMail is returned unchanged: true on success, false
                // otherwise.
                bool flag = mail.ServiceSendMail(con);
                if (flag)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exc)
            {
                // The full exception text goes to the log directory, and the caller only receives
                // false.
                FilesOP.WriteErrLog(exc.ToString(), ConfigConst.logsDir);
                return false;
            }
        }

        /// <summary>
        /// 发送邮件，默认不是HTML内容。
        /// </summary>
        /// <param name="Subject">主题</param>
        /// <param name="Body">邮件正文</param>
        /// <param name="toMail">指定邮件地址，可用；号隔开多个地址</param>
        /// <returns></returns>
        public bool SendMail(string Subject, string Body, string toMail)
        {
            // Sends as plain text, with the default sender from configuration.
            return this.SendMail(Subject, Body, toMail, false);
        }

        /// <summary>
        /// 发送重要的异常信息
        /// </summary>
        /// <param name="body"></param>
        /// <returns></returns>
        public bool SendMailErr(string body)
        {
            // Uses a fixed subject and a fixed recipient, so callers only supply the body.
            return this.SendMail("data.site.example重要异常错误。", body, "err@site.example");
        }
    }
}
