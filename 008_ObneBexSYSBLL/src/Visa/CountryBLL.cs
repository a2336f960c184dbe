/*
 * Maintains visa countries in V_Country through the Country part of a VisaDAL: name lookup, tag
 * lists, option rendering, plain and paged lists, order edits, deletion and a validated save. The
 * constructor sets the ServiceBLL that supplies the logged-in user, plus the tbName and pk values
 * recorded by AddUserLog. Save checks required fields and duplicate names and pinyin, inserts or
 * updates, logs the change, then writes the country's tags from the submitted values. Methods that
 * return a status use "True" for success and a message otherwise.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Specialized;
using ObneBex.SYS.DAL.Visa;
using Obrobex.DBUtility;

namespace ObneBex.SYS.BLL.Visa
{
    //国家
    public class CountryBLL : BaseBLL
    {
        private VisaDAL visaDAL = ClassFactory.GetVisaDAL();


        #region 构造与初始化

        /// <summary>
        /// A ServiceBLL is required because Save logs the user from
        /// ServiceBLL.WebSafe.UserLoginCookes.
        /// </summary>
        public CountryBLL(ServiceBLL serviceBLL)
        {
            this.ServiceBLL = serviceBLL;
            tbName = "V_Country";
            pk = "CountryID";
        }

        #endregion

        /// <summary>
        /// 取相应的国家名称
        /// </summary>
        /// <param name="countryID"></param>
        /// <returns></returns>
        public string GetCountryName(string countryID)
        {
            // An empty ID returns "" without a query.
            if (string.IsNullOrEmpty(countryID))
            {
                return "";
            }
            return visaDAL.Country.GetCountryName(countryID);
        }

        /// <summary>
        /// 读出国家标签
        /// </summary>
        /// <param name="countryID"></param>
        /// <returns></returns>
        public DataTable ListTag(string countryID)
        { 
            return visaDAL.Country.ListTag(countryID);
        }

        /// <summary>
        /// 返回国家options
        /// </summary>
        /// <param name="selectedID"></param>
        /// <returns></returns>
        public string GetCountryOption(string selectedID)
        {
            // Lists every country by passing an empty area and keyword. The selected option is
            // matched on countryID as text.
            DataTable dt = visaDAL.Country.List("","");
            StringBuilder optionBuilder = new StringBuilder();
            string conID;
            foreach (DataRow dr in dt.Rows)
            { 
                conID = ReadTableField.GetString(dr["countryID"]);
                if (selectedID == conID)//'如果列表当前行的ID等于被选中的ID
                {
                    optionBuilder.AppendFormat("<option value=\"{0}\" selected=\"selected\">{1}</option>", conID, dr["CountryName"]);
                }
                else
                {
                    optionBuilder.AppendFormat("<option value=\"{0}\">{1}</option>", conID, dr["CountryName"]);
                } 

            }
            return optionBuilder.ToString();
        }

        /// <summary>
        /// 读出一个国家
        /// </summary>
        /// <param name="CountryID"></param>
        /// <returns></returns>
        public DataTable Read(string CountryID)
        {
            return visaDAL.Country.Read(CountryID);
        }

        /// <summary>
        /// 读出列表
        /// </summary>
        /// <param name="AreaID">指定区域，空为全部</param>
        /// <returns></returns>
        public DataTable List(string AreaID,string keyWord)
        {
            return visaDAL.Country.List(AreaID, keyWord);
        }

        /// <summary>
        /// 读出分页表
        /// </summary>
        /// <param name="pageSize">每页条数 nul</param>
        /// <param name="pageIndex">页数，默认1</param>
        /// <param name="AreaID">指定区域，空为全部</param>
        /// <param name="keyWord">模糊查询关键字 null</param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string AreaID, string keyWord)
        {
            return visaDAL.Country.ListPage(pageSize, pageIndex, AreaID, keyWord);
        }

        #region 更新排序

        /// <summary>
        /// 设置国家排序ID
        /// </summary>
        /// <param name="nv"></param>
        /// <returns></returns>
        public string UpdateOrderID(NameValueCollection nv)
        {
            // Both fields are required. int.Parse below can throw on non-numeric input, and that
            // exception is not caught here.
            if (string.IsNullOrEmpty(nv["CountryID"]) || string.IsNullOrEmpty(nv["OrderID"]))
            {
                return "CountryID/OrderID 为空";
            }
            int n = visaDAL.Country.SetOrderID(int.Parse(nv["CountryID"]), int.Parse(nv["OrderID"]));
            // Only exactly one updated row counts as success and is logged. Any other count is
            // returned as "影响行数：n".
            if (n == 1)
            {
                AddUserLog("设置排序ID", tbName, pk, nv["CountryID"]);
                return "True";
            }
            else
            {
                return "影响行数：" + n;
            }
        }
        #endregion

        /// <summary>
        /// 删除一个国家
        /// </summary>
        /// <param name="countryID">首项不能为空</param>
        /// <returns></returns>
        public string Delete(string countryID)
        {
            if (string.IsNullOrEmpty(countryID))
            {
                return "国家countryID不能为空";
            }
            try
            {
                // Zero deleted rows returns a message, and data-layer exceptions come back as
                // their message text.
                if (visaDAL.Country.Delete(countryID) > 0)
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
        /// 更新及创建
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string Save(ref string countryID, NameValueCollection values)
        {
            string countryOld = values["CountryName"];
            string pyOld = values["PinYin"];
            // countryID, CountryName and PinYin must all be present, and the message echoes what
            // was received.
            if (string.IsNullOrEmpty(values["countryID"])
                || string.IsNullOrEmpty(countryOld)
                || string.IsNullOrEmpty(pyOld))
            {
                return "countryID/CountryName参数不能为 countryID=" + values["countryID"] + " CountryName=" + countryOld + " PinYin=" + pyOld;
            }

            // Only the copy receives the OrderID default; UpdateTag below is given the caller's
            // original values.
            NameValueCollection nv = new NameValueCollection(values);
            
            countryID = nv["countryID"];

            //OrderID...
            nv["OrderID"] = string.IsNullOrEmpty(values["OrderID"]) ? "0" : values["OrderID"];

            // Both duplicate checks run before any write, each receiving the current countryID
            // together with the name or the pinyin.
            if (visaDAL.Country.GetCountryCountByName(countryID, countryOld) > 0)
            {
                return "国家名字已经存在：" + countryOld;   
            }
            if (visaDAL.Country.GetCountryCountByPinYin(countryID, pyOld) > 0)
            {
                return "国家拼音已经存在：" + pyOld + ",可在名称后加数字,以消除重覆！";  
            }

            // "0" creates the country, and the ID from Insert or Update replaces countryID and is
            // returned through ref. Insert, Update and UpdateTag are not wrapped in a try, so
            // their exceptions reach the caller.
            if ("0" == countryID)
            {
                //新建
                countryID = visaDAL.Country.Insert(nv);
                // The log text is the action with the submitted country name appended.
                AddUserLog("添加国家" + countryOld, tbName, pk, countryID, ServiceBLL.WebSafe.UserLoginCookes.UserID, ServiceBLL.WebSafe.UserLoginCookes.UserName);
            }
            else//更新
            {
                countryID = visaDAL.Country.Update(nv);
                AddUserLog("修改国家" + countryOld, tbName, pk, countryID, ServiceBLL.WebSafe.UserLoginCookes.UserID, ServiceBLL.WebSafe.UserLoginCookes.UserName);
            }


            //更新签证国家属性
            visaDAL.Country.UpdateTag(countryID, values);
            // Success is reported once UpdateTag has run, with the ID returned by Insert or
            // Update.
            return "True";
        }


    }
}
