/*
 * Holds site-wide settings as static fields. Most are read from appSettings when the type is first
 * used, and InitConfig later sets the physical app path and replaces the mail and site URL values
 * with the first row of a database table. Config.InitConfig calls InitConfig before loading tags,
 * so the database values are in place for the rest of startup.
 */
using System.Data;
using System.Configuration;
using System.Web;
using ObneBex.Front.DAL;
using Obrobex.DBUtility;

 namespace ObneBex.Front.COM
{
    /// <summary>
    /// The field initializers run once, on first access to the class. An exception in any of them,
    /// such as a failed bool.Parse, surfaces as a TypeInitializationException on every later use.
    /// </summary>
    public static class WebConfig
    {
         /// <summary>
        /// 门户名称
        /// </summary>
        public static string SiteTitleName = System.Configuration.ConfigurationManager.AppSettings["SiteTitleName"];

        /// <summary>
        /// 门户简称
        /// </summary>
        public static string SiteShortName = System.Configuration.ConfigurationManager.AppSettings["SiteShortName"];


        /// <summary>
        /// Private and not assigned anywhere in this class, so installDir stays "/".
        /// </summary>
        private static string _installdir = "/";

        /// <summary>
        /// 安装目录
        /// </summary>
        public static string installDir
        {
            get
            {
                return _installdir;
            }
        }

        /// <summary>
        /// 主目录物理目录
        /// </summary>
        public static string AppPath = "";

        /// <summary>
        /// 日志目录
        /// </summary>
        public static string logsDir = "App_Data/logs/";
        /// <summary>
        /// logsDir and JSLogsDir are relative with no leading slash, while AlamoLogsDir starts with
        /// "/", so they combine differently with a base path.
        /// </summary>
        public static string JSLogsDir = "App_Data/JSlogs/";
        public static string AlamoLogsDir = "/App_Data/Alamo/";

