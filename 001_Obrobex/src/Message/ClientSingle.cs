/*
 * Serializes a MessageModel to JSON and POSTs it as UTF-8 to the URL held in the MessageServiceUrl
 * app setting, ignoring the response body.
 */
using System.Configuration;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace Obrobex.Message.Client
{
    /// <summary>
    /// 消息推送客户端：把消息以 Json POST 到 appSettings["MessageServiceUrl"]
    /// </summary>
    public static class ClientSingle
    {
        /// <summary>
        /// 发送消息，服务出错时抛出异常
        /// </summary>
        public static void Send(MessageModel model)
        {
            using (WebClient wc = new WebClient())
            {
                wc.Encoding = Encoding.UTF8;
                wc.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
                // A missing setting passes a null address, and UploadString then throws.
                wc.UploadString(ConfigurationManager.AppSettings["MessageServiceUrl"], new JavaScriptSerializer().Serialize(model));
            }
        }
    }
}
