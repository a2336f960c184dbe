/*
 * Reads flights and flight packages. It returns a top-N flight list that can be narrowed by
 * departure and arrival tag, the flights of a package in day order, and top-N and paged lists of a
 * site's packages. A package's flights are reached through F_PF, which links a package to flights
 * with a DayNum and an OrderID. Caller values are bound as DbParameters, except in the paged
 * package list, which inlines the shop in its where text for PaginationReadTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ObneBex.Front.DAL.Flight;
using System.Data;

namespace ObneBex.Front.DAL.Flight
{
   public  class FlightDAL:BaseDAL
    {
        /// <summary>
        /// 列出航班
        /// </summary>
        /// <param name="topNum">名数</param>
        /// <param name="DepartureTagID">出发地</param>
        /// <param name="ArrivalTagID">到达地</param>
        /// <returns></returns>
        public DataTable ListTop(string topNum, string DepartureTagID, string ArrivalTagID)
        {
            int top;
            // A topNum that does not parse leaves top at 0, which gives an empty result.
            int.TryParse(topNum, out top);
            List<System.Data.Common.DbParameter> dbParams = new List<System.Data.Common.DbParameter>();
            string sql = "select top " + top + " f.FlightID ,f.FlightCode,f.AirwaysID,f.DepartureTagID,f.ArrivalTagID,f.DepartureTime,f.ArrivalTime,f.AircraftType,f.DepartureAirport,f.ArrivalAirport,f.Schedule,fa.AirwaysName ";
            // The join on AirwaysID adds the airline name, and flights with no matching F_Airways
            // row are dropped.
            sql+=" from F_Flight f,F_Airways fa where f.AirwaysID=fa.AirwaysID ";
         
            // Each tag filter is added only when it is non-blank, together with its parameter, so
            // either filter, both or neither may apply.
            if (!string.IsNullOrWhiteSpace(DepartureTagID))
            {
                sql += " and DepartureTagID=@DepartureTagID";
                dbParams.Add(DA.CreateParameter("@DepartureTagID", "", DepartureTagID));
            }
            if (!string.IsNullOrWhiteSpace(ArrivalTagID))
            {
                sql += " and ArrivalTagID=@ArrivalTagID";
                dbParams.Add(DA.CreateParameter("@ArrivalTagID", "", ArrivalTagID));
            }
            sql += " order by FlightID";

            return DA.GetDataTable(sql, dbParams.ToArray());
        }
        /// <summary>
        /// 列出航班通过FPackageID
        /// </summary>
        /// <param name="packageID"></param>
        /// <returns></returns>
        public DataTable ListByPackageID(string packageID)
        {
            // Flights come out in package day order, then in the order set within each day, then
            // by FlightID.
            string sql = " select f.*,fa.AirwaysName,fa.AirwaysID,pf.DayNum from F_Flight f,F_PF pf,F_Airways fa where f.FlightID=pf.FlightID and f.AirwaysID=fa.AirwaysID and PackageID=@PackageID  order by DayNum,OrderID,pf.FlightID  ";
            System.Data.Common.DbParameter[] dbParams = new System.Data.Common.DbParameter[1];
            dbParams[0] = DA.CreateParameter("@PackageID", "", packageID);
            return DA.GetDataTable(sql, dbParams);
        }

        /// <summary>
        /// 机票套餐列表N条数据
        /// </summary>
        /// <param name="topNum"></param>
        /// <returns></returns>
        public DataTable PackageListTop(string topNum,string shopID)
        {
            int top;
            int.TryParse(topNum, out top);
            // Returns only the site's packages with OrderID>=0, highest OrderID first. A topNum
            // that does not parse yields top 0 and no rows.
            string sql = "select top "+top+" * from F_Package where ShopID=@ShopID and OrderID>=0 order by OrderID desc,PackageID";
            System.Data.Common.DbParameter[] dbParams = new System.Data.Common.DbParameter[1];
            dbParams[0] = DA.CreateParameter("@ShopID", "", shopID);
            return DA.GetDataTable(sql, dbParams);
        }

        /// <summary>
        /// 分页获取机票套餐信息
        /// </summary>
        /// <param name="pageSize">每页条数</param>
        /// <param name="pageIndex">当前页</param>
        /// <param name="ShopID">站点</param>
        /// <returns></returns>
        public DataSet PackageListPage(string pageSize, string pageIndex,string ShopID)
        {
            PaginationParameter pp = new PaginationParameter();
            pp.TableName = "[F_Package] p ";
            pp.PrimaryKeyField = "PackageID";
            pp.ReturnFieldLists = "*";
            pp.SortFieldLists = "PackageID desc";
            pp.PageSize = pageSize;
            pp.PageIndex = pageIndex;
            pp.IsTotalPage = "";
            StringBuilder sb = new StringBuilder();
            // Unlike PackageListTop, no OrderID check is applied and rows sort by PackageID
            // descending. The shop value is inlined with single quotes doubled, and a null shop
            // becomes an empty string.
            sb.Append(" ShopID='"+(ShopID ?? "").Replace("'", "''")+"' ");
            pp.WhereClause = sb.ToString();
            return PaginationReadTable(pp);
        }

        /// <summary>
        /// 套餐航班列表
        /// </summary>
        /// <param name="PackageID"></param>
        /// <returns></returns>
        public DataTable FlightList(string PackageID)
        {
            // Uses the same package-to-flight link as ListByPackageID, but without the airline
            // join, and it returns the link's DayNum and OrderID columns.
            string sql = " select f.*,pf.DayNum,pf.OrderID from F_PF pf,F_Flight f where f.FlightID=pf.FlightID and PackageID=@PackageID order by pf.DayNum,pf.OrderID,pf.FlightID ";
            System.Data.Common.DbParameter[] dbParams = new System.Data.Common.DbParameter[1];
            dbParams[0] = DA.CreateParameter("@PackageID", "", PackageID);
            return DA.GetDataTable(sql, dbParams);
        }
    }

}
