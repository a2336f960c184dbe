/*
 * Looks up payment-type names and lists payment types from the StaticTables cache of H_PayType.
 */
using Obrobex.DBUtility;
namespace ObneBex.SYS.DAL.Hotel
{
    /// <summary>
    /// H_PayType
    /// </summary>
    public class PayTypeDAL : BaseDAL
    {

        /// <summary>
        /// 通过缓存 返回付款类型名称
        /// </summary>
        public string GetPayTypeName(string payTypeID)
        {
            // The ID goes straight into a DataTable.Select filter on payTypeID, and PTName is read
            // from the matching rows.
            System.Data.DataRow[] rows = StaticTables.GetSTable("H_PayType").Select(string.Format("payTypeID={0}", payTypeID));
            return ReadTableField.GetStringT1Row(rows, "PTName");
        }

        /// <summary>
        /// 列表（缓存）
        /// </summary>
        public System.Data.DataTable List()
        {
            return StaticTables.GetSTable("H_PayType");
        }	
    }
}
