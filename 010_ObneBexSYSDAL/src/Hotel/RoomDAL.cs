/*
 * Stores hotel room types in H_Room, each with bed, broadband and breakfast details plus several
 * price and cost columns and a sort order. List and Read format the degreeFields column list into
 * their SELECT and bind the ID as a parameter, using "0" when it is null or empty. Insert and
 * Update bind values from a NameValueCollection through GetDbParameter and return the new or given
 * RoomID as text. Delete builds a one-statement list with the ID quoted after doubling single
 * quotes and returns the bool that DA.ExecuteCommand gives for a list.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Collections;

namespace ObneBex.SYS.DAL.Hotel
{
	/// <summary>
	///酒店房型数据访问类
	/// </summary>
	public class RoomDAL:BaseDAL
	{
        /// <summary>
        /// These columns fill the {0} placeholder in both List and Read, so a column added to
        /// H_Room is returned only once it is listed here.
        /// </summary>
        private readonly string degreeFields = "[RoomID],[HotelID],[RoomName],[BedType],[Broadband],[Breakfast],[Price],[ListingPrice],[PriceInto],[OrderID],[Cost]";

        public DataTable List(string hotelID)
        {
            if (string.IsNullOrEmpty(hotelID))
            {
                hotelID = "0";
            }
            // Rooms with higher OrderID come first, ties ordered by RoomID.
            string strSql = "SELECT {0} FROM [H_Room] where hotelID=@hotelID order by OrderID desc,RoomID ";
            strSql = string.Format(strSql, this.degreeFields);
            return DA.GetDataTable(strSql, new DbParameter[] { DA.CreateParameter("@hotelID", "", hotelID) });
        }

        public DataTable Read(string roomID)
        {
            if (string.IsNullOrEmpty(roomID))
            {
                // A null or empty ID becomes "0", so the query still runs and returns only a room
                // whose ID is 0, if any.
                roomID = "0";
            }
            string strSql = "SELECT {0} FROM [H_Room] where roomID=@roomID";
            strSql = string.Format(strSql, this.degreeFields);
            return DA.GetDataTable(strSql, new DbParameter[] { DA.CreateParameter("@roomID", "", roomID) });
        }
        public string Insert(NameValueCollection values)
        {
            // Ten columns are inserted; the new RoomID comes back as text through @@IDENTITY, and
            // the @RoomID parameter goes unused here.
            string strSql = @"INSERT INTO [H_Room]([HotelID],[RoomName],[BedType],[Broadband],[Breakfast],[Price],[ListingPrice],[PriceInto],[OrderID],[Cost])VALUES(@HotelID,@RoomName,@BedType,@Broadband,@Breakfast,@Price,@ListingPrice,@PriceInto,@OrderID,@Cost);select @@IDENTITY";

            string strResult = DA.ExecuteScalar(strSql, CommandType.Text, this.GetDbParameter(values)).ToString();

            return strResult;
        }

        public string Update(NameValueCollection values)
        {
            // HotelID is in the SET list, so an update can move a room type to another hotel; the
            // trailing select returns the RoomID passed in.
            string strSql = "UPDATE [H_Room] SET [HotelID]=@HotelID,[RoomName]=@RoomName,[BedType]=@BedType,[Broadband]=@Broadband,[Breakfast]=@Breakfast,[Price]=@Price,[ListingPrice]=@ListingPrice,[PriceInto]=@PriceInto,[OrderID]=@OrderID,[Cost]=@Cost WHERE [RoomID] = @RoomID;select @RoomID";

            return DA.ExecuteScalar(strSql, this.GetDbParameter(values)).ToString();
        }

        public bool Delete(string roomID)
        {
            ArrayList sqlLists = new ArrayList();
            // A single quote in the ID is doubled, so O'1 becomes 'O''1' inside the literal; a
            // null ID becomes ''.
            sqlLists.Add(string.Format("delete from [H_Room] where roomID='{0}'", (roomID ?? string.Empty).Replace("'", "''")));
            return DA.ExecuteCommand(sqlLists);
        }

        /// <summary>
        /// 从NameValueCollection转到DbParameter[]
        /// </summary>
        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            // One array of eleven parameters serves both statements; every key needs a value in
            // the collection, since a missing key is read as null.
            DbParameter[] p ={   DA.CreateParameter("@RoomID", "", values["RoomID"]),
                                 DA.CreateParameter("@HotelID", "", values["HotelID"]),
                                 DA.CreateParameter("@RoomName", "", values["RoomName"]),
                                 DA.CreateParameter("@BedType", "", values["BedType"]),
                                 DA.CreateParameter("@Broadband", "", values["Broadband"]),
                                 DA.CreateParameter("@Breakfast", "", values["Breakfast"]),
                                 DA.CreateParameter("@Price", "", values["Price"]),
                                 DA.CreateParameter("@PriceInto", "", values["PriceInto"]),
                                 DA.CreateParameter("@OrderID", "", values["OrderID"]),
                                 DA.CreateParameter("@Cost", "", values["Cost"]),
                                 DA.CreateParameter("@ListingPrice", "", values["ListingPrice"])
            };
            return p;
        }
    }
}
