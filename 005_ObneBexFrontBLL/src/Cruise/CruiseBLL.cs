/*
 * Exposes cruise routes and their related data by forwarding each call to serviceDAL.CruiseDAL or
 * one of its child DAL objects. The related data covers brands, pictures, room layouts, berthing
 * docks, lines, itineraries, prices, departure dates, areas and cities. The DataTable or DataSet
 * comes back unchanged. The instance is built with a ServiceBLL that is handed to BaseBLL, and it
 * uses the inherited serviceDAL and ShopID. Read, ListPage, ListTop and BrandList pass ShopID
 * along with their arguments. The remaining methods pass only the IDs they receive.
 */
using System.Collections.Generic;
using System.Data;

using Obrobex.Function;
using Obrobex.DBUtility;

using ObneBex.Front.DAL;
using ObneBex.Front.DAL.Hotel;

namespace ObneBex.Front.BLL.Cruise
{
    /// <summary>
    /// Cruise 的摘要说明
    /// </summary>
    public class CruiseBLL : BaseBLL
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="_serviceBLL"></param>
        public CruiseBLL(ServiceBLL _serviceBLL)
            : base(_serviceBLL)
        {
            // tbName and pk are inherited fields; this points them at the cruise table and its key
            // column for any BaseBLL members that read them.
            tbName = "c_cruise";
            pk = "cruiseid";
        }

        #region cruise
        /// <summary>
        /// 读取一条邮轮航线
        /// </summary>
        /// <param name="cruiseID"></param>
        /// <returns></returns>
        public DataTable Read(string cruiseID)
        {
            // ShopID is sent with the route ID, so the DAL receives both the route and the current
            // shop.
            return  serviceDAL.CruiseDAL.Read(cruiseID, ShopID);
        }

        /// <summary>
        /// 分页查询邮轮航线
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string brandID)
        {
            // Paging values stay as strings here and are handed to the DAL as given; brandID may
            // be null.
            return serviceDAL.CruiseDAL.ListPage(pageSize, pageIndex, brandID, ShopID);
        }

        /// <summary>
        /// 指定的记录数
        /// </summary>
        /// <param name="topNum"></param>
        /// <returns></returns>
        public DataTable ListTop(string topNum, string brandID = null)
        {
            // brandID defaults to null, so a call with only topNum forwards null for the brand.
            return serviceDAL.CruiseDAL.ListTop(topNum, brandID,ShopID);
        }
        #endregion

        #region Brand
        /// <summary>
        /// 返回列表
        /// </summary>
        /// <returns></returns>
        public DataTable BrandList()
        {
            // This is the only brand query that takes ShopID; BrandRead below looks a brand up by
            // its ID alone.
            return serviceDAL.CruiseDAL.BrandDAL.List(ShopID);
        }

        /// <summary>
        /// 返回具体记录
        /// </summary>
        /// <returns></returns>
        public DataTable BrandRead(string brandID)
        {
            // No shop argument is passed, so the lookup is by brand ID only.
            return serviceDAL.CruiseDAL.BrandDAL.Read(brandID);
        }
        #endregion

        #region Pic
        /// <summary>
        /// 返回图片列表
        /// </summary>
        /// <returns></returns>
        public DataTable PicList(string cruiseID)
        {
            return serviceDAL.CruiseDAL.PicDAL.List(cruiseID);
        }
        #endregion

        #region Room
        /// <summary>
        /// 返回房间结构列表
        /// </summary>
        /// <returns></returns>
        public DataTable RoomList(string cruiseID)
        {
            // Room, picture and docking lists are each keyed by cruiseID alone, with no ShopID.
            return serviceDAL.CruiseDAL.RoomDAL.List(cruiseID);
        }
        #endregion

        #region Extended
        /// <summary>
        /// 返回沿途靠泊码头列表
        /// </summary>
        /// <returns></returns>
        public DataTable ExtendedList(string cruiseID)
        {
            return serviceDAL.CruiseDAL.ExtendedDAL.List(cruiseID);
        }
        #endregion

        #region Line
        /// <summary>
        /// 返回列表
        /// </summary>
        /// <returns></returns>
        public DataTable LineList(string cruiseID)
        {
            // Works like LineListTop but always sends the fixed top count "1000" instead of a
            // caller-supplied topNum.
            return serviceDAL.CruiseDAL.LineDAL.ListTop("1000",cruiseID);
        }

        /// <summary>
        /// 返回列表
        /// </summary>
        /// <returns></returns>
        public DataTable LineListTop(string topNum,string cruiseID)
        {
            // topNum is forwarded as text and is not checked here.
            return serviceDAL.CruiseDAL.LineDAL.ListTop(topNum, cruiseID);
        }

        /// <summary>
        /// 返回行程列表
        /// </summary>
        /// <returns></returns>
        public DataTable RouteList(string lineID)
        {
            return serviceDAL.CruiseDAL.RouteDAL.List(lineID);
        }

        /// <summary>
        /// 分页查询行程
        /// </summary>
        /// <returns></returns>
        public DataSet RouteListPage(string pageSize, string pageIndex,string areaID,string brandID ,string cityID)
        {
            // All five filters pass straight through and no ShopID is added, unlike ListPage
            // above.
            return serviceDAL.CruiseDAL.RouteDAL.ListPage(pageSize, pageIndex, areaID, brandID, cityID);
        }

        #endregion

        #region Price
        /// <summary>
        /// 读取某一邮轮航线价格列表
        /// </summary>
        /// <param name="cruiseID"></param>
        /// <returns></returns>
        public DataTable ReadPrice(string cruiseID)
        {
            // Price, date-price and departure-date reads all go through PriceDAL keyed by
            // cruiseID; ReadPriceByLineID keys by line instead.
            return serviceDAL.CruiseDAL.PriceDAL.ReadPrice(cruiseID);
        }

        /// <summary>
        /// 读取某一邮轮航线出行日期区间最小价格列表
        /// </summary>
        /// <param name="cruiseID"></param>
        /// <returns></returns>
        public DataTable ReadDatePrice(string cruiseID)
        {
            return serviceDAL.CruiseDAL.PriceDAL.ReadDatePrice(cruiseID);
        }

        /// <summary>
        /// 据行程ID获得该行程相同航线的价格列表
        /// MVC模式采用
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public DataTable ReadPriceByLineID(string lineID)
        {
            return serviceDAL.CruiseDAL.PriceDAL.ReadPriceByLineID(lineID);
        }


        #endregion

        #region Date
        /// <summary>
        /// 读取某一邮轮航线出发日期
        /// </summary>
        /// <param name="cruiseID"></param>
        /// <returns></returns>
        public DataTable ReadGoOffDate(string cruiseID)
        {
            return serviceDAL.CruiseDAL.PriceDAL.ReadGoOffDate(cruiseID);
        }
        #endregion

        #region Area
        /// <summary>
        /// 查找区域
        /// </summary>
        /// <param name="AreaID"></param>
        /// <returns></returns>
        public DataTable AreaList(string AreaID = null) 
        {
            // AreaID defaults to null and the null is forwarded unchanged.
            return serviceDAL.CruiseDAL.AreaList(AreaID);
        }
        #endregion

        #region City
        /// <summary>
        /// 读取城市列表
        /// </summary>
        /// <param name="cityID"></param>
        /// <returns></returns>
        public DataTable CityList(string cityID = null)
        {
            // cityID defaults to null and is forwarded unchanged, as in AreaList.
            return serviceDAL.CruiseDAL.CityList(cityID);
        }
        #endregion




    }


}
