/*
 * Reads car rental records by forwarding paged lists and single reads to CarRentalDAL, adding
 * ShopID to the list query.
 */
using System.Data;
using System.Data.SqlClient;

using ObneBex.Front.DAL;
using ObneBex.Front.COM;


namespace ObneBex.Front.BLL.CarRental
{
    public class CarRentalBLL:BaseBLL
    {
        public CarRentalBLL(ServiceBLL _serviceBLL)
            : base(_serviceBLL)
        {
            tbName = "c_carrental";
            pk = "carrentalid";
        }

        /// <summary>
        /// 列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="keyWord"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string keyWord, string regionID, string orderBy = "")
        {
            // ShopID goes last, after the optional orderBy, which defaults to "".
            return serviceDAL.CarRentalDAL.ListPage(pageSize, pageIndex, keyWord, regionID, orderBy, this.ShopID);
        }

        public DataTable Read(string carRentalID)
        {
            // Looked up by ID alone, without ShopID.
            return serviceDAL.CarRentalDAL.Read(carRentalID);
        }

    }
}