        // 转发账号
        public static string InvokeUserName = System.Configuration.ConfigurationManager.AppSettings["InvokeUserName"];
        /// <summary>
        /// Settings read straight from appSettings are null when the key is absent, while the
        /// IsNullOrWhiteSpace forms fall back to "" or "0". The bool switches default to true: a
        /// missing key gives true, "False" gives false, and any other text makes bool.Parse throw
        /// during type initialization.
        /// </summary>
        public static string InvokeUserPwd = System.Configuration.ConfigurationManager.AppSettings["InvokeUserPwd"];
        // 产品线路所属目的地深度
        public static string DestinationDepth = System.Configuration.ConfigurationManager.AppSettings["DestinationDepth"];
        // 成交短信发送开关
        public static bool ShortMessage = string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings["ShortMessage"]) || bool.Parse(System.Configuration.ConfigurationManager.AppSettings["ShortMessage"]);
        // 成交微信短信发送组
        public static string WeiXinMsgGroups = string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings["WeiXinMsgGroups"]) ? "" : System.Configuration.ConfigurationManager.AppSettings["WeiXinMsgGroups"];
        // 成交微信短信发送用户
        public static string WeiXinMsgUsers = string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings["WeiXinMsgUsers"]) ? "" : System.Configuration.ConfigurationManager.AppSettings["WeiXinMsgUsers"];
        // cooike域名
        public static string CookieDomain = System.Configuration.ConfigurationManager.AppSettings["CookieDomain"];
        // 秘钥
        public static string RijndaelKey = System.Configuration.ConfigurationManager.AppSettings["RijndaelKey"];
        // 向量
        public static string RijndaelVi = System.Configuration.ConfigurationManager.AppSettings["RijndaelVi"];
        // 目的地域名
        public static string WebIndexUrl = System.Configuration.ConfigurationManager.AppSettings["WebIndexUrl"];
        // 移动端目的地域名
        public static string MobileIndexUrl = System.Configuration.ConfigurationManager.AppSettings["MobileIndexUrl"];
        // 图片域名
        public static string ImgServerUrl = System.Configuration.ConfigurationManager.AppSettings["ImgServerUrl"];
        // OA域名
        public static string OASystemUrl = System.Configuration.ConfigurationManager.AppSettings["OAURL"];
        //供应商系统域名
        public static string ProductSystemUrl = System.Configuration.ConfigurationManager.AppSettings["ProductSystemUrl"];
        //签证域名
        public static string VisaUrl = System.Configuration.ConfigurationManager.AppSettings["VisaUrl"];
        // 款簿游子系统站点ID
        public static string productNumber = System.Configuration.ConfigurationManager.AppSettings["ProductNumber"];
        // 景点介绍站点ID
        public static string JingDionJieShaoClassID = string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings["JingDionJieShaoClassID"]) ? "0" : System.Configuration.ConfigurationManager.AppSettings["JingDionJieShaoClassID"];

        // 成交是否发送微信短信
        public static bool IsSendWeiXinMessage = string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings["IsSendWeiXinMessage"]) || bool.Parse(System.Configuration.ConfigurationManager.AppSettings["IsSendWeiXinMessage"]);
        // 新客下单时是否发送微信短信-付款
        public static bool IsPayMsM = string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings["IsPayMsM"]) || bool.Parse(System.Configuration.ConfigurationManager.AppSettings["IsPayMsM"]);
        // 成交后是否发送会员中心登录信息短信
        public static bool IsOrderMsM = string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings["IsOrderMsM"]) || bool.Parse(System.Configuration.ConfigurationManager.AppSettings["IsOrderMsM"]); 

        // 是否启用会员中心
        public static bool IsMember = string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings["IsMember"]) || bool.Parse(System.Configuration.ConfigurationManager.AppSettings["IsMember"]);

        // 默认服务热线
        public static string DefaultPhone = string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings["DefaultPhone"]) ? "" : System.Configuration.ConfigurationManager.AppSettings["DefaultPhone"];

        // 邮箱账号
        public static string senderMail = ConfigurationManager.AppSettings["senderMail"];
        /// <summary>
        /// These mail and site values start from appSettings but are replaced by InitConfig
        /// whenever the database returns a row.
        /// </summary>
        public static string smtpClient = System.Configuration.ConfigurationManager.AppSettings["smtpClient"];
        public static string senderUser = System.Configuration.ConfigurationManager.AppSettings["senderUser"];
        public static string senderPassWord = System.Configuration.ConfigurationManager.AppSettings["senderPassWord"];
        public static string SiteUrl = System.Configuration.ConfigurationManager.AppSettings["SiteUrl"];

        // 财付通账户ID
        public static string tenPayBargainorID = System.Configuration.ConfigurationManager.AppSettings["tenPayBargainorID"];
        //财付通账密钥
        public static string tenPayBargainorKey = System.Configuration.ConfigurationManager.AppSettings["tenPayBargainorKey"];

        /// <summary>
        /// Needs HttpContext.Current for MapPath, so it must run inside a request, as
        /// Config.InitConfig does.
        /// </summary>
        public static void InitConfig()
        {
 

            //初始化程序路径
            AppPath = HttpContext.Current.Server.MapPath("/");

             ServiceDAL serviceDAL = ServiceDAL.GetServiceDAL();
            // Goes through TagDAL even though it reads site settings, and only row 0 of the result
            // is used.
            DataTable webconfigDT = serviceDAL.TagDAL.ReadWebConfig();
            // An empty table leaves the appSettings values in place.
            if (webconfigDT.Rows.Count > 0)
            {
                DataRow dr = webconfigDT.Rows[0];
                senderMail = ReadTableField.GetString(dr["senderMail"]);
                // The column is SmtpServer, not smtpClient, so renaming either side breaks this
                // mapping.
                smtpClient = ReadTableField.GetString(dr["SmtpServer"]);
                senderUser = ReadTableField.GetString(dr["senderUser"]);
                senderPassWord = ReadTableField.GetString(dr["SenderPassword"]);
                // A null column value replaces the appSettings value with whatever
                // ReadTableField.GetString returns for it.
                SiteUrl = ReadTableField.GetString(dr["SiteUrl"]);
            }
        }
    }
}
