/*
 * Reads and writes rows of the C_Brand table through the inherited DA helper, binding every value
 * as a named parameter. Insert and Update take form-style values in a NameValueCollection and turn
 * them into one shared parameter array via GetDbParameter, so each @name either statement uses
 * must be built there. Insert returns the new identity as text, while Update returns the brandID
 * it was given. CountCruise counts C_Cruise rows for a catenaID, and Delete removes one brand by
 * ID.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;

namespace ObneBex.SYS.DAL.Cruise
{
    /// <summary>
    ///邮轮公司Tag数据访问类
    /// </summary>
    public class BrandDAL : BaseDAL
    {
        public DataTable List(string shopID)
        {
            // Brands with higher OrderID come first; ties fall back to ascending BrandID.
            string strSql = @"SELECT * FROM [C_Brand] where ShopID=@ShopID order by OrderID desc,[BrandID] ";

            return DA.GetDataTable(strSql, new DbParameter[] { DA.CreateParameter("@shopID", "", shopID) });
        }
        public DataTable Read(string brandID)
        {
            // A null or empty ID becomes "0" so the query always has a value to bind; it then
            // returns only a row whose brandID is 0, if there is one.
            if (string.IsNullOrEmpty(brandID))
            {
                brandID = "0";
            }
            string strSql = "SELECT * FROM [C_Brand] where brandID=@brandID";
            return DA.GetDataTable(strSql, new DbParameter[] { DA.CreateParameter("@brandID", "", brandID) });
        }
        public string Insert(NameValueCollection values)
        {
            // The trailing select @@IDENTITY makes the first result column the identity just
            // generated, so ExecuteScalar(...).ToString() yields the new BrandID as text.
            string strSql = @"INSERT INTO [C_Brand](BrandName,LogoUrl,minLogoUrl,BannerLogoUrl,ShopID,OrderID,Description)VALUES(@BrandName,@LogoUrl,@minLogoUrl,@BannerLogoUrl,@ShopID,@OrderID,@Description);select @@IDENTITY";

            string strResult = DA.ExecuteScalar(strSql, CommandType.Text, this.GetDbParameter(values)).ToString();

            return strResult;
        }

        public string Update(NameValueCollection values)
        {
            // ShopID is not in the SET list, so a brand stays with its shop; the trailing select
            // @brandID makes the result the ID passed in, whether or not a row matched.
            string strSql = "UPDATE [C_Brand] SET BrandName=@BrandName,LogoUrl=@LogoUrl,minLogoUrl=@minLogoUrl,BannerLogoUrl=@BannerLogoUrl,OrderID=@OrderID,Description=@Description WHERE [brandID] = @brandID;select @brandID";

            return DA.ExecuteScalar(strSql, this.GetDbParameter(values)).ToString();
        }

        /// <summary>
        /// 从NameValueCollection转到DbParameter[]
        /// </summary>
        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            // All eight parameters are built for both statements, so Insert carries an unused
            // @brandID and Update an unused @ShopID.
            DbParameter[] p ={   DA.CreateParameter("@brandID", "", values["brandID"]),
                                 DA.CreateParameter("@BrandName", "", values["BrandName"]),
                                 DA.CreateParameter("@LogoUrl", "", values["LogoUrl"]),
                                 DA.CreateParameter("@ShopID", "", values["ShopID"]),
                                 DA.CreateParameter("@OrderID", "", values["OrderID"]),
                                 DA.CreateParameter("@Description", "", values["Description"]),
                                 DA.CreateParameter("@minLogoUrl", "", values["minLogoUrl"]),
                                 DA.CreateParameter("@BannerLogoUrl", "", values["BannerLogoUrl"])
            };
            return p;
        }

        public int CountCruise(string catenaID)
        {
            string strSql = "select count(1) from [C_Cruise] where catenaID=@catenaID";
            // count(1) always yields one row, so the scalar converts to 0 when no cruise has that
            // catenaID.
            return Convert.ToInt32(DA.ExecuteScalar(strSql, new DbParameter[] { DA.CreateParameter("@catenaID", "", catenaID) }));
        }
        public int Delete(string brandID)
        {
            string strSql = "delete from [C_Brand] where brandID=@brandID";
            return DA.ExecuteCommand(strSql, CommandType.Text, new DbParameter[] { DA.CreateParameter("@brandID", "", brandID) });
        }
    }
}
