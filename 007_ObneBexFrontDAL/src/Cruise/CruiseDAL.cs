/*
 * Reads cruise data for the front end: one cruise with its brand details, paged and top-N cruise
 * lists scoped to a site through the brand's ShopID, and the cruise area and city lookup lists. It
 * also exposes the related brand, extended, room, line, price, picture and route data-access
 * objects as properties, so callers can reach all of them through one CruiseDAL. Each of these
 * objects is created on its first access, and the same instance is returned for the rest of this
 * CruiseDAL's life. Single-row and top-N reads bind values as DbParameters, while ListPage builds
 * a where clause text for PaginationReadTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using ObneBex.Front.DAL;
using ObneBex.SYS.DAL.Cruise;

namespace ObneBex.Front.DAL.Cruise
{
    public class CruiseDAL : BaseDAL
    {
        private BrandDAL brandDAL = null;
        public BrandDAL BrandDAL
        {
            get
            {
                // Created on the first read and reused afterwards; the six properties below follow
                // the same pattern with their own backing fields.
                if (brandDAL == null) { brandDAL = new BrandDAL(); }
                return brandDAL;
            }
        }

        private ExtendedDAL extendedDAL = null;
        public ExtendedDAL ExtendedDAL
        {
            get
            {
                if (extendedDAL == null) { extendedDAL = new ExtendedDAL(); }
                return extendedDAL;
            }
        }

        private RoomDAL roomDAL = null;
        public RoomDAL RoomDAL
        {
            get
            {
                if (roomDAL == null) { roomDAL = new RoomDAL(); }
                return roomDAL;
            }
        }

        private LineDAL lineDAL = null;
        public LineDAL LineDAL
        {
            get
            {
                if (lineDAL == null) { lineDAL = new LineDAL(); }
                return lineDAL;
            }
        }

        private PriceDAL priceDAL = null;
        public PriceDAL PriceDAL
        {
            get
            {
                if (priceDAL == null) { priceDAL = new PriceDAL(); }
                return priceDAL;
            }
        }

        private PicDAL picDAL = null;
        public PicDAL PicDAL
        {
            get
            {
                if (picDAL == null) { picDAL = new PicDAL(); }
                return picDAL;
            }
        }

        private RouteDAL routeDAL = null;
        public RouteDAL RouteDAL
        {
            get
            {
                if (routeDAL == null) { routeDAL = new RouteDAL(); }
                return routeDAL;
            }
        }

        /// <summary>
        /// 邮轮详情
        /// </summary>
        /// <param name="cruiseID"></param>
        /// <returns></returns>
        public DataTable Read(string cruiseID, string shopID)
        {
            // A null or empty cruiseID becomes "0", so the query still runs with a value.
            if (string.IsNullOrEmpty(cruiseID)) { cruiseID = "0"; }
            // Joining C_Brand adds the brand name and logo URLs to the cruise row, and the row
            // must match both the site and the cruise ID.
            string sql = "SELECT c.*, cb.BrandName,cb.LogoUrl,cb.minLogoUrl,cb.BannerLogoUrl FROM [C_Cruise] c,C_Brand cb where shopID=@ShopID and c.BrandID=cb.BrandID and [cruiseID]=@CruiseID";
            System.Data.Common.DbParameter[] dbp = new System.Data.Common.DbParameter[2];
            dbp[0] = DA.CreateParameter("@ShopID", "", shopID);
            dbp[1] = DA.CreateParameter("@CruiseID", "", cruiseID);
            return DA.GetDataTable(sql, dbp);
        }

        /// <summary>
        /// 分页获取邮轮信息
        /// </summary>
        /// <param name="pageSize">每页条数</param>
        /// <param name="pageIndex">当前页</param>
        /// <param name="brandID">品牌ID</param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string brandID,string shopID)
        {
            PaginationParameter pp = new PaginationParameter();
            // The two tables are joined by c.BrandID=cb.BrandID in the where clause built below,
            // and the result has every cruise column plus BrandName.
            pp.TableName = "C_Cruise c,C_Brand cb";
            pp.PrimaryKeyField = "";
            pp.ReturnFieldLists = "c.*,cb.BrandName";
            pp.SortFieldLists = " c.[OrderID] desc,c.[CruiseID] desc";
            pp.PageSize = pageSize;
            pp.PageIndex = pageIndex;
            pp.IsTotalPage = "";
            StringBuilder sb = new StringBuilder();
            // Sites are filtered through the brand's ShopID, and cruises with a negative orderID
            // are hidden. The shop value is inlined with single quotes doubled, and a null shopID
            // becomes an empty string.
            sb.Append("(c.BrandID=cb.BrandID)  and cb.ShopID='" + (shopID ?? "").Replace("'", "''") + "' and c.orderID>=0");
            // An empty brandID lists every brand of the site; otherwise a brand condition is
            // added, with its quotes doubled in the same way.
            if (!string.IsNullOrEmpty(brandID))
            {
                sb.AppendFormat(" and (c.[brandID]='{0}')", brandID.Replace("'", "''"));
            }
            pp.WhereClause = sb.ToString();
            return PaginationReadTable(pp);
        }


        /// <summary>
        /// 推荐邮轮
        /// </summary>

        /// <returns></returns>
        public DataTable ListTop(string topNum, string brandID, string shopID)
        {
            int top;
            // A topNum that does not parse leaves top at 0, so "select top 0" returns an empty
            // table. A topNum of "5" gives the five cruises with the highest orderID.
            int.TryParse(topNum, out top);
            List<System.Data.Common.DbParameter> dbp = new List<System.Data.Common.DbParameter>();
            // The site filter is applied to the brand's ShopID, so only this site's cruises are included.
            string sql = "select top " + top + " c.*,cb.BrandName,cb.LogoUrl ,cb.minLogoUrl from C_Cruise c,C_Brand cb where c.BrandID=cb.BrandID and cb.ShopID=@ShopID and c.orderid>=0 ";
            // A null shopID is sent as an empty string.
            dbp.Add(DA.CreateParameter("@ShopID", "", shopID ?? ""));
            
            if (!string.IsNullOrWhiteSpace(brandID))
            {
                sql += " and c.brandID=@BrandID ";
                dbp.Add(DA.CreateParameter("@BrandID", "", brandID));
            } 
            // Highest orderID comes first, and CruiseID ascending breaks ties.
            sql += "  order by c.orderID desc ,CruiseID";
            return DA.GetDataTable(sql, dbp.ToArray());
        }

        /// <summary>
        /// 巡游地区表
        /// </summary>
        /// <returns></returns>
        public DataTable AreaList(string AreaID)
        {
            List<System.Data.Common.DbParameter> dbp = new List<System.Data.Common.DbParameter>();
            string sql = "select * from C_Area where OrderID>=0 ";
            // A blank AreaID returns every area with OrderID>=0; a value narrows the result to
            // that one area, which must still pass the OrderID check.
            if (!string.IsNullOrWhiteSpace(AreaID))
            {
                sql += " and AreaID=@AreaID";
                dbp.Add(DA.CreateParameter("@AreaID", "", AreaID));
            }
            sql += " order by OrderID desc,AreaID";
            return DA.GetDataTable(sql, dbp.ToArray());
        }


        /// <summary>
        /// 巡游城市表
        /// </summary>
        /// <returns></returns>
        public DataTable CityList(string cityID)
        {
            List<System.Data.Common.DbParameter> dbp = new List<System.Data.Common.DbParameter>();
            string sql = "select * from C_City where OrderID>=0 ";
            // Same pattern as AreaList: a blank cityID lists every city with OrderID>=0, otherwise
            // only the given city.
            if (!string.IsNullOrWhiteSpace(cityID))
            {
                sql += " and cityID=@CityID";
                dbp.Add(DA.CreateParameter("@CityID", "", cityID));
            }
            sql += " order by OrderID desc,CityID";
            return DA.GetDataTable(sql, dbp.ToArray());
        }

    }
}
