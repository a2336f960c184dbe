/*
 * Reads C_Brand rows, both the brand list for one site and a single brand by ID, each as a
 * DataTable through the inherited DA helper.
 */
using System.Data;
using ObneBex.Front.DAL;

namespace ObneBex.Front.DAL.Cruise
{
    /// <summary>
    /// 品牌
    /// </summary>
    public class BrandDAL : BaseDAL
    {
        /// <summary>
        /// 品牌列表
        /// </summary>
        /// <param name="shopID">站点</param>
        /// <returns></returns>
        public DataTable List(string shopID)
        {
            // Brands with a negative OrderID are hidden; the rest sort by OrderID descending, then
            // by BrandID ascending.
            string sql = "SELECT * FROM [C_Brand] where ShopID=@ShopID and orderID>=0 order by OrderID desc,[BrandID] ";
            System.Data.Common.DbParameter[] dbp = new System.Data.Common.DbParameter[1];
            dbp[0] = DA.CreateParameter("@shopID", "", shopID);
            return DA.GetDataTable(sql,dbp);
        }

        /// <summary>
        /// 品牌
        /// </summary>
        /// <param name="brandID"></param>
        /// <returns></returns>
        public DataTable Read(string brandID)
        {
            // A null or empty brandID is replaced with "0", so the query still runs with a value.
            if (string.IsNullOrEmpty(brandID)) { brandID = "0"; }
            string sql = "SELECT * FROM [C_Brand] where brandID=@BrandID";
            System.Data.Common.DbParameter[] dbp = new System.Data.Common.DbParameter[1];
            dbp[0] = DA.CreateParameter("@BrandID", "", brandID);
            return DA.GetDataTable(sql, dbp);
        }

    }
}
