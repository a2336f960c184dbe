/*
 * Resolves area names and lists areas from the H_Area table as cached by StaticTables, so neither
 * method queries the database directly here.
 */
using Obrobex.DBUtility;
namespace ObneBex.SYS.DAL.Hotel
{
    /// <summary>
    /// H_Area
    /// </summary>
    public class AreaDAL : BaseDAL
    {
        /// <summary>
        /// 通过缓存 返回城市名称
        /// </summary>
        public string GetAreaName(string areaID)
        {
            // A null or empty ID returns "" before any filter expression is built from it.
            if (string.IsNullOrEmpty(areaID))
            {
                return "";
            }
            // areaID is placed straight into a DataTable.Select expression over the cached AreaID,
            // AreaName and PinYin columns, and AreaName is then read from the matching rows.
            System.Data.DataRow[] rows = StaticTables.GetSTable("H_Area", "AreaID,AreaName,PinYin").Select(string.Format("AreaID={0}", areaID));
            return ReadTableField.GetStringT1Row(rows, "AreaName");
        }

        /// <summary>
        /// 列表（缓存）
        /// </summary>
        public System.Data.DataTable List()
        {
            return StaticTables.GetSTable("H_Area");
        }
    }
}
