/*
 * Reads the site's application settings from ConfigurationManager.AppSettings into public static
 * fields, once, when the type is initialized. A missing, empty or whitespace-only value never
 * reaches a field: plain strings become "", and a few fall back to a literal default such as "90"
 * or "false". WebSafeCacheTicks, WebSafeLocalData and Config stay strings, so any caller that
 * needs a number or a flag must parse them itself. The module switches go through bool.Parse,
 * which accepts only true or false in any letter case, with surrounding whitespace ignored. Any
 * other text throws FormatException while the type initializes, and every later access then fails
 * with TypeInitializationException.
 */
using System;
using System.Configuration;

namespace ObneBex.SYS.Config
{
    /// <summary>
    /// The fields are plain mutable statics, not readonly, so any code in the process can overwrite
    /// a setting after it is loaded. They are assigned in textual order, and none depends on
    /// another. Worked cases for a switch such as Hotel: "True" parses to true. A missing key
    /// becomes "false", which parses to false. "1" or "yes" throws. For a string such as OAURL, a
    /// value of three spaces is replaced by "", not kept.
    /// </summary>
    public static class ConfigConst
    {

        /// <summary>
        /// Hard-coded rather than read from settings; the path starts and ends with a slash,
        /// relative to the application root.
        /// </summary>
        public static string logsDir = "/App_Data/logs/";
        /// <summary>
        /// Same form as logsDir, and likewise fixed in code rather than taken from AppSettings.
        /// </summary>
        public static string JsLogsDir = "/App_Data/jslogs/";
        /// <summary>
        /// 当前系统版本
        /// </summary>
        public static string Version = "1.2";
        /// <summary>
        /// OA系统地址
        /// </summary>
        public static string OAURL = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["OAURL"]) ? "" : ConfigurationManager.AppSettings["OAURL"];
        /// <summary>
        /// 图片地址
        /// </summary>
        public static string ImgServerUrl = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["ImgServerUrl"]) ? "" : ConfigurationManager.AppSettings["ImgServerUrl"];
        /// <summary>
        /// 站点Key
        /// </summary>
        public static string SiteKey = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["SiteKey"]) ? "" : ConfigurationManager.AppSettings["SiteKey"];
        /// <summary>
        /// 默认创建人
        /// </summary>
        public static string invokeUserName = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["invokeUserName"]) ? "" : ConfigurationManager.AppSettings["invokeUserName"];
        /// <summary>
        /// 创建人密码
        /// </summary>
        public static string invokeUserPwd = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["invokeUserPwd"]) ? "" : ConfigurationManager.AppSettings["invokeUserPwd"];

        /// <summary>
        /// 全网默认缓存时间
        /// </summary>
        public static string WebSafeCacheTicks = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["WebSafeCacheTicks"]) ? "90" : ConfigurationManager.AppSettings["WebSafeCacheTicks"];
        /// <summary>
        /// 是否读取本地页面
        /// </summary>
        public static string WebSafeLocalData = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["WebSafeLocalData"]) ? "false" : ConfigurationManager.AppSettings["WebSafeLocalData"];
        /// <summary>
        ///  是否支持软件修改
        /// </summary>
        public static string Config = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["Config"]) ? "false" : ConfigurationManager.AppSettings["Config"];

        /// <summary>
        /// 包船模块
        /// </summary>
        public static bool SELRABEX = bool.Parse(string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["SELRABEX"]) ? "false" : ConfigurationManager.AppSettings["SELRABEX"]);


        /// <summary>
        /// 留言模块
        /// </summary>
        public static bool GuestBook = bool.Parse(string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["GuestBook"]) ? "false" : ConfigurationManager.AppSettings["GuestBook"]);


        /// <summary>
        /// 在线报价模块
        /// </summary>
        public static bool Line = bool.Parse(string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["Line"]) ? "false" : ConfigurationManager.AppSettings["Line"]);


        /// <summary>
        /// 邮轮模块
        /// </summary>
        public static bool Yacht = bool.Parse(string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["Yacht"]) ? "false" : ConfigurationManager.AppSettings["Yacht"]);


        /// <summary>
        /// 游轮模块
        /// </summary>
        public static bool Cruise = bool.Parse(string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["Cruise"]) ? "false" : ConfigurationManager.AppSettings["Cruise"]);
        
        /// <summary>
        /// 酒店模块
        /// </summary>
        public static bool Hotel = bool.Parse(string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["Hotel"]) ? "false" : ConfigurationManager.AppSettings["Hotel"]);
        
        /// <summary>
        /// 飞机票模块
        /// </summary>
        public static bool Flight = bool.Parse(string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["Flight"]) ? "false" : ConfigurationManager.AppSettings["Flight"]);


        /// <summary>
        /// 签证模块
        /// </summary>
        public static bool Visa = bool.Parse(string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["Visa"]) ? "false" : ConfigurationManager.AppSettings["Visa"]);

        /// <summary>
        /// 上传并使用图文模块
        /// </summary>
        public static bool AllPic = bool.Parse(string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["AllPic"]) ? "false" : ConfigurationManager.AppSettings["AllPic"]);

        /// <summary>
        /// 图文锁
        /// </summary>
        public static bool LockPic = bool.Parse(string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["LockPic"]) ? "false" : ConfigurationManager.AppSettings["LockPic"]);

        /// <summary>
        /// 地图
        /// </summary>
        public static bool Map = bool.Parse(string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["Map"]) ? "false" : ConfigurationManager.AppSettings["Map"]);


        /// <summary>
        /// 天气
        /// </summary>
        public static bool Weather = bool.Parse(string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["Weather"]) ? "false" : ConfigurationManager.AppSettings["Weather"]);

        /// <summary>
        /// 标签管理
        /// </summary>
        public static bool TagManage = bool.Parse(string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["TagManage"]) ? "false" : ConfigurationManager.AppSettings["TagManage"]);

        /// <summary>
        ///有赞接口
        /// </summary>
        public static bool isYouZan = bool.Parse(string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["isYouZan"]) ? "false" : ConfigurationManager.AppSettings["isYouZan"]);

        /// <summary>
        ///有赞同源Tagid
        /// </summary>
        public static string YouZanCogradientTagID = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["YouZanCogradientTagID"]) ? "" : ConfigurationManager.AppSettings["YouZanCogradientTagID"];


        /// <summary>
        /// 有赞App_ID
        /// </summary>
        public static string YouZanAppID = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["YouZanAppID"]) ? "" : ConfigurationManager.AppSettings["YouZanAppID"];

        /// <summary>
        /// 有赞 App_Secert
        /// </summary>
        public static string YouZanAppSecert = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["YouZanAppSecert"]) ? "" : ConfigurationManager.AppSettings["YouZanAppSecert"];

        /// <summary>
        /// 有赞标签列表
        /// </summary>
        public static string YouZanTagMapping = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["YouZanTagMapping"]) ? "" : ConfigurationManager.AppSettings["YouZanTagMapping"];


    }
}
