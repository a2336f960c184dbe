/*
 * Handles flight packages stored in F_Package, each owned by a shop. Insert and Update bind values
 * from a NameValueCollection through one shared parameter builder and return the package ID as
 * text. ListPage fills a PaginationSqlParameterModel with the table, key, sort and a shop filter,
 * and the inherited PaginationReadTable runs the paged query. The remaining methods read or delete
 * one package by ID, list every package type from F_PackageType, and remove a single
 * package-to-flight link from F_PF.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Text;

namespace ObneBex.SYS.DAL.Flight
{
    /// <summary>
    ///机票打包数据访问类
    /// </summary>
    public class PackageDAL : BaseDAL
    {
        public string Insert(NameValueCollection values)
        {
            // select @@IDENTITY returns the new PackageID, which ExecuteScalar yields and ToString
            // turns into text; the @PackageID parameter goes unused here.
            string strSql = @"INSERT INTO [F_Package](ShopID,PackageName,defaultprice,DepartureTagID,ArrivalTagID,Tax,PackageTypeID,OrderID)VALUES(@ShopID,@PackageName,@defaultprice,@DepartureTagID,@ArrivalTagID,@Tax,@PackageTypeID,@OrderID);select @@IDENTITY";

            return DA.ExecuteScalar(strSql, this.GetDbParameter(values)).ToString();
        }

        public string Update(NameValueCollection values)
        {
            // ShopID is not updated, so a package stays with its shop; the trailing select returns
            // the PackageID passed in, whether or not a row matched.
            string strSql = "UPDATE [F_Package] SET PackageName=@PackageName,defaultprice=@defaultprice,DepartureTagID=@DepartureTagID,ArrivalTagID=@ArrivalTagID,Tax=@Tax,PackageTypeID=@PackageTypeID,OrderID=@OrderID WHERE [PackageID] = @PackageID;select @PackageID";

            return DA.ExecuteScalar(strSql, this.GetDbParameter(values)).ToString();
        }

        /// <summary>
        /// 从NameValueCollection转到DbParameter[]
        /// </summary>
        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            // Both statements share this array; a key absent from values is read as null by
            // NameValueCollection.
            DbParameter[] p ={   DA.CreateParameter("@PackageID", "", values["PackageID"]),
                                 DA.CreateParameter("@ShopID", "", values["ShopID"]),
                                 DA.CreateParameter("@PackageName", "", values["PackageName"]),
                                 DA.CreateParameter("@Tax", "", values["Tax"]),
                                 DA.CreateParameter("@PackageTypeID", "", values["PackageTypeID"]),
                                 DA.CreateParameter("@OrderID", "", values["OrderID"]),
                                 DA.CreateParameter("@DepartureTagID", "", values["DepartureTagID"]),
                                 DA.CreateParameter("@ArrivalTagID", "", values["ArrivalTagID"]),
                                 DA.CreateParameter("@defaultprice", "", values["defaultprice"])
            };
            return p;
        }

        /// <summary>
        /// 线路信息查询
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="ShopID"></param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex,string ShopID)
        {
            // Page size and index are passed on as the caller's strings without checks, and rows
            // come newest first by PackageID.
            PaginationSqlParameterModel pagination = new PaginationSqlParameterModel();
            pagination.TableName = "[F_Package] p ";
            pagination.PrimaryKeyField = "PackageID";
            pagination.ReturnFieldLists = "*";
            pagination.SortFieldLists = "PackageID desc";
            pagination.PageSize = pageSize;
            pagination.PageIndex = pageIndex;
            // An empty string replaces the model's default of "0" for IsTotalPage.
            pagination.IsTotalPage = "";

            StringBuilder sbWhere = new StringBuilder();
            // The shop ID is written as a quoted literal with single quotes doubled; "5" gives
            // ShopID='5', and a null ID gives ShopID='' .
            sbWhere.Append(" ShopID='" + (ShopID ?? string.Empty).Replace("'", "''") + "' ");
          
            pagination.WhereClause = sbWhere.ToString();

            // The filter is set without the WHERE keyword, which PaginationReadTable is given
            // through WhereClause.
            return this.PaginationReadTable(pagination);
        }        
        public DataTable Read(string PackageID)
        {
            string strSql = "SELECT * FROM [F_Package] where PackageID=@PackageID";
            return DA.GetDataTable(strSql, new DbParameter[] { DA.CreateParameter("@PackageID", "", PackageID) });
        }
        public int Delete(string PackageID)
        {
            string strSql = "delete from [F_Package] where PackageID=@PackageID";
            return DA.ExecuteCommand(strSql, CommandType.Text, new DbParameter[] { DA.CreateParameter("@PackageID", "", PackageID) });
        }
        public DataTable PackageTypeList()
        {
            // Returns every package type, unfiltered and in no stated order.
            string strSql = "select * from F_PackageType";
            return DA.GetDataTable(strSql);
        }
        public int PackageDeleteFlight(string PackageID, string FlightID)
        {
            // Only the link row in F_PF is deleted; the package and the flight themselves remain.
            string strSql = "delete from [F_PF] where PackageID=@PackageID and FlightID=@FlightID";
            DbParameter[] p ={   DA.CreateParameter("@PackageID", "", PackageID),
                                 DA.CreateParameter("@FlightID", "", FlightID)
            };
            return DA.ExecuteCommand(strSql, CommandType.Text, p);
        }
    }
}
