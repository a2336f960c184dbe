/*
 * Sends plain or HTML mail through the Obrobex mail library using SMTP settings from WebConfig.
 * The guest-book, order and error wrappers all funnel into the four-argument SendMail. That method
 * splits the recipient list and sends one message per address, so callers get true only when every
 * send succeeded.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Net.Mail;
using Obrobex.Function;
using ObneBex.Front.COM;
using ObneBex.Front.BLL;
using System.IO.Compression;
namespace ObneBex.Front.Web.Controllers.Help
{
	public static class MailSend
	{
		public static bool SendMail(string Subject, string Body, string toMail)
		{
			return SendMail(Subject, Body, toMail, false);
		}

		/// <summary>
		/// Returns false without sending when the SMTP host, user or password setting is blank.
		/// Recipients may be separated by commas or semicolons, so "a,b;c" becomes three sends that
		/// reuse one MailContent with only toMail changed. Sending stops at the first failure, so
		/// earlier recipients have already been mailed by then. Empty entries from doubled
		/// separators are passed on as they are.
		/// </summary>
		public static bool SendMail(string Subject, string Body, string toMail, bool isHtml)
		{
			Obrobex.Mail.SenderInfor senderInfor = new Obrobex.Mail.SenderInfor();
			senderInfor.senderMail = WebConfig.senderMail;
			senderInfor.smtpClient = WebConfig.smtpClient;
			senderInfor.user = WebConfig.senderUser;
			senderInfor.passWord = WebConfig.senderPassWord;
			Obrobex.Mail.Mail mail = new Obrobex.Mail.Mail(senderInfor);
			bool result;
			try
			{
				if (string.IsNullOrWhiteSpace(senderInfor.smtpClient) || string.IsNullOrWhiteSpace(senderInfor.user) || string.IsNullOrWhiteSpace(senderInfor.passWord))
				{
				    return false;
				}
				Obrobex.Mail.MailContent mailContent = new Obrobex.Mail.MailContent();
				mailContent.strSubject = Subject;
				mailContent.strBody = Body;
				mailContent.isHtml = isHtml;
				string[] array = toMail.Replace(',', ';').Split(new char[]
				{
					';'
				});
				foreach (string value in array)
				{
					mailContent.toMail = value;
					bool flag = mail.ServiceSendMail(mailContent);
					if (!flag)
					{
					    return false;
					}
				}
				result = true;
			}
			catch (Exception exception)
			{
				// Any exception, including a null toMail reaching Replace, is logged under the
				// site's logs folder and reported as false.
				Obrobex.Function.FilesOP.WriteErrLog(exception.ToString(), HttpContext.Current.Server.MapPath("~/" + WebConfig.logsDir));
				result = false;
			}
			return result;
		}

		/// <summary>
		/// The subject is the bracketed site title, a fixed phrase and the caller's title; the body
		/// gains the product system URL and an automatic-mail notice on new lines.
		/// </summary>
		public static bool SendMailGuestBook(string title, string Body, string toMail)
		{
			return SendMail(string.Concat(new string[]
			{
				"【",
				WebConfig.SiteTitleName,
				"】有新留言",
				title
			}), Body + "\r\n留言回复地址： " + WebConfig.ProductSystemUrl + " \r\n【" + WebConfig.SiteTitleName + "】自动发出,请勿回复", toMail);
		}

		/// <summary>
		/// Same layout as the guest-book notice, but with the OA system URL appended.
		/// </summary>
		public static bool SendMailOrder(string title, string Body, string toMail)
		{
			return SendMail(string.Concat(new string[]
			{
				"【",
				WebConfig.SiteTitleName,
				"】有新订单",
				title
			}), Body + "\r\n订单查询地址： " + WebConfig.OASystemUrl + " \r\n【" + WebConfig.SiteTitleName + "】自动发出,请勿回复 ", toMail);
		}

		public static bool SendMailErr(string body)
		{
			// The recipient is one fixed address, and the subject starts with the site index URL.
			return SendMail(WebConfig.WebIndexUrl + "重要异常错误。", body, "err@mail.example");
		}
	}
}
