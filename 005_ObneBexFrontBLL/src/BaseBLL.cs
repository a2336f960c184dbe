/*
 * Holds the state shared by the business-logic classes. Each instance takes a ServiceBLL, copies
 * the current shop's ID as text and gets a ServiceDAL from DAL.ServiceDAL.GetServiceDAL;
 * subclasses then set tbName and pk in their own constructors. Subclasses pass ShopID down to
 * their DAL calls so queries cover one shop. AllMobileShopID can widen that to a comma-joined list
 * of shop IDs, built from the shop table and cached in a static field shared by every instance.
 * The other helpers log errors, copy name/value form rows onto an object's properties, and build
 * log keys from table name, key column and ID.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Text;
using Obrobex.Function;
using Obrobex.DBUtility;
using System.Net.Json;
using ObneBex.Front.COM;
using System.Web;
using ObneBex.Front.BLL.HttpUtil;

namespace ObneBex.Front.BLL
{
    /// <summary>
    /// 业务逻辑类基础信息
    /// </summary>
    public class BaseBLL
    {
        public BaseBLL(ServiceBLL _serviceBLL)
        {
            serviceBLL = _serviceBLL;
            // Reads through the field assigned just above, so the two lines must stay in this
            // order; a null ServiceBLL or shopEntity throws here. The ID is kept as text, e.g. 12
            // becomes "12".
            shopID = serviceBLL.shopEntity.ShopID.ToString();
            serviceDAL = DAL.ServiceDAL.GetServiceDAL();
        }

        /// <summary>
        /// Service BLL
        /// </summary>
        protected ServiceBLL serviceBLL = null;

        /// <summary>
        /// Service DAL
        /// </summary>
        protected DAL.ServiceDAL serviceDAL = null;

        /// <summary>
        /// 表名
        /// </summary>
        public string tbName = string.Empty;

        /// <summary>
        /// 表的主键
        /// </summary>
        public string pk = string.Empty;


        private string shopID = string.Empty;

        private object lockObj = new object();

        /// <summary>
        /// 渠道商ID（ShopID）
        /// </summary>
        public string ShopID
        {
            get { return shopID; }
            set { shopID = value; }
        }

        /// <summary>
        /// Static, so the list built by the first qualifying call is shared by every instance and
        /// every shop for the life of the process. It is rebuilt only while it is null, empty or
        /// whitespace.
        /// </summary>
        private static string allMobileShopID = string.Empty;
        /// <summary>
        /// 全部手机站所属渠道商ID（ShopID），如果为手机站则返回所有的ShopID，否则返回ShopID
        /// </summary>
        public string AllMobileShopID
        {
            get
            {
                // Only the mobile site whose ShopID is 1 gets the combined list; every other shop,
                // mobile or not, gets its own ID.
                if (serviceBLL.shopEntity.IsMobile && serviceBLL.shopEntity.ShopID == 1)
                {
                    // If no shop has a mobile domain the result is empty, the cache stays empty,
                    // and the shop table is read again on the next call.
                    if (string.IsNullOrWhiteSpace(allMobileShopID))
                    {
                        allMobileShopID = GetAllMobileShopID();
                    }
                    return allMobileShopID;
                }
                else
                {
                    return shopID;
                }
            }
        }

        /// <summary>
        /// 写错误日志
        /// </summary>
        /// <param name="intro">内容</param>
        /// <param name="errType">错误类型</param>
        public void AddErrLog(String intro, String errType)
        {
            // The log folder is resolved through HttpContext.Current, so this only works while a
            // web request is in progress.
            FilesOP.WriteErrLog(intro, System.Web.HttpContext.Current.Server.MapPath("~/App_Data/logs/"));
        }

        /// <summary>
        /// 把表单数据绑定到实体
        /// </summary>
        /// <typeparam name="T">实体类型，如：Parameter</typeparam>
        /// <param name="t">实体对象</param>
        /// <param name="form">表单数据DataTable</param>
        public void GetModelValue<T>(T t, DataTable form)
        {
            // Column 0 of each row is taken as the field name and column 1 as its value; a
            // repeated name keeps the value of the last row.
            Hashtable ht = new Hashtable();
            foreach (DataRow row in form.Rows)
            {
                ht[row[0]] = row[1];
            }
            Type type = t.GetType();
            PropertyInfo[] pi = type.GetProperties();
            foreach (PropertyInfo p in pi)
            {
                // Keys are matched with default equality, so string names are case-sensitive;
                // properties with no matching row keep their current values.
                if (ht.ContainsKey(p.Name))
                {
                    // Values are assigned without conversion, so each value's type must match its
                    // property. DBNull is first turned into an empty string, which only a string
                    // property accepts.
                    if (ht[p.Name] == DBNull.Value)
                        ht[p.Name] = "";
                    p.SetValue(t, ht[p.Name], null);
                }
            }
        }

        /// <summary>
        /// 获取表的主键ID结合主键值，如果Table为T_Pay，ID=1，则结果：T_Pay.payid1
        /// </summary>
        /// <param name="ID">表的主键ID</param>
        /// <returns>T_Pay.payid1这样的String</returns>
        public string GetUserLogClassID(String tbName, String pk, object ID)
        {
            // No separator goes between key column and ID: tbName "s_shop", pk "shopid" and ID 7
            // give "s_shop.shopid7".
            return string.Format("{0}.{1}{2}", tbName, pk, ID);
        }

        /// <summary>
        /// 获取表的主键ID结合主键值，如果Table为T_Pay，ID=1，则结果：T_Pay.payid1
        /// </summary>
        /// <param name="ID">表的主键ID</param>
        /// <returns>T_Pay.payid1这样的String</returns>
        public string GetUserLogClassID(object ID)
        {
            // Uses the tbName and pk set by the subclass constructor, e.g. in ShopBLL ID 3 gives
            // "s_shop.shopid3".
            return GetUserLogClassID(tbName, pk, ID);
        }

        /// <summary>
        /// 获取所有在手机站绑定过域名的渠道商ID，如果一个渠道商都没有则返回空字符串
        /// </summary>
        public string GetAllMobileShopID()
        {
            string IDs = string.Empty;
            DataTable dt = serviceDAL.ShopDAL.ListAll();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A row is skipped when its MobileDomain reads as null, empty or whitespace; each
                // kept ShopID is appended with a trailing comma.
                if (!string.IsNullOrWhiteSpace(Obrobex.DBUtility.ReadTableField.GetString(dt.Rows[i]["MobileDomain"])))
                {
                    IDs += Obrobex.DBUtility.ReadTableField.GetString(dt.Rows[i]["ShopID"]) + ",";
                }
            }
            // Trimming drops the last comma, so shops 2 and 5 give "2,5"; no matches give an empty
            // string.
            return IDs.Trim(',');
        }
    }
}
