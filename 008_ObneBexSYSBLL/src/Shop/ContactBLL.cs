/*
 * Business logic for a shop's contact entries, scoped by the current ShopID for listing and for
 * new entries, with each save recorded through AddUserLog. Unlike most BLLs here, Save and Delete
 * do not catch exceptions, so DAL failures reach the caller.
 */
using Obrobex.DBUtility;
using System.Collections.Specialized;
using System.Data;
using ObneBex.SYS.DAL.Shop;

namespace ObneBex.SYS.BLL.Shop
{
    /// <summary>
    /// 联系方式
    /// </summary>
    public class ContactBLL : BaseBLL
    {
        private ContactDAL contactDAL = ClassFactory.GetContactDAL();

        /// <summary>
        /// The injected ServiceBLL supplies the logged-in user recorded in log entries.
        /// </summary>
        public ContactBLL(ServiceBLL serviceBLL)
        {
            this.ServiceBLL = serviceBLL;
        }

        /// <summary>
        /// 联系方式实体列表
        /// </summary>
        public DataTable List(string cTypeID)
        {
            return this.contactDAL.List(ShopID, cTypeID);
        }

        /// <summary>
        /// 联系方式实体列表
        /// </summary>
        public DataTable List()
        {
            // Passes an empty type ID to the DAL in place of a type filter.
            return this.contactDAL.List(ShopID, "");
        }

        /// <summary>
        /// 读取联系方式信息
        /// </summary>
        /// <param name="contactID"></param>
        /// <returns></returns>
        public DataTable Read(string contactID)
        {
            if (string.IsNullOrWhiteSpace(contactID))
            {
                // Blank or whitespace IDs are mapped to "0" so the DAL always receives an ID.
                contactID = "0";
            }
            return this.contactDAL.Read(contactID);
        }

        /// <summary>
        /// 保存联系方式
        /// </summary>
        /// <param name="contactID"></param>
        /// <param name="values"></param>
        public string Save(ref string contactID, NameValueCollection values)
        {
            string ContAct = values["Name"];
            if (string.IsNullOrEmpty(ContAct))
            {
                return "Name参数不能为";
            }

            #region 业务
            NameValueCollection paramDic = new NameValueCollection(values);
            // Insert or update is chosen by the ref contactID, not by any ID in the posted values;
            // only inserts get the current ShopID.
            if ("0" == contactID)
            {
                paramDic["shopID"] = ShopID;
                contactID = contactDAL.Insert(paramDic);
                // Logged with this instance's tbName and pk fields; the entry's key uses the ID
                // returned by the DAL.
                AddUserLog("添加联系方式" + ContAct, tbName, pk, contactID, this.ServiceBLL.WebSafe.UserLoginCookes.UserID, this.ServiceBLL.WebSafe.UserLoginCookes.UserName);
            }
            else
            {
                contactID = contactDAL.Update(paramDic);
                AddUserLog("修改联系方式" + ContAct, tbName, pk, contactID, this.ServiceBLL.WebSafe.UserLoginCookes.UserID, this.ServiceBLL.WebSafe.UserLoginCookes.UserName);
            }
            #endregion
            return "True";
        }

        /// <summary>
        /// 删除单条联系方式操作
        /// </summary>
        /// <param name="contactID"></param>
        public string Delete(string contactID)
        {
            // Only exactly one deleted row counts as success; zero rows, or more than one, returns
            // the failure message.
            if (this.contactDAL.Delete(contactID) == 1)
            {
                return "True";
            }
            else
            {
                return "删除失败";
            }
        }

    }
}
