/*
 * Reads hotels from H_Hotel for the front end. It covers paged search with star, tag, keyword and
 * price filters, top and nearby lists, single-hotel details with pictures, rooms and payment type,
 * and a count per tag. Values pasted into SQL text go through Num first, which here also accepts a
 * decimal part. IDs in single-row queries are passed as parameters. ListPage joins H_Star in its
 * WHERE clause, so hotels without a matching star row are left out there, while Read uses a left
 * join and still returns them.
 */
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;

namespace ObneBex.Front.DAL.Hotel
{
    /// <summary>
    /// 酒店(H_Hotel)前台读取
    /// </summary>
    public class HotelDAL : BaseDAL
    {
        /// <summary>
        /// 分页列表
        /// </summary>
        public DataSet ListPage(string pageSize, string pageIndex, string tagID, string starID, string keyWord, string shopID, string startPrice, string endPrice, string order)
        {
            PaginationParameter pp = new PaginationParameter();
            pp.TableName = "[H_Hotel] h,H_Star s";
            pp.PrimaryKeyField = "";
            pp.ReturnFieldLists = "h.*,s.StarName";
            pp.SortFieldLists = "h.OrderID desc,h.HotelID desc";
            pp.PageSize = pageSize;
            pp.PageIndex = pageIndex;
            pp.IsTotalPage = "";
            StringBuilder sb = new StringBuilder();
            // The star join condition sits in the WHERE text because pp.TableName lists both
            // tables separated by a comma.
            sb.AppendFormat("(h.StarID=s.StarID) and h.OrderID>=0 and h.ShopID={0}", Num(shopID));
            if (!string.IsNullOrEmpty(tagID))
            {
                sb.AppendFormat(" and h.TagID in({0})", Num(tagID));
            }
            if (!string.IsNullOrEmpty(starID))
            {
                sb.AppendFormat(" and h.StarID={0}", Num(starID));
            }
            if (!string.IsNullOrEmpty(keyWord))
            {
                keyWord = keyWord.Replace("'", "");
                // Digits only search by ID ("88" gives h.HotelID=88); other text, with single
                // quotes removed, matches HotelName or title as a substring.
                if (Regex.IsMatch(keyWord, @"^\d+$"))
                {
                    sb.AppendFormat(" and (h.HotelID={0})", keyWord);
                }
                else
                {
                    sb.AppendFormat(" and (h.[HotelName] like '%{0}%' or h.[title] like '%{0}%')", keyWord);
                }
            }
            // Price bounds are inclusive and independent: startPrice 200 and endPrice 500 give
            // h.Price>=200 and h.Price<=500, and Num also lets 199.5 through.
            if (!string.IsNullOrEmpty(startPrice))
            {
                sb.AppendFormat(" and h.Price>={0}", Num(startPrice));
            }
            if (!string.IsNullOrEmpty(endPrice))
            {
                sb.AppendFormat(" and h.Price<={0}", Num(endPrice));
            }
            // The custom sort is checked against the same character pattern as in CarRentalDAL; a
            // rejected value keeps the default order.
            if (!string.IsNullOrEmpty(order) && Regex.IsMatch(order, @"^[\w\.\[\]\s,]+$"))
            {
                pp.SortFieldLists = order;
            }
            pp.WhereClause = sb.ToString();
            return PaginationReadTable(pp);
        }

        /// <summary>
        /// 推荐酒店
        /// </summary>
        public DataTable ListTop(string shopID, string topNum, string tagIDs = null)
        {
            string sql = "select top " + Num(topNum) + " h.* from [H_Hotel] h where h.ShopID=@ShopID and h.OrderID>=0";
            if (!string.IsNullOrEmpty(tagIDs))
            {
                sql += " and h.TagID in(" + Num(tagIDs) + ")";
            }
            sql += " order by h.OrderID desc,h.HotelID desc";
            return DA.GetDataTable(sql, DA.CreateParameter("@ShopID", "", shopID));
        }

