using System;
using System.Data;
using Obrobex.DBUtility;
using ObneBex.Front.COM;

namespace ObneBex.Front.BLL.Guide
{
    /// <summary>
    /// 导游
    /// </summary>
    public class GuideBLL : BaseBLL
    {
        /// <summary>
        /// tbName and pk feed GetUserLogClassID, e.g. ID 5 gives "G_Guide.GuideID5".
        /// </summary>
        public GuideBLL(ServiceBLL _serviceBLL) : base(_serviceBLL)
        {
            tbName = "G_Guide";
            pk = "GuideID";
        }

        /// <summary>
        /// 导游分页
        /// </summary>
        /// <param name="pageSize">分页大小</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="keyWord">关键字</param>
        /// <param name="orderBy">排序字段，如"column DESC,column2 ASC"</param>
        /// <returns>分页数据DataSet</returns>
        public DataSet ListPage(String pageSize, String pageIndex, String keyWord, String sightsID, String orderBy = "")
        {
            // Listing is limited to the current shop's ShopID.
            return serviceDAL.GuideDAL.ListPage(pageSize, pageIndex, keyWord, sightsID, orderBy, ShopID);
        }

        /// <summary>
        /// 读取导游
        /// </summary>
        /// <param name="guideID">导游ID</param>
        /// <returns>导游</returns>
        public DataTable Read(String guideID)
        {
            // Read, ListSights and ListPrice do not pass ShopID, so any guide ID can be read
            // whatever the current shop.
            return serviceDAL.GuideDAL.Read(guideID);
        }

        /// <summary>
        /// 导游包含的景点
        /// </summary>
        /// <param name="guideID">导游ID</param>
        /// <returns>导游包含的景点</returns>
        public DataTable ListSights(String guideID)
        {
            return serviceDAL.GuideDAL.ListSights(guideID);
        }
      
        /// <summary>
        /// 导游包含的价格
        /// </summary>
        /// <param name="guideID">导游ID</param>
        /// <returns>导游包含的价格</returns>
        public DataTable ListPrice(String guideID)
        {
            return serviceDAL.GuideDAL.ListPrice(guideID);
        }
   
   
    }
}
