/*
 * Base for the business-logic classes. It lazily resolves per-instance request state: the HTTP
 * context, the application path, the shop ID and a ServiceBLL. It also wraps a BaseDAL obtained
 * from ClassFactory for operation logging, table structure, contact options, API accounts and
 * system parameters. Values read from the request are cached in fields on first access, so an
 * instance keeps reflecting the request in which it was first used. Subclasses use ShopID to scope
 * their queries and AddUserLog to record who changed what.
 */
using System;
using System.Linq;
using System.Web;
using ObneBex.SYS.DAL;
using ObneBex.SYS.BLL;
using ObneBex.SYS.Config;
using Obrobex.Function;
using Obrobex.DBUtility;
using ReadTableField = Obrobex.DBUtility.ReadTableField;
using System.Text;
using System.Data;

namespace ObneBex.SYS.BLL
{
    public class BaseBLL
    {
        /// <summary>
        /// Created on first read unless a subclass constructor has already injected one through the
        /// setter, as SmsSender, ContactBLL and ViewBLL do.
        /// </summary>
        protected ServiceBLL ServiceBLL
        {
            get
            {
                if (serviceBLL == null) {

                    serviceBLL = new ServiceBLL();
                }
                return serviceBLL;
            }
            set { serviceBLL = value; }
        }
        /// <summary>
        /// Captures HttpContext.Current on first read and keeps it for the life of this instance,
        /// even if the instance is later used in another request.
        /// </summary>
        public HttpContext Context
        {
            get
            {
                if (_context == null)
                {
                    _context = HttpContext.Current;
                }
                return _context;
            }
        }

        /// <summary>
        /// Normalises the application path to start and end with a slash, so "shop" becomes
        /// "/shop/", while the root "/" is kept as is. The value is recomputed only while the
        /// cached field is empty.
        /// </summary>
        public string Installdir
        {
            get
            {
                if (string.IsNullOrEmpty(_installdir))
                {
                    _installdir = Context.Request.ApplicationPath;
                    if (_installdir != "/")
                    {
                        if (!_installdir.StartsWith("/"))
                        {
                            _installdir = "/" + _installdir;
                        }
                        if (!_installdir.EndsWith("/"))
                        {
                            _installdir += "/";
                        }
                    }
                }
                return _installdir;
            }
        }
        /// <summary>
        /// The query string value UrlShopID wins over the ShopID cookie, and with neither present
        /// the shop is "-1". Reads HttpContext.Current directly rather than the cached Context.
        /// </summary>
        public string ShopID
        {

            get
            {
                if (string.IsNullOrEmpty(shopID))
                {
                    shopID = HttpContext.Current.Request.QueryString["UrlShopID"];
                    if (string.IsNullOrEmpty(shopID))
                    {
                        if (HttpContext.Current.Request.Cookies["ShopID"] != null)
                        {
                            shopID = HttpContext.Current.Request.Cookies["ShopID"].Value;
                        }
                        else
                        {
                            shopID = "-1";
                        }
                    }
                }
                return shopID;
            }
        }

        #region 操作日志
        /// <summary>
        /// Taken from ClassFactory, which caches DAL instances, so all instances of this class
        /// share the same BaseDAL while the cache keeps it.
        /// </summary>
        private BaseDAL baseDAL = ClassFactory.GetBaseDAL();

        private ServiceBLL serviceBLL = null;

        /// <summary>
        /// Table name and key column that ContactBLL and ViewBLL pass into their log entries; they
        /// stay empty unless assigned.
        /// </summary>
        public string tbName = string.Empty;

        public string pk = string.Empty;

        private HttpContext _context = null;

        private string _installdir = string.Empty;

        private string shopID = string.Empty;

