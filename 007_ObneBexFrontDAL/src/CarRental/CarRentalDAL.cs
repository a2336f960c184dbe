/*
 * Reads car rentals from C_CarRental for the front end. ListPage builds a WHERE clause and an
 * optional sort for BaseDAL's paged procedure, and Read fetches one row by ID through a parameter.
 */
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

namespace ObneBex.Front.DAL.CarRental
{
    /// <summary>
    /// 租车(C_CarRental)
    /// </summary>
    public class CarRentalDAL : BaseDAL
    {
        /// <summary>
        /// 按关键字、地区检索，支持分页
        /// </summary>
        public DataSet ListPage(string pageSize, string pageIndex, string keyWord, string regionID, string orderBy, string shopID)
        {
            PaginationParameter pp = new PaginationParameter();
            pp.TableName = "[C_CarRental] c";
            pp.PrimaryKeyField = "";
            pp.ReturnFieldLists = "c.*";
            pp.SortFieldLists = "c.OrderID desc,c.CarRentalID desc";
            pp.PageSize = pageSize;
            pp.PageIndex = pageIndex;
            pp.IsTotalPage = "";
            StringBuilder sb = new StringBuilder();
            // Every page is limited to the shop and to rows with OrderID>=0; quotes in the shop
            // value are doubled so it stays inside the literal.
            sb.Append("c.OrderID>=0 and c.ShopID='" + (shopID ?? "").Replace("'", "''") + "'");
            if (!string.IsNullOrEmpty(keyWord))
            {
                keyWord = keyWord.Replace("'", "");
                // After quotes are removed, an all-digit keyword becomes an ID match ("42" gives
                // CarRentalID=42); any other keyword becomes a substring search on the name.
                if (Regex.IsMatch(keyWord, @"^\d+$"))
                {
                    sb.AppendFormat(" and (c.[CarRentalID]={0})", keyWord);
                }
                else
                {
                    sb.AppendFormat(" and (c.[CarRentalName] like '%{0}%')", keyWord);
                }
            }
            if (!string.IsNullOrEmpty(regionID))
            {
                sb.Append(" and c.RegionID='" + regionID.Replace("'", "''") + "'");
            }
            pp.WhereClause = sb.ToString();
            // A caller's sort replaces the default only if it contains just word characters, dots,
            // brackets, spaces and commas, such as "c.Price desc"; otherwise the OrderID/ID order
            // stays.
            if (!string.IsNullOrEmpty(orderBy) && Regex.IsMatch(orderBy, @"^[\w\.\[\]\s,]+$"))
            {
                pp.SortFieldLists = orderBy;
            }
            return PaginationReadTable(pp);
        }

        public DataTable Read(string carRentalID)
        {
            return DA.GetDataTable("select * from [C_CarRental] where CarRentalID=@CarRentalID", DA.CreateParameter("@CarRentalID", "", carRentalID));
        }
    }
}
