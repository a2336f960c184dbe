/*
 * Reads and writes flight rows in F_Flight, the airline list in F_Airways and the
 * package-to-flight links in F_PF, all through the DA helper inherited from BaseDAL. Insert and
 * Update share one parameter builder that copies fixed keys out of a NameValueCollection, so
 * callers pass form-style name/value pairs. ListPage fills a pagination model and hands it to
 * PaginationReadTable, while the read methods build SQL text and run it through DA.GetDataTable.
 * Values spliced into SQL text are either parsed to long or have their single quotes doubled
 * first.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Specialized;
using Obrobex.DBUtility;

using ObneBex.SYS.Config;
namespace ObneBex.SYS.DAL.Flight
{
    /// <summary>
    /// 数据访问【航班表:F_Flight】类           
    /// </summary>
    public class FlightDAL:BaseDAL
    {
        /// <summary>
        /// Backing field for Package; it stays null until the property is first read.
        /// </summary>
        private PackageDAL package = null;
        public PackageDAL Package
        {
            get
            {
                // Created on the first get and then reused by every later get on the same
                // FlightDAL instance.
                if (package == null)
                {
                    package = new PackageDAL();
                }
                return package;
            }
        }
        public string Insert(NameValueCollection values)
        {
            // The trailing select @@IDENTITY makes ExecuteScalar return the identity value of the
            // new row, which is then turned into a string. The @FlightID parameter is supplied
            // too, but this statement never references it.
            string sql = "INSERT INTO [F_Flight](FlightCode,AirwaysID,DepartureTagID,ArrivalTagID,DepartureTime,ArrivalTime,AircraftType,DepartureAirport,ArrivalAirport,Schedule)VALUES(@FlightCode,@AirwaysID,@DepartureTagID,@ArrivalTagID,@DepartureTime,@ArrivalTime,@AircraftType,@DepartureAirport,@ArrivalAirport,@Schedule);select @@IDENTITY";
            return DA.ExecuteScalar(sql, GetDbParameter(values)).ToString();
        }

        public string  Update(NameValueCollection values)
        {
            // The trailing select @FlightID echoes back the id the caller passed in
            // values["FlightID"], so the return value is that id as a string, not a count of
            // changed rows.
            string sql = "UPDATE [F_Flight] SET FlightCode=@FlightCode,AirwaysID=@AirwaysID,DepartureTagID=@DepartureTagID,ArrivalTagID=@ArrivalTagID,DepartureTime=@DepartureTime,ArrivalTime=@ArrivalTime,AircraftType=@AircraftType,DepartureAirport=@DepartureAirport,ArrivalAirport=@ArrivalAirport ,Schedule=@Schedule WHERE [FlightID] = @FlightID;select @FlightID";
            return DA.ExecuteScalar(sql,GetDbParameter(values)).ToString();
        }

        private System.Data.Common.DbParameter[] GetDbParameter(NameValueCollection values)
        {
            // One array serves both Insert and Update. A key missing from values gives null from
            // the NameValueCollection indexer, and that null is handed to CreateParameter as is.
            System.Data.Common.DbParameter[] parameters = new System.Data.Common.DbParameter[]{
                        DA.CreateParameter("@FlightID","", values["FlightID"]),
                        DA.CreateParameter("@FlightCode","", values["FlightCode"]),
                        DA.CreateParameter("@AirwaysID","", values["AirwaysID"]),
                        DA.CreateParameter("@DepartureTagID","", values["DepartureTagID"]),
                        DA.CreateParameter("@ArrivalTagID","", values["ArrivalTagID"]),
			            DA.CreateParameter("@DepartureTime","", values["DepartureTime"]),
                        DA.CreateParameter("@ArrivalTime","", values["ArrivalTime"]),
			            DA.CreateParameter("@AircraftType","", values["AircraftType"]),
                        DA.CreateParameter("@DepartureAirport","", values["DepartureAirport"]),
                        DA.CreateParameter("@ArrivalAirport","", values["ArrivalAirport"]),
                        DA.CreateParameter("@Schedule","", values["Schedule"]) };
            return parameters;
        }
        public DataSet ListPage(string pageSize, string pageIndex,  string keyWord)
        {
            PaginationSqlParameterModel model = new PaginationSqlParameterModel();
            model.TableName = "[F_Flight] f ";
            model.PrimaryKeyField = "FlightID";
            model.ReturnFieldLists = "*";
            model.SortFieldLists = "FlightID desc";
            model.PageSize = pageSize;
            model.PageIndex = pageIndex;
            model.IsTotalPage = "";//是否总计：0，不需要统计　1，需要则给定where　条件 依赖于whereclause
            StringBuilder sbWhere = new StringBuilder();
            // " 1=1 " is always true, which lets the keyword filter be appended with a leading
            // "and" whether or not a keyword is present.
            sbWhere.Append(" 1=1 ");
            if (!string.IsNullOrWhiteSpace(keyWord))
            {
                // Doubling quotes keeps the keyword inside the '%...%' literals: O'Hare becomes
                // O''Hare and matches the text O'Hare.
                keyWord = keyWord.Replace("'", "''");
                // One keyword is matched as a substring against four columns at once, and a match
                // in any one of them includes the row.
                sbWhere.Append(" and (FlightCode like '%" + keyWord + "%' or  AircraftType like '%" + keyWord + "%' or DepartureAirport like '%" + keyWord + "%' or ArrivalAirport like '%" + keyWord + "%') ");
            }
            model.WhereClause =sbWhere.ToString();
            return PaginationReadTable(model);
        }


        public DataTable Read(string flightID)
        {
            string sql = "SELECT f.* FROM [F_Flight] f where flightID={0}";
            // long.Parse throws on null or non-numeric input before any SQL runs; "42" yields
            // where flightID=42.
            sql = string.Format(sql, long.Parse(flightID));
            DataTable dt = DA.GetDataTable(sql);
            return dt;
        }

        public DataTable ReadByCode(string FlightCode)
        {
            string sql = "SELECT f.* FROM [F_Flight] f where FlightCode='{0}'";
            // A null code is treated as empty, so it matches only rows whose FlightCode is the
            // empty string.
            sql = string.Format(sql, (FlightCode ?? "").Replace("'", "''"));
            DataTable dt = DA.GetDataTable(sql);
            return dt;
        }

        public int Delete(string flightID)
        {
            string sql = "delete from [F_Flight] where flightID=@FlightID";
            return DA.ExecuteCommand(sql, CommandType.Text, new System.Data.Common.DbParameter[] { DA.CreateParameter("@FlightID", "", flightID) });
        }

        public DataTable AirwaysList()
        {
            string sql = "select * from F_Airways";
            return DA.GetDataTable(sql);
        }
        public DataTable ReadAirways(string AirwaysID)
        {
            // AirwaysID is compared as a quoted string literal after its single quotes are
            // doubled.
            string sql = "select * from F_Airways where AirwaysID='"+(AirwaysID ?? "").Replace("'", "''")+"'";
            return DA.GetDataTable(sql);
        }
        


        public void PackageFlightInsert(NameValueCollection values)
        {
            // Builds its own parameter array instead of using GetDbParameter, because F_PF has
            // different columns.
            System.Data.Common.DbParameter[] parameters = new System.Data.Common.DbParameter[]{
			            DA.CreateParameter("@PackageID","", values["PackageID"]),
			            DA.CreateParameter("@FlightID","", values["FlightID"]),
                        DA.CreateParameter("@DayNum","", values["DayNum"]),
			            DA.CreateParameter("@OrderID","", values["OrderID"])};
            string sql = "INSERT INTO [F_PF](PackageID,FlightID,DayNum,OrderID)VALUES(@PackageID,@FlightID,@DayNum,@OrderID);";
            // The scalar result is discarded; this statement has no trailing select.
            DA.ExecuteScalar(sql, parameters);
        }

        public DataTable FlightList(string PackageID)
        {
            // The join is written in the where clause, so only flights linked to the package
            // appear. They are ordered by day, then by OrderID within a day, with FlightID
            // breaking ties.
            string sql = " select f.*,pf.PackageID,pf.DayNum,pf.OrderID from F_PF pf,F_Flight f where f.FlightID=pf.FlightID and PackageID='"+(PackageID ?? "").Replace("'", "''")+"' order by DayNum,OrderID,f.FlightID ";
            return DA.GetDataTable(sql);
        }
    }
}
