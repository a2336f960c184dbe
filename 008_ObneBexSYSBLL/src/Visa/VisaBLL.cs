/*
 * Business logic for visa records. It passes paging, reading, deleting and saving through to
 * VisaDAL and renders lookup tables as HTML option lists. It also builds a visa detail page
 * address from the owning shop's domain. Write methods report their outcome as a string: "True" on
 * success, otherwise a message. The constructor sets tbName and pk, and AddUserLog uses them to
 * log changes after a save or an order update.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using ObneBex.SYS.DAL;
using ObneBex.SYS.DAL.Visa;
using Obrobex.Function;
using Obrobex.DBUtility;
using ReadTableField = Obrobex.DBUtility.ReadTableField;
using System.Text;

namespace ObneBex.SYS.BLL.Visa
{
    /// <summary>
    /// 签证业务
    /// </summary>
    public class VisaBLL : BaseBLL
    {
        /// <summary>
        /// Each VisaBLL instance gets its own data-access object from the factory.
        /// </summary>
        private VisaDAL visaDAL = ClassFactory.GetVisaDAL();
        /// <summary>
        /// Stays null until the Country property is first read.
        /// </summary>
        private CountryBLL _country = null;

        #region 构造函数 -- VisaBLL(ServiceBLL serviceBLL)
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="serviceBLL"></param>
        public VisaBLL(ServiceBLL serviceBLL)
        {
            // tbName and pk name the table and key that AddUserLog records in Save and
            // UpdateOrderID.
            tbName = "V_Visa";
            pk = "VisaID";
            this.ServiceBLL = serviceBLL;
        }
        #endregion

        #region 国家 -- CountryBLL Country
        /// <summary>
        /// 国家
        /// </summary>
        public CountryBLL Country
        {
            get
            {
                // The CountryBLL is created on first access, shares this object's ServiceBLL, and
                // is reused on later reads.
                if (_country == null)
                {
                    _country = new CountryBLL(this.ServiceBLL);
                }
                return _country;
            }
        }
        #endregion

        #region 签证&资料 -- 查询,删除,保存

        /// <summary>
        /// 查询签证
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="CountryID"></param>
        /// <param name="TypeID"></param>
        /// <param name="keyWord"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string CountryID, string TypeID, string keyWord, string orderBy)
        {
            // All arguments go to the DAL as strings; this layer does no parsing or validation.
            return visaDAL.ListPage(pageSize, pageIndex, CountryID, TypeID, keyWord, orderBy);
        }

        /// <summary>
        /// 删除签证
        /// </summary>
        /// <param name="VisaID"></param>
        /// <returns></returns>
        public string Delete(string VisaID)
        {
            // An empty ID returns a message without touching the database.
            if (string.IsNullOrEmpty(VisaID))
            {
                return "签证VisaID不能为空";
            }
            try
            {
                // Returns "True" only when at least one row was deleted; zero rows gives a
                // separate message. Callers must compare the result with "True", because an
                // exception's Message is also returned as a string.
                if (visaDAL.Delete(VisaID) > 0)
                {
                    return "True";
                }
                else
                {
                    return "删除0条记录";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 保存签证&资料&资料模块
        /// </summary>
        /// <param name="VisaID"></param>
        /// <param name="values">返回 更新签证ID，其它数据见接口文档</param>
        /// <returns></returns>
        [Obsolete]
        public string Save(ref string VisaID, string UserName, NameValueCollection values)
        {
            // VisaID, CountryID, VisaName and TypeID are all required. A VisaID of "0" passes this
            // check and means a new record.
            if (string.IsNullOrEmpty(VisaID)
                || string.IsNullOrEmpty(values["CountryID"])
                || string.IsNullOrEmpty(values["VisaName"])
                || string.IsNullOrEmpty(values["TypeID"]))
            {
                // The failing values are echoed, colon-separated, so the caller can see which one
                // was empty.
                return "VisaID/CountryID/VisaName/TypeID参数不能为 " + VisaID + ":" + values["CountryID"] + ":" + values["VisaName"] + ":" + values["TypeID"];
            }

            // Works on a copy, so the caller's collection is not changed. The copy's OrderID
            // defaults to "0" when missing.
            NameValueCollection model = new NameValueCollection(values);
            model["VisaID"] = VisaID;
            model["OrderID"] = string.IsNullOrEmpty(values["OrderID"]) ? "0" : values["OrderID"];
            // "0" means insert. The new ID from the DAL is written back through the ref parameter,
            // and the update branch does the same.
            if ("0" == VisaID)
            {
                VisaID = visaDAL.Insert(model);
                AddUserLog("添加签证", tbName, pk, VisaID);
            }
            else
            {
                VisaID = visaDAL.Update(model);
                AddUserLog("更新签证", tbName, pk, VisaID);
            }

            // Identity data is saved against the ID from the insert or update, and its string
            // becomes the method's result. There is no try here, so DAL exceptions reach the
            // caller.
            string isOK = visaDAL.UpdateIdentity(VisaID, values);
            return isOK;
        }

        #endregion

        #region 查找 -- 根据签证ID查询 -

        /// <summary>
        /// 根据签证ID查询，获取一条记录
        /// 表：[V_Visa]
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable Read(string VisaID)
        {
            return visaDAL.Read(VisaID);
        }

        #endregion

        #region 业务代码

        /// <summary>
        /// 地域限制下拉列表
        /// </summary>
        /// <returns></returns>
        public string GetAreaOption(string selectedID)
        {
            // Builds one option per area row. An option is marked selected when its AreaID string
            // equals selectedID exactly: "3" matches AreaID 3, but " 3" does not.
            DataTable dt = visaDAL.AreaList();
            StringBuilder result = new StringBuilder();
            string id;
            foreach (DataRow dr in dt.Rows)
            {
                id = ReadTableField.GetString(dr["AreaID"]);
                if (selectedID == id)
                {
                    // AreaName is written into the markup as stored.
                    result.AppendFormat("<option value=\"{0}\" selected=\"selected\">{1}</option>", id, dr["AreaName"]);
                }
                else
                {
                    result.AppendFormat("<option value=\"{0}\">{1}</option>", id, dr["AreaName"]);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Both VisaID and OrderID must be present. int.Parse throws on non-numeric text, and
        /// nothing here catches it.
        /// </summary>
        public string UpdateOrderID(NameValueCollection nv)
        {
            if (string.IsNullOrEmpty(nv["VisaID"]) || string.IsNullOrEmpty(nv["OrderID"]))
            {
                return "VisaID/OrderID 为空";
            }
            int effectRows = visaDAL.SetOrderID(int.Parse(nv["VisaID"]), int.Parse(nv["OrderID"]));
            // Success requires exactly one affected row, which is then logged. Any other count, 0
            // or 2 for example, is returned in the message.
            if (1 == effectRows)
            {
                AddUserLog("设置排序ID", tbName, pk, nv["VisaID"]);
                return "True";
            }
            return "影响行数：" + effectRows;
        }


        /// <summary>
        /// 地域限制列表
        /// </summary>
        /// <returns></returns>
        public DataTable AreaList()
        {
            return visaDAL.AreaList();
        }

        #region 类别
        /// <summary>
        /// 类别
        /// </summary>
        /// <param name="selectedID"></param>
        /// <returns></returns>
        public string GetTypeOption(string selectedID)
        {
            // Same option-building pattern as GetAreaOption, applied to the visa type list.
            DataTable dt = visaDAL.TypeList();
            StringBuilder result = new StringBuilder();
            string id;
            foreach (DataRow dr in dt.Rows)
            {
                id = ReadTableField.GetString(dr["TypeID"]);
                if (selectedID == id)
                {
                    result.AppendFormat("<option value=\"{0}\" selected=\"selected\">{1}</option>", id, dr["TypeName"]);
                }
                else
                {
                    result.AppendFormat("<option value=\"{0}\">{1}</option>", id, dr["TypeName"]);
                }
            }
            return result.ToString();
        }
        #endregion

        /// <summary>
        /// 居留类别列表
        /// </summary>
        /// <param name="selectedID"></param>
        /// <returns></returns>
        public string GetStateOption(string selectedID)
        {
            // Same option-building pattern, applied to residence state rows keyed by StateID.
            DataTable dt = visaDAL.StateList();
            StringBuilder result = new StringBuilder();
            string id;
            foreach (DataRow dr in dt.Rows)
            {
                id = ReadTableField.GetString(dr["StateID"]);
                if (selectedID == id)
                {
                    result.AppendFormat("<option value=\"{0}\" selected=\"selected\">{1}</option>", id, dr["StateName"]);
                }
                else
                {
                    result.AppendFormat("<option value=\"{0}\">{1}</option>", id, dr["StateName"]);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// 使用范围列表
        /// </summary>
        /// <param name="selectedID"></param>
        /// <returns></returns>
        public string GetAuditionOption(string selectedID)
        {
            // Same option-building pattern, applied to audition rows keyed by AuditionID.
            DataTable dt = visaDAL.AuditionList();
            StringBuilder result = new StringBuilder();
            string id;
            foreach (DataRow dr in dt.Rows)
            {
                id = ReadTableField.GetString(dr["AuditionID"]);
                if (selectedID == id)
                {
                    result.AppendFormat("<option value=\"{0}\" selected=\"selected\">{1}</option>", id, dr["AuditionName"]);
                }
                else
                {
                    result.AppendFormat("<option value=\"{0}\">{1}</option>", id, dr["AuditionName"]);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// 取签证资料列表，通过签证ID
        /// </summary>
        /// <param name="VisaID"></param>
        /// <returns></returns>
        public DataTable IdentityList(string VisaID)
        {
            return visaDAL.IdentityList(VisaID);
        }

        /// <summary>
        /// 通过签证类型ID取名称
        /// </summary>
        /// <param name="typeID"></param>
        /// <returns></returns>
        public string GetTypeName(string typeID)
        {
            // A null, empty or whitespace ID returns an empty name without a query.
            if (string.IsNullOrWhiteSpace(typeID)) { return ""; }

            return visaDAL.GetTypeName(typeID);
        }

        /// <summary>
        /// 生成签证详细页面地址
        /// </summary>
        /// <param name="shopID"></param>
        /// <param name="VisaID"></param>
        /// <returns></returns>
        public string CreateWebUrl(object shopID, object VisaID)
        {
            // Visas with no shop get a blank page address instead of a shop URL.
            if (shopID == null || shopID == DBNull.Value)
            {
                return "about:blank";
            }
            string ShopDomain = ReadTableField.GetStringT1Row(this.ServiceBLL.ShopBLL.Read(ReadTableField.GetString(shopID)), "ShopDomain");
            return @"http://" + ShopDomain + "/visa/" + VisaID;
        }
        #endregion
    }
}
