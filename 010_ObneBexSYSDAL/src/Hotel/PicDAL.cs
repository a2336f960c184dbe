/*
 * Stores hotel pictures in H_Pic, each row carrying a hotel ID, a room ID, a sort order, a URL and
 * a name. List and Read format the degreeFields column list into their SELECT and bind the ID as a
 * parameter, using "0" when it is null or empty. Insert and Update bind a NameValueCollection
 * through GetDbParameter and return the new or given PicID as text. Delete instead builds a
 * one-statement list with the ID quoted after doubling single quotes and returns the bool that
 * DA.ExecuteCommand gives for a list.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Collections;

namespace ObneBex.SYS.DAL.Hotel
{
	/// <summary>
	///酒店图片数据访问类
	/// </summary>
	public class PicDAL:BaseDAL
	{
        /// <summary>
        /// This column list fills the {0} placeholder of both SELECTs, so changing it changes the
        /// columns of every table List and Read return.
        /// </summary>
        private readonly string degreeFields = "[PicID],[HotelID],[RoomID],[PicID],[OrderID],[Url],[PicName]";

        public DataTable List(string hotelID)
        {
            if (string.IsNullOrEmpty(hotelID))
            {
                hotelID = "0";
            }
            // Pictures with higher OrderID come first, ties ordered by PicID.
            string strSql = "SELECT {0} FROM [H_Pic] where hotelID=@hotelID order by OrderID desc,PicID ";
            strSql = string.Format(strSql, this.degreeFields);
            return DA.GetDataTable(strSql, new DbParameter[] { DA.CreateParameter("@hotelID", "", hotelID) });
        }

        public DataTable Read(string picID)
        {
            if (string.IsNullOrEmpty(picID))
            {
                picID = "0";
            }
            string strSql = "SELECT {0} FROM [H_Pic] where picID=@picID";
            strSql = string.Format(strSql, this.degreeFields);
            return DA.GetDataTable(strSql, new DbParameter[] { DA.CreateParameter("@picID", "", picID) });
        }
        public string Insert(NameValueCollection values)
        {
            // The new PicID comes back through @@IDENTITY; the @PicID parameter built alongside
            // goes unused here.
            string strSql = @"INSERT INTO [H_Pic]([HotelID],[RoomID],[OrderID],[Url],[PicName])VALUES(@HotelID,@RoomID,@OrderID,@Url,@PicName);select @@IDENTITY";

            string strResult = DA.ExecuteScalar(strSql, CommandType.Text, this.GetDbParameter(values)).ToString();

            return strResult;
        }

        public string Update(NameValueCollection values)
        {
            // HotelID and RoomID are also in the SET list, so an update can move a picture to
            // another hotel or room.
            string strSql = "UPDATE [H_Pic] SET [HotelID]=@HotelID,[RoomID]=@RoomID,[OrderID]=@OrderID,[Url]=@Url,[PicName]=@PicName WHERE [PicID] = @PicID;select @PicID";

            return DA.ExecuteScalar(strSql, this.GetDbParameter(values)).ToString();
        }

        public bool Delete(string picID)
        {
            ArrayList sqlLists = new ArrayList();
            // A null ID becomes '' and matches only a picID equal to the empty string.
            sqlLists.Add(string.Format("delete from [H_Pic] where picID='{0}'", (picID ?? string.Empty).Replace("'", "''")));
            return DA.ExecuteCommand(sqlLists);
        }

        /// <summary>
        /// 从NameValueCollection转到DbParameter[]
        /// </summary>
        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            // Each entry takes its value from the key of the same name, so callers must post
            // PicID, HotelID, RoomID, OrderID, Url and PicName.
            DbParameter[] p ={   DA.CreateParameter("@PicID", "", values["PicID"]),
                                 DA.CreateParameter("@HotelID", "", values["HotelID"]),
                                 DA.CreateParameter("@RoomID", "", values["RoomID"]),
                                 DA.CreateParameter("@OrderID", "", values["OrderID"]),
                                 DA.CreateParameter("@Url", "", values["Url"]),
                                 DA.CreateParameter("@PicName", "", values["PicName"])
            };
            return p;
        }
    }
}