        /// <summary>
        /// 添加用户操作日志
        /// </summary>
        /// <param name="intro"></param>
        /// <param name="tbName"></param>
        /// <param name="pk"></param>
        /// <param name="id"></param>
        /// <param name="userID"></param>
        /// <param name="userName"></param>
        public void AddUserLog(string intro, string tbName, string pk, string id, string userID, string userName)
        {
            // Example: intro "edit", table "T", key "ID", id "5" and user "admin" give
            // "[ObneBex][admin]edit 表：T.ID=5".
            intro = string.Format("[ObneBex][{3}]{4} 表：{0}.{1}={2}", tbName, pk, id, userName, intro);
            // The key joins table and column with a dot but appends the id with no separator, so
            // the example above gives "T.ID5".
            string xKey = string.Format("{0}.{1}{2}", tbName, pk, id);
            string uIp = Context.Request.UserHostAddress.Trim();
            // Convert.ToInt32 turns a null user ID into 0 and throws FormatException for
            // non-numeric text, so nothing is written in that case.
            baseDAL.AddUserLog(intro, Convert.ToInt32(userID), uIp, xKey);
        }
        /// <summary>
        /// 以当前登录用户添加操作日志
        /// </summary>
        /// <param name="intro"></param>
        /// <param name="tbName"></param>
        /// <param name="pk"></param>
        /// <param name="id"></param>
        public void AddUserLog(string intro, string tbName, string pk, string id)
        {
            // The user ID and name come from the login cookie held by ServiceBLL.WebSafe, so the
            // entry is attributed to whoever made this request.
            AddUserLog(intro, tbName, pk, id, ServiceBLL.WebSafe.UserLoginCookes.UserID, ServiceBLL.WebSafe.UserLoginCookes.UserName);
        }
        /// <summary>
        /// 获取表的字段结构
        /// </summary>
        /// <param name="tbName">表名</param>
        /// <returns></returns>
        public DataTable TbStructure(string tbName)
        {
            return baseDAL.TbStructure(tbName);
        }
        #endregion

        #region 联系方式
        /// <summary>
        /// 联系方式选项
        /// </summary>
        /// <param name="cType">1：电话,2：邮箱</param>
        /// <param name="selected"></param>
        /// <returns></returns>
        public string GetContactOption(string cType, string selected)
        {
            // Loads every contact and filters in memory with DataTable.Select, ordering the rows
            // by OrderID. Single quotes are doubled so the value stays a literal in the filter
            // expression, and a null type matches an empty CType.
            DataRow[] dr = baseDAL.ListContact().Select("CType='" + (cType ?? "").Replace("'", "''") + "'", "OrderID");
            StringBuilder sb = new StringBuilder();
            foreach (DataRow row in dr)
            {
                // Compares ContactID as a string, so only rows whose ID equals selected are
                // marked; no matching rows gives an empty string.
                if (selected == row["ContactID"].ToString())
                {
                    sb.AppendFormat("<option value=\"{0}\" selected=\"selected\">{1} [说明：{2}]</option>", row["ContactID"], row["Content"], row["Readme"]);
                }
                else
                {
                    sb.AppendFormat("<option value=\"{0}\">{1} [说明：{2}]</option>", row["ContactID"], row["Content"], row["Readme"]);
                }
            }
            return sb.ToString();
        }
        #endregion

        #region API调用账号
        /// <summary>
        /// 调用账号列表
        /// </summary>
        /// <returns></returns>
        public DataTable ListInvokeuser()
        {
            return baseDAL.ListInvokeuser();
        }
        #endregion

        #region 系统参数
        /// <summary>
        /// 系统参数
        /// </summary>
        /// <returns></returns>
        public DataTable ReadConfig()
        {
            return this.baseDAL.ReadConfig();
        }

        #endregion

        /// <summary>
        /// 替换旧图片URL前的域名
        /// </summary>
        /// <param name="picUrl"></param>
        /// <returns></returns>
        public string GetPicUrl(object picUrl)
        {
            string projUrl = ReadTableField.GetString(picUrl);
            if (projUrl.StartsWith("http://") || string.IsNullOrEmpty(projUrl))
            {
                return projUrl;
            }
            return ("http://img.shop.example" + projUrl);
        }
    }
}
