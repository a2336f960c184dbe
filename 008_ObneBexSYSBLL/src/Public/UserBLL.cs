/*
 * Builds a user-name list for a jQuery autocomplete from the users that
 * ServiceBLL.WebSafe.SearchUser returns.
 */
using System.Data;
using Obrobex.DBUtility;

namespace ObneBex.SYS.BLL.Public
{
    /// <summary>
    /// 用户业务层
    /// </summary>
    public class UserBLL:BaseBLL
    {
        public UserBLL(ServiceBLL service)
        {
            // AutoCompleteUserJson reaches WebSafe through this service, so the service must be
            // given here.
            this.ServiceBLL = service;
        }

        /// <summary>  
        /// 返回jquery自动完成所需的json格式数据  
        /// </summary>  
        public string AutoCompleteUserJson(string userName)  
        {
            DataTable dt=this.ServiceBLL.WebSafe.SearchUser(userName);
            
            string result=string.Empty;
            string curItem=string.Empty;
            // Each name is wrapped in double quotes, joined with commas and then bracketed. Rows
            // "amy" and "bob" give ["amy","bob"], and no rows give [].
            foreach(DataRow dr in dt.Rows)
            {
                curItem=ReadTableField.GetString(dr["userName"]);
                if(string.IsNullOrEmpty(result))
                {
                    result=string.Format("\"{0}\"",curItem);
                }
                else
                {
                    result+=string.Format(",\"{0}\"",curItem);
                }
            }
            result=string.Format("[{0}]",result);

            return result;
        }
	}
}
