/*
 * Business logic for shop templates: it lists, reads, saves and deletes views through a ViewDAL
 * from ClassFactory, logging each save with the user from the injected ServiceBLL. Templates are
 * not scoped by shop, and Save and Delete let DAL exceptions propagate to the caller.
 */
using System.Collections.Specialized;
using System.Data;
using ObneBex.SYS.DAL.Shop;

namespace ObneBex.SYS.BLL.Shop
{
    /// <summary>
    /// 模板
    /// </summary>
    public class ViewBLL : BaseBLL
    {
        private ViewDAL viewDAL = ClassFactory.GetViewDAL();

        public ViewBLL(ServiceBLL serviceBLL)
        {
            this.ServiceBLL = serviceBLL;
        }

        /// <summary>
        /// 商铺模板实体列表
        /// </summary>
        public DataTable List(string viewTypeID)
        {
            return this.viewDAL.List(viewTypeID);
        }

        /// <summary>
        /// 商铺模板实体列表
        /// </summary>
        public DataTable List()
        {
            // Passes an empty type ID to the DAL in place of a type filter.
            return this.viewDAL.List("");
        }

        /// <summary>
        /// 读取模板信息
        /// </summary>
        /// <param name="viewID"></param>
        /// <returns></returns>
        public DataTable Read(string viewID)
        {
            if (string.IsNullOrWhiteSpace(viewID))
            {
                viewID = "0";
            }
            return this.viewDAL.Read(viewID);
        }

        /// <summary>
        /// 保存商铺模板
        /// </summary>
        /// <param name="viewID"></param>
        /// <param name="values"></param>
        public string Save(ref string viewID, NameValueCollection values)
        {
            string viewName = values["ViewName"];
            string viewDir=values["ViewDir"];
            // Both the template name and its directory are required; nothing is written when
            // either is empty.
            if (string.IsNullOrEmpty(viewName) || string.IsNullOrEmpty(viewDir))
            {
                return "ViewName/ViewDir参数不能为";
            }

            NameValueCollection paramDic = new NameValueCollection(values);
            // The ref viewID, not the posted values, decides between insert ("0") and update, and
            // it receives the ID the DAL returns.
            if ("0" == viewID)
            {
                viewID = viewDAL.Insert(paramDic); 
                AddUserLog("添加模板" + viewName, tbName, pk, viewID, this.ServiceBLL.WebSafe.UserLoginCookes.UserID, this.ServiceBLL.WebSafe.UserLoginCookes.UserName);
            }
            else
            {
                viewID = viewDAL.Update(paramDic);
                AddUserLog("修改模板" + viewName, tbName, pk, viewID, this.ServiceBLL.WebSafe.UserLoginCookes.UserID, this.ServiceBLL.WebSafe.UserLoginCookes.UserName);
            }
            return "True";
        }

        /// <summary>
        /// 删除单条模板操作
        /// </summary>
        /// <param name="ViewID"></param>
        public string Delete(string ViewID)
        {
            // Success requires exactly one deleted row; any other count returns the failure
            // message.
            if (this.viewDAL.Delete(ViewID) == 1)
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
