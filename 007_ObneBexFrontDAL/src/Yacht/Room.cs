/*
 * Reads yacht cabins from Y_Room: all cabins of one yacht, one cabin by its ID, or one cabin
 * together with its cheapest future price from Y_Price. List and Read share one column list.
 */
using System.Data;

namespace ObneBex.Front.DAL.Yacht
{
    /// <summary>
    /// 船舱(Y_Room)
    /// </summary>
    public class Room : BaseDAL
    {
        private const string fields = "[YRID],[YachtID],[YRName],[Quantity],[PFlat],[PEffect],[CabinSize],[RStructure],[RBed],[RFacility],[SellUnit],[IsBase],[OrderID]";

        public DataTable List(string yachtID)
        {
            // Higher OrderID comes first; equal OrderIDs are ordered by YRID.
            return DA.GetDataTable("SELECT " + fields + " FROM [Y_Room] where [YachtID]=@YachtID order by orderID desc,YRID", DA.CreateParameter("@YachtID", "", yachtID));
        }

        public DataTable Read(string yRID)
        {
            return DA.GetDataTable("SELECT " + fields + " FROM [Y_Room] where [YRID]=@YRID", DA.CreateParameter("@YRID", "", yRID));
        }

        /// <summary>
        /// 船舱信息及其今后最低的一期价格(Price,YDate,YNID)
        /// </summary>
        public DataTable ReadRoomMinPrice(string yRID)
        {
            // This is an inner join, so a cabin with no future positive price gives an empty
            // table, not the cabin alone. Ordering by Price with TOP 1 picks the cheapest row with
            // YDate after the server's current time.
            string sql = "SELECT top 1 r.*,p.[Price],p.[YDate],p.[YNID] FROM [Y_Room] r,[Y_Price] p where r.YRID=p.YRID and r.YRID=@YRID and p.YDate>getdate() and p.Price>0 order by p.Price";
            return DA.GetDataTable(sql, DA.CreateParameter("@YRID", "", yRID));
        }
    }
}
