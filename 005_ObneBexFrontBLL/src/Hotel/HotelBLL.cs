/*
 * Provides hotel listings, details, pictures, rooms, payment methods, star levels and nearby
 * hotels by forwarding to HotelDAL. The list, top, read, nearby and count queries add the current
 * ShopID, while the picture, payment, room and star lookups do not.
 */
using System.Data;
using System.Data.SqlClient;
using Obrobex.DBUtility;

using ObneBex.Front.DAL;
using ObneBex.Front.COM;

namespace ObneBex.Front.BLL.Hotel
{
    public class HotelBLL : BaseBLL
    {
        public HotelBLL(ServiceBLL _serviceBLL)
            : base(_serviceBLL)
        {
            tbName = "H_hotel";
            pk = "HotelID";
        }

        public DataSet ListPage(string pageSize, string pageIndex, string tagID, string starID, string keyWord, string startPrice = "", string endPrice = "", string order = "")
        {
            // The price range and order are optional and default to ""; they are passed after the
            // shop.
            return serviceDAL.HotelDAL.ListPage(pageSize, pageIndex, tagID, starID, keyWord, this.ShopID, startPrice, endPrice, order);
        }

        public DataTable ListTop(string topNum, string tagIDs)
        {
            // tagIDs is forwarded unchanged as one string.
            return serviceDAL.HotelDAL.ListTop(this.ShopID, topNum, tagIDs);
        }

        public DataTable Read(string hotelID)
        {
            return serviceDAL.HotelDAL.Read(hotelID, this.ShopID);
        }

        public DataTable PicList(string hotelID)
        {
            return serviceDAL.HotelDAL.PicList(hotelID);
        }

        public DataTable StarList()
        {
            return serviceDAL.HotelDAL.StarList();
        }

        public DataTable ListPayment(string hotelID)
        {
            return serviceDAL.HotelDAL.ListPayment(hotelID);
        }

        public DataTable roomList(string hotelID)
        {
            return serviceDAL.HotelDAL.RoomList(hotelID);
        }

        public DataTable ListNearby(string topNum, string Longitude, string WeiDegree)
        {
            // Longitude and WeiDegree are forwarded unchanged as strings, in that order, along
            // with the shop.
            return serviceDAL.HotelDAL.ListNearby(topNum, Longitude,WeiDegree, this.ShopID);
        }

        /// <summary>
        /// 查询某tag的记录数
        /// </summary>
        /// <param name="tagID"></param>
        /// <returns></returns>
        public string GetCount(string tagID)
        {
            // The count comes back as a string and covers only the current shop.
            return serviceDAL.HotelDAL.GetCount(this.ShopID, tagID);
        }
    }
}
