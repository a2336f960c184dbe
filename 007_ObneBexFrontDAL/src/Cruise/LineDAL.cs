/*
 * Returns a cruise's first lines from C_Line, ordered by OrderID descending, then LineID.
 */
using System.Data;

namespace ObneBex.Front.DAL.Cruise
{
    /// <summary>
    /// 邮轮航线(C_Line)
    /// </summary>
    public class LineDAL : BaseDAL
    {
        /// <summary>
        /// 邮轮的前topNum条航线
        /// </summary>
        public DataTable ListTop(string topNum, string cruiseID)
        {
            int top;
            // A non-numeric topNum leaves top at 0, which gives select top 0 and an empty table.
            int.TryParse(topNum, out top);
            string sql = "SELECT top " + top + " * FROM [C_Line] where cruiseID=@CruiseID order by OrderID desc,[LineID]";
            return DA.GetDataTable(sql, DA.CreateParameter("@CruiseID", "", cruiseID));
        }
    }
}
