/*
 * Reads cruise departure dates and prices from C_DatePrice, each method running one parameterized
 * query that returns a DataTable. The cruise-scoped reads reach price rows through C_Line, because
 * price rows carry a lineID, while ReadPriceByLineID filters on the line directly. Three of the
 * reads keep only departures later than the database server's getdate(). Two of those three also
 * drop rows whose Price is not above zero, and ReadDatePrice applies neither filter.
 */
using System.Data;
using ObneBex.Front.DAL;
using ObneBex.Front.DAL.Cruise;

namespace ObneBex.Front.DAL.Cruise
{
    public class PriceDAL : BaseDAL
    {
        /// <summary>
        /// 获取具体游轮下的日期价格列表
        /// </summary>
        /// <param name="cruiseID"></param>
        /// <returns></returns>
        public DataTable ReadPrice(string cruiseID)
        {
            // Each price row is joined to its line, its room and the line's city, which adds names
            // and line details, and the inner joins drop rows with no matching room or city. Rows
            // are ordered by departure date, then line rank, then room rank.
            string sql = "select cd.*,cl.LineName,cl.PicUrl,cl.Description,cl.Sales,cl.CityID,cr.roomName,cc.CityName from C_DatePrice cd,C_Line cl,C_Room cr,C_City cc where cd.lineID=cl.lineID and cd.roomID=cr.roomID and cc.CityID=cl.CityID and cl.CruiseID=@CruiseID and GoOffDate>getdate() order by GoOffDate,cl.orderid desc,cl.LineID,cr.orderID desc,cr.roomID";
            System.Data.Common.DbParameter[] dbp = new System.Data.Common.DbParameter[1];
            dbp[0] = DA.CreateParameter("@CruiseID", "", cruiseID);
            return DA.GetDataTable(sql, dbp);
        }

        /// <summary>
        /// 获取具体游轮下的日期价格列表
        /// </summary>
        /// <param name="cruiseID"></param>
        /// <returns></returns>
        public DataTable ReadDatePrice(string cruiseID)
        {
            // No date or price filter is applied here, so past departures and zero-price rows are
            // included.
            string sql = "select cd.*  from C_DatePrice cd , C_Line cl  where cd.lineID=cl.lineID and cl.CruiseID=@CruiseID order by GoOffDate,cl.orderid desc,cl.LineID ";
            System.Data.Common.DbParameter[] dbp = new System.Data.Common.DbParameter[1];
            dbp[0] = DA.CreateParameter("@CruiseID", "", cruiseID);
            return DA.GetDataTable(sql, dbp);
        }

        /// <summary>
        /// 获取具体游轮下的日期列表
        /// </summary>
        /// <param name="cruiseID"></param>
        /// <returns></returns>
        public DataTable ReadGoOffDate(string cruiseID)
        {
            // Collapses prices to one row per departure date and line, holding the lowest positive
            // price. For example, rooms priced 0, 3000 and 2500 on the same date and line yield a
            // single row with Price 2500.
            string sql = "select cd.GoOffDate,cd.LineID, min(cd.Price) Price from C_DatePrice cd,C_Line cl where cd.lineID=cl.lineID and cd.Price>0  and cl.CruiseID=@CruiseID and GoOffDate>getdate() ";
            sql += " group by GoOffDate, cd.LineID order by GoOffDate";
            System.Data.Common.DbParameter[] dbp = new System.Data.Common.DbParameter[1];
            dbp[0] = DA.CreateParameter("@CruiseID", "", cruiseID);
            return DA.GetDataTable(sql, dbp);
        }

        /// <summary>
        /// 获取线路下的日期价格列表
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public DataTable ReadPriceByLineID(string lineID)
        {
            // Rows are ordered by departure date, and the cheapest comes first within each date.
            string sql="select  *  from C_DatePrice cd where cd.lineID=@LineID and Price>0 and GoOffDate>getdate() order by GoOffDate,Price";
            System.Data.Common.DbParameter[] dbp = new System.Data.Common.DbParameter[1];
            dbp[0] = DA.CreateParameter("@LineID", "", lineID);
            return DA.GetDataTable(sql, dbp);
        }

    }
}
