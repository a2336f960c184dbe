/*
 * Forwards SMS, templated SMS, WeiXin and mail requests to a generated SOAP client, attaching the
 * same credential header to every call. The constructor builds that header, and each method
 * returns the service's result unchanged.
 */
using OAService.oaPublic;
using System.ServiceModel;


namespace OAService
{
    public class PublicService : BaseService
    {
        PublicServiceSoapClient publicService;
        /// <summary>
        /// Built once per instance and reused unchanged, so using other credentials means creating
        /// a new instance.
        /// </summary>
        SecuritySoapHeader header;
        public PublicService(string invokeUserName, string invokeUserPwd)
        {
            // The parameterless client constructor takes its endpoint from the application
            // configuration.
            publicService = new PublicServiceSoapClient();
            header = new SecuritySoapHeader();
            header.InvokeUserName = invokeUserName;
            header.InvokeUserPwd = invokeUserPwd;
        }

        public bool SendSms(string moblie, string content)
        {
            return publicService.SendSms(header, moblie, content);
        }

        public bool SendSmsTemplate(string templateID, string moblie, string content)
        {
            return publicService.SendSmsTemplate(header, templateID, moblie, content);
        }

        /// <summary>
        /// Unlike the other senders, this returns nothing, so callers get no success flag.
        /// </summary>
        public void SendWeiXinMsg(string groupIDs, string userName, string msg)
        {
            publicService.SendWeiXinMsg(header, groupIDs, userName, msg);
        }

        public bool SendMail(SenderInfor sender, MailContent content)
        {
            return publicService.SendMail(header, sender, content);
        }
    }
}
