/*
 * Reads line suppliers from the L_Seller table returned by StaticTables.GetSTable, either as the
 * whole table or as one seller's name.
 */
using System.Data;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Line
{
    /// <summary>
    /// 线路供应商
    /// </summary>
    public class SellerDAL : BaseDAL
    {
        /// <summary>
        /// 得到线路供应名称
        /// </summary>
        public string GetSellerName(string sellerID)
        {
            // sellerID is written unquoted into the DataTable.Select filter, so numeric text is
            // expected.
            DataRow[] dr = StaticTables.GetSTable("L_Seller").Select(string.Format("SellerID={0}", sellerID));
            return ReadTableField.GetStringT1Row(dr, "SellerName");
        }

        /// <summary>
        /// 得到线路供应商列表
        /// </summary>
        public DataTable List()
        {
            return StaticTables.GetSTable("L_Seller");
        }
    }
}
