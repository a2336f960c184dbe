/*
 * Reads and writes hotel rows in H_hotel and exposes the hotel's related data objects (area, room,
 * picture, star, pay type) through lazily created properties. ListPage builds a where clause that
 * joins H_hotel to H_Star and narrows it by shop, area, star and keyword, then hands a pagination
 * model to PaginationReadTable. Insert and Update share a parameter builder that reads fixed keys
 * from a NameValueCollection. Update never writes Price. SetDefaultPrice derives it from the
 * h_room rows, while GetRoomCount and GetPicCount return raw count scalars from h_room and h_pic.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Specialized;
using Obrobex.DBUtility;
using ObneBex.SYS.Config;
using System.Data.Common;
using Obrobex;
using Obrobex.Function;

namespace ObneBex.SYS.DAL.Hotel
{
    public class HotelDAL : BaseDAL
    {
        /// <summary>
        /// Each backing field below stays null until its property is first read. The getter then
        /// creates the object and reuses it for the life of this HotelDAL.
        /// </summary>
        private AreaDAL area = null;
        public AreaDAL Area
        {
            get {
                if (area == null)
                {
                    area = new AreaDAL();
                }
                return area;
            }
        }
        private RoomDAL roomDAL = null;
        public RoomDAL Room
        {
            get
            {
                if (roomDAL == null)
                {
                    roomDAL = new RoomDAL();
                }
                return roomDAL;
            }
        }
        private PicDAL picDAL = null;
        public PicDAL Pic
        {
            get
            {
                if (picDAL == null)
                {
                    picDAL = new PicDAL();
                }
                return picDAL;
            }
        }
        private StarDAL star = null;
        public StarDAL Star
        {
            get
            {
                if (star == null)
                {
                    star = new StarDAL();
                }
                return star;
            }
        }
        private PayTypeDAL payType = null;
        public PayTypeDAL PayType
        {
            get
            {
                if (payType == null)
                {
                    payType = new PayTypeDAL();
                }
                return payType;
            }
        }
        public DataTable Read(string hotelID)
        {
            string sql = "SELECT h.* FROM [H_hotel] h where HotelID={0}";
            // long.Parse rejects a null or non-numeric id with an exception before the query is
            // built.
            sql = string.Format(sql, long.Parse(hotelID));
            DataTable dt = DA.GetDataTable(sql);
            return dt;
        }
        public DataSet ListPage(string pageSize, string pageIndex, string shopID, string areaID, string starID, string keyWord,string order)
        {
            PaginationSqlParameterModel model = new PaginationSqlParameterModel();
            // Two tables are listed comma-separated, and the join condition h.starID=s.starID
            // comes from the where clause built below. Hotels whose StarID has no H_Star row are
            // therefore left out of the page.
            model.TableName = "[H_hotel] h,H_Star s";
            model.PrimaryKeyField = "";
            model.ReturnFieldLists = "HotelID,AreaID,HotelName,keywords,description,Price,PicUrl,AddDate,Hits,OrderID,Address,IsHangUp,title,tagID,Broadband,stateID,s.StarID,s.StarName";
            // The caller's sort text is used as given, so it must be valid ORDER BY content for
            // these two tables.
            model.SortFieldLists = order;
            model.PageSize = pageSize;
            model.PageIndex = pageIndex;
            model.IsTotalPage = "";//是否总计：0，不需要统计　1，需要则给定where　条件 依赖于whereclause
            StringBuilder sbWhere = new StringBuilder();
            // The shop filter is always applied, and a null shopID is treated as an empty literal.
            sbWhere.Append("(h.starID=s.starID and shopID='"+(shopID ?? "").Replace("'", "''")+"')");
            if (!string.IsNullOrEmpty(areaID))
            {
                // The area and star filters are added only when a value is given, and each is
                // parsed to long first, so a non-numeric value throws.
                sbWhere.AppendFormat(" and (h.[areaID]={0})", long.Parse(areaID));
            }
            if (!string.IsNullOrEmpty(starID))
            {
                sbWhere.AppendFormat(" and (s.[StarID]={0})", long.Parse(starID));
            }
            if (!string.IsNullOrEmpty(keyWord))
            {
                // Unlike the shop filter, quotes here are stripped rather than doubled: Sea'View
                // is searched as SeaView.
                keyWord = keyWord.Replace("'", "");
                // An all-digit keyword is taken as a hotel id: "123" yields h.[HotelID]=123, while
                // "Inn 5" falls through to the name/title search.
                if (StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))
                {
                    sbWhere.AppendFormat(" and (h.[HotelID]={0})", keyWord);
                }
                else
                {
                    sbWhere.AppendFormat(" and (h.[HotelName] like '%{0}%' or  h.[title] like '%{0}%')", keyWord);
                }
            }
            model.WhereClause = sbWhere.ToString();
            return PaginationReadTable(model);
        }

        public int UpdateOrderID(string hotelID, string orderID)
        {
            string sql = "update [H_hotel] set OrderID=@OrderID where hotelID=@HotelID";
            return DA.ExecuteCommand(sql, CommandType.Text, new DbParameter[] { DA.CreateParameter("@HotelID", "", hotelID), DA.CreateParameter("@OrderID", "", orderID) });
        }

        public string Insert(NameValueCollection values)
        {
            // AddDate comes from the server's getdate(), not from values. The trailing select
            // @@IDENTITY makes ExecuteScalar return the new HotelID.
            string sql = "INSERT INTO H_hotel (AreaID,HotelName,EName,keywords,description,StarID,Price,PicUrl,AddDate,OrderID,Address,IsHangUp,title,Content,Breakfast,Broadband,Traffic,Facility,Service,RoomNum,Longitude,WeiDegree,TagID,Detail,ShopID,PayTypeID,stateID)VALUES(@AreaID,@HotelName,@EName,@keywords,@description,@StarID,@Price,@PicUrl,getdate(),@OrderID,@Address,@IsHangUp,@title,@Content,@Breakfast,@Broadband,@Traffic,@Facility,@Service,@RoomNum,@Longitude,@WeiDegree,@TagID,@Detail,@ShopID,@PayTypeID,@stateID);select @@IDENTITY";
            return DA.ExecuteScalar(sql, CommandType.Text, GetDbParameter(values)).ToString();
        }

        public string Update(NameValueCollection values)
        {
            // Price and AddDate are not in the SET list, so an update keeps them; Price changes
            // only through SetDefaultPrice. The trailing select returns the HotelID that was
            // passed in.
            string sql = "UPDATE [H_hotel] SET [AreaID] = @AreaID,[HotelName] = @HotelName,[EName] = @EName,[keywords] = @keywords,[description] = @description,[StarID] = @StarID,[PicUrl] = @PicUrl,[OrderID] = @OrderID,[Address] = @Address,[IsHangUp] = @IsHangUp,[title] = @title,[Content]=@Content,[Breakfast]=@Breakfast,Broadband=@Broadband,Traffic=@Traffic,Facility=@Facility,Service=@Service,RoomNum=@RoomNum,Longitude=@Longitude,WeiDegree=@WeiDegree,TagID=@TagID,Detail=@Detail,ShopID=@ShopID,PayTypeID=@PayTypeID,stateID=@stateID WHERE [HotelID] = @HotelID;select @HotelID";
            return DA.ExecuteScalar(sql, GetDbParameter(values)).ToString();
        }
        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            // The first key is read as "hotelID". A NameValueCollection built with its default
            // constructor matches keys case-insensitively, so a "HotelID" entry is found too.
            DbParameter[] parameters = new DbParameter[]{
                        DA.CreateParameter("@HotelID","", values["hotelID"]),
                        DA.CreateParameter("@AreaID","", values["AreaID"]),
			            DA.CreateParameter("@HotelName","", values["HotelName"]),
                        DA.CreateParameter("@keywords","", values["keywords"]),
			            DA.CreateParameter("@description","", values["description"]),
                        DA.CreateParameter("@StarID","", values["StarID"]),
                        DA.CreateParameter("@Price","", values["Price"]),
                        DA.CreateParameter("@Content","", values["Content"]),
                        DA.CreateParameter("@PicUrl","", values["PicUrl"]),
                        DA.CreateParameter("@OrderID","", values["OrderID"]),
			            DA.CreateParameter("@Address","", values["Address"]),
			            DA.CreateParameter("@IsHangUp","", values["IsHangUp"]), 
                        DA.CreateParameter("@title","", values["title"]),
                        DA.CreateParameter("@Breakfast","", values["Breakfast"]),
                        DA.CreateParameter("@Broadband","", values["Broadband"]),
                        DA.CreateParameter("@Traffic","", values["Traffic"]),
                        DA.CreateParameter("@Facility","", values["Facility"]),
                        DA.CreateParameter("@Service","", values["Service"]),
                        DA.CreateParameter("@RoomNum","", values["RoomNum"]),
                        DA.CreateParameter("@Longitude","", values["Longitude"]),
                        DA.CreateParameter("@WeiDegree","", values["WeiDegree"]),
                        DA.CreateParameter("@TagID","", values["TagID"]),
                        DA.CreateParameter("@Detail","", values["Detail"]),
                        DA.CreateParameter("@ShopID","", values["ShopID"]),
                        DA.CreateParameter("@PayTypeID","", values["PayTypeID"]),
                        DA.CreateParameter("@stateID","", values["stateID"]),
                        DA.CreateParameter("@ename","", values["ename"])};
            return parameters;
        }

        public int Delete(string hotelID)
        {
            string sql = "delete from [H_hotel] where hotelID=@HotelID";
            // Only the H_hotel row is deleted here; this method issues no statement against h_room
            // or h_pic.
            return DA.ExecuteCommand(sql, CommandType.Text, new DbParameter[] { DA.CreateParameter("@HotelID", "", hotelID) });
        }
        /// <summary>
        /// 将房间最低价格指定为酒店价格
        /// </summary>
        public int SetDefaultPrice(string hotelID)
        {
            // Takes MIN over the hotel's rooms. If the hotel has no rooms, MIN yields NULL and
            // Price is set to NULL.
            string sql = "update [H_hotel] set Price=(select min(price) from h_room where hotelID=@HotelID ) where hotelID=@HotelID";
            return DA.ExecuteCommand(sql, CommandType.Text, new DbParameter[] { DA.CreateParameter("@HotelID", "", hotelID) });
        }

        /// <summary>
        /// Returns the ExecuteScalar result as a plain object, leaving the conversion to a number
        /// to the caller.
        /// </summary>
        public object  GetRoomCount(string hotelID)
        {
            string sql = "select count(*) from h_room where hotelID=@HotelID";
            return DA.ExecuteScalar(sql, new DbParameter[] { DA.CreateParameter("@HotelID", "", hotelID) });
        }

        /// <summary>
        /// Follows the same pattern as GetRoomCount, counting the hotel's rows in h_pic.
        /// </summary>
        public object GetPicCount(string hotelID)
        {
            string sql = "select count(*) from h_pic where hotelID=@HotelID";
            return DA.ExecuteScalar(sql, new DbParameter[] { DA.CreateParameter("@HotelID", "", hotelID) });
        }
    }
}
