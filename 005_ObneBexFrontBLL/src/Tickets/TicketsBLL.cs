using System;
using System.Data;
using Obrobex.DBUtility;
using ObneBex.Front.COM;

namespace ObneBex.Front.BLL.Tickets
{
    /// <summary>
    /// 门票
    /// </summary>
    public class TicketsBLL : BaseBLL
    {
        public TicketsBLL(ServiceBLL _serviceBLL): base(_serviceBLL)
        {
            tbName = "t_tickets";
            pk = "ticketsid";
        }

        /// <summary>
        /// 门票分页
        /// </summary>
        /// <param name="pageSize">分页大小</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="keyWord">关键字</param>
        /// <param name="orderBy">排序字段，如"column DESC,column2 ASC"</param>
        /// <returns>分页数据DataSet</returns>
        public DataSet ListPage(String pageSize, String pageIndex, String keyWord, String sightsID, String orderBy = "")
        {
            // Paging is limited to the current shop; Read below is not.
            return serviceDAL.TicketsDAL.ListPage(pageSize, pageIndex, keyWord, sightsID, orderBy, ShopID);
        }

        /// <summary>
        /// 读取套餐
        /// </summary>
        /// <param name="ticketsID">套餐ID</param>
        /// <returns>门票</returns>
        public DataTable Read(String ticketsID)
        {
            return serviceDAL.TicketsDAL.Read(ticketsID);
        }

        /// <summary>
        /// 读取门票
        /// </summary>
        /// <param name="sightsID">景点ID</param>
        /// <returns>门票</returns>
        public DataTable ReadBySightsID(String sightsID)
        {
            // Filters by the current shop as well as the sight.
            return serviceDAL.TicketsDAL.ReadBySightsID(ShopID, sightsID);
        }
    }
}
