/*
 * Keeps the Alipay interface settings in static fields for the whole application. Partner, key and
 * email are read from the AppSettings entries AliPayPID, AliPayKey and AliPayEmail when the class
 * is first used, and their setters replace them for the whole process. The charset and sign type
 * are fixed read-only values.
 */
using System.Web.Configuration;

namespace Com.Alipay
{
    /// <summary>
    /// 支付宝接口配置
    /// </summary>
    public class Config
    {
        private static string partner = WebConfigurationManager.AppSettings["AliPayPID"];
        private static string key = WebConfigurationManager.AppSettings["AliPayKey"];
        private static string email = WebConfigurationManager.AppSettings["AliPayEmail"];
        private static string input_charset = "utf-8";
        private static string sign_type = "MD5";

        public static string Partner
        {
            get { return partner; }
            set { partner = value; }
        }

        public static string Key
        {
            get { return key; }
            set { key = value; }
        }

        public static string Email
        {
            get { return email; }
            set { email = value; }
        }

        public static string Input_charset
        {
            get { return input_charset; }
        }

        public static string Sign_type
        {
            get { return sign_type; }
        }
    }
}
