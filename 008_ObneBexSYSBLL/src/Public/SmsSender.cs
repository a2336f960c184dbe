/*
 * Sends text messages through the external OAService.PublicService; any failure is logged to the
 * configured logs directory and reported as false.
 */
using Obrobex.Function;
using System;
using ObneBex.SYS.Config;

namespace ObneBex.SYS.BLL.Public
{
    /// <summary>
    /// 通过发送短信接口提供到外部系统发送。
    /// </summary>
    public class SmsSender : BaseBLL
    {
        private OAService.PublicService ps = null;

        public SmsSender(ServiceBLL service)
        {
            this.ServiceBLL = service;
            // The service client is created once per sender, using the configured invoke account.
            ps = new OAService.PublicService(ConfigConst.invokeUserName, ConfigConst.invokeUserPwd);
        }

        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="content">短信内容</param>
        /// <param name="moblie">接收手机号码，可群发</param>
        /// <returns></returns>
        public bool SendSms(string content, string moblie)
        {
            try
            {
                // PublicService.SendSms takes the phone number first and the content second, the
                // reverse of this method's parameter order.
                return ps.SendSms(moblie, content);
            }
            catch (Exception err)
            {
                FilesOP.WriteErrLog(err.ToString(), ConfigConst.logsDir);
                return false;
            }

        }

    }
}
