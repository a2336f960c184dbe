/*
 * Flight business layer that hands each list query straight to the flight data-access object
 * reached through serviceDAL. Only the package listing also passes the current ShopID.
 */
using System.Data;
using System.Web;
using Obrobex.DBUtility;
using Obrobex.Function;
using ObneBex.Front.BLL;
using ObneBex.Front.COM;
using ObneBex.Front.DAL;

namespace ObneBex.Front.BLL.Flight
{
    /// <summary>
    /// 机票服务类
    /// </summary>
    public class FlightBLL : BaseBLL
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public FlightBLL(ObneBex.Front.BLL.ServiceBLL _serviceBLL)
            : base(_serviceBLL)
        {
            // The table name and key set here are car-rental values, although the class serves
            // flight queries.
            tbName = "c_carrental";
            pk = "carrentalid";
        }

        #region 机票

        /// <summary>
        /// 顶部机票列表
        /// </summary>
        /// <param name="topNum"></param>
        /// <returns></returns>
        public DataTable ListTop(string topNum, string DepartureTagID = null, string ArrivalTagID = null)
        {
            // Both tag filters are optional and are passed through as null when omitted.
            return serviceDAL.FlightDAL.ListTop(topNum, DepartureTagID, ArrivalTagID);
        }

        /// <summary>
        /// 获取套票对应的机票列表
        /// </summary>
        /// <param name="packageID"></param>
        /// <returns></returns>
        public DataTable ListByPackageID(string packageID) {
            return serviceDAL.FlightDAL.ListByPackageID(packageID);
        }

        /// <summary>
        /// 机票列表
        /// </summary>
        /// <param name="topNum"></param>
        /// <returns></returns>
        public DataTable PackageListTop(string topNum)
        {
            // Unlike the other queries, this one is limited to the current ShopID.
            return serviceDAL.FlightDAL.PackageListTop(topNum, ShopID);
        }
        #endregion
    }
}
