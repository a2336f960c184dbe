/*
 * Serves the Y_Star table from the StaticTables cache, either as a whole table or as one star
 * level's name.
 */
using System.Data;

namespace ObneBex.SYS.DAL.Yacht
{
    /// <summary>
    /// 星级，把静态表数据拿出来方便使用
    /// </summary>
    public class Star : BaseDAL
    {
        /// <summary>
        /// 获取星级名称
        /// </summary>
        /// <param name="starID"></param>
        /// <returns></returns>
        public string GetStarName(string starID)
        {
            DataTable dt = StaticTables.GetSTable("Y_Star");
            // starID is placed into a DataTable.Select filter expression, so it must be text that
            // the expression accepts as a starID value, such as a number.
            DataRow[] drs = dt.Select(string.Format("starID={0}", starID));
            return Obrobex.DBUtility.ReadTableField.GetStringT1Row(drs, "StarName");
        }

        /// <summary>
        /// 列出星级
        /// </summary>
        /// <returns></returns>
        public DataTable List()
        {
            return StaticTables.GetSTable("Y_Star");
        }


    }
}