        public DataTable Read(string hotelID, string shopID)
        {
            string sql = "SELECT h.*,s.StarName FROM [H_Hotel] h left join H_Star s on h.StarID=s.StarID where h.HotelID=@HotelID and h.ShopID=@ShopID";
            return DA.GetDataTable(sql, DA.CreateParameter("@HotelID", "", hotelID), DA.CreateParameter("@ShopID", "", shopID));
        }

        public DataTable PicList(string hotelID)
        {
            string sql = "SELECT [PicID],[HotelID],[RoomID],[OrderID],[Url],[PicName] FROM [H_Pic] where hotelID=@HotelID order by OrderID desc,PicID";
            return DA.GetDataTable(sql, DA.CreateParameter("@HotelID", "", hotelID));
        }

        public DataTable StarList()
        {
            // Returned by StaticTables.GetSTable, not queried in this class.
            return StaticTables.GetSTable("H_Star");
        }

        /// <summary>
        /// 酒店的支付方式
        /// </summary>
        public DataTable ListPayment(string hotelID)
        {
            // Joins through the hotel's PayTypeID column, so the rows are the pay types whose ID
            // equals that hotel's value.
            string sql = "select p.PayTypeID,p.PTName from [H_PayType] p,[H_Hotel] h where p.PayTypeID=h.PayTypeID and h.HotelID=@HotelID";
            return DA.GetDataTable(sql, DA.CreateParameter("@HotelID", "", hotelID));
        }

        public DataTable RoomList(string hotelID)
        {
            string sql = "SELECT [RoomID],[HotelID],[RoomName],[BedType],[Broadband],[Breakfast],[Price],[ListingPrice],[OrderID] FROM [H_Room] where hotelID=@HotelID order by OrderID desc,RoomID";
            return DA.GetDataTable(sql, DA.CreateParameter("@HotelID", "", hotelID));
        }

        /// <summary>
        /// 离指定经纬度最近的酒店
        /// </summary>
        public DataTable ListNearby(string topNum, string longitude, string weiDegree, string shopID)
        {
            // Distance is the squared planar difference of the coordinates: a hotel 0.3 east and
            // 0.4 north of the point scores 0.09+0.16=0.25. Sorting by the square gives the same
            // order as the true planar distance, and HotelID breaks ties.
            string sql = "select top " + Num(topNum) + " h.*,((h.Longitude-@Longitude)*(h.Longitude-@Longitude)+(h.WeiDegree-@WeiDegree)*(h.WeiDegree-@WeiDegree)) as Distance from [H_Hotel] h where h.ShopID=@ShopID and h.OrderID>=0 order by Distance,h.HotelID";
            return DA.GetDataTable(sql, DA.CreateParameter("@Longitude", "", longitude), DA.CreateParameter("@WeiDegree", "", weiDegree), DA.CreateParameter("@ShopID", "", shopID));
        }

        /// <summary>
        /// 某tag下的酒店数
        /// </summary>
        public string GetCount(string shopID, string tagID)
        {
            string sql = "select count(1) from [H_Hotel] where ShopID=@ShopID and OrderID>=0";
            if (!string.IsNullOrEmpty(tagID))
            {
                // @TagID is always passed, but the SQL uses it only when tagID is given; the count
                // comes back as a string.
                sql += " and TagID=@TagID";
            }
            return DA.ExecuteScalar(sql, DA.CreateParameter("@ShopID", "", shopID), DA.CreateParameter("@TagID", "", tagID)).ToString();
        }

        /// <summary>
        /// 拼入SQL的数字(或逗号隔开的数字)，其它值抛出异常
        /// </summary>
        private static string Num(string value)
        {
            // Unlike GuestBookDAL's Num, only the first number may carry a decimal part: "12.5"
            // and "12.5,13" pass, but "12.5,13.5" and "1,2.5" do not.
            if (!Regex.IsMatch(value ?? "", @"^\d+(\.\d+)?(,\d+)*$"))
            {
                throw new System.ArgumentException("Invalid number: " + value);
            }
            return value;
        }
    }
}
