/*
 * Reads cruise line data: the C_Route rows of one line, and a paged list of lines joined with
 * their area, cruise and city. The paged list is built as a PaginationParameter. Its where clause
 * holds the join conditions plus any of the optional area, brand and city filters, and it is then
 * read through PaginationReadTable.
 */
using System;
using System.Data;
using System.Text;
using ObneBex.Front.DAL;

namespace ObneBex.Front.DAL.Cruise
{
    /// <summary>
    /// 路线
    /// </summary>
    public class RouteDAL : BaseDAL
    {

        /// <summary>
        /// 路线列表
        /// </summary>
        /// <param name="lineID">线路ID</param>
        /// <returns></returns>
        public DataTable List(string lineID)
        {
            // Route rows with a negative OrderID are hidden; the rest follow ascending OrderID,
            // then RouteID.
            string sql = "SELECT * FROM [C_Route] where lineID=@lineID and orderID>=0 order by OrderID,[RouteID]";
            System.Data.Common.DbParameter[] dbp = new System.Data.Common.DbParameter[1];
            dbp[0] = DA.CreateParameter("@lineID", "", lineID);
            return DA.GetDataTable(sql, dbp);
        }

        /// <summary>
        /// 线路分页
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="areaID">区域ID</param>
        /// <param name="brandID">品牌</param>
        /// <param name="cityID">城市</param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string areaID, string brandID, string cityID)
        {
            PaginationParameter pp = new PaginationParameter();
            // The four tables are joined by the conditions appended below, so a line with no
            // matching area, cruise or city is left out.
            pp.TableName = "[C_Line] l,C_Area a,C_Cruise c,C_City ct";
            pp.PrimaryKeyField = "LineID";
            pp.ReturnFieldLists = "l.*,a.AreaName,c.CruiseName,c.EName ,c.BrandID,ct.CityName,ct.TagID";
            pp.SortFieldLists = " l.OrderID desc,[LineID] desc";
            pp.PageSize = pageSize;
            pp.PageIndex = pageIndex;
            pp.IsTotalPage = "";
            StringBuilder sb = new StringBuilder();
            // Each non-empty filter adds one more AND condition with its single quotes doubled.
            // Leaving all three filters empty returns every joined line.
            sb.Append("l.AreaID=a.AreaID and l.CruiseID=c.CruiseID and ct.CityID=l.CityID ");
            if (!string.IsNullOrEmpty(areaID))
            {
                sb.AppendFormat(" and (a.[areaID]='{0}') ", areaID.Replace("'", "''"));
            }
            if (!string.IsNullOrEmpty(brandID))
            {
                sb.AppendFormat(" and (c.[brandID]='{0}') ", brandID.Replace("'", "''"));
            }
            if (!string.IsNullOrEmpty(cityID))
            {
                sb.AppendFormat(" and (ct.[cityID]='{0}') ", cityID.Replace("'", "''"));
            }
            pp.WhereClause = sb.ToString();
            return PaginationReadTable(pp);
        }

    }
}
