/*
 * Reads advertisement rows for the front end by site, placement, tag and name, returning
 * DataTables, plus a paged DataSet for tag-scoped lists. Most methods build a fixed SQL string and
 * pass caller values as DbParameters through the DA helper inherited from BaseDAL. ReadList
 * instead fills a PaginationParameter whose where clause carries the values inline, then hands it
 * to PaginationReadTable. The reads that join AD_Place add the placement's TypeID to each ad row,
 * and those reads and ReadList leave out locked ads through IsLock=0. The class itself holds no
 * fields, so its methods can be called in any order.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using ObneBex.Front.DAL;
using ObneBex.Front.DAL.Advertisement;

namespace ObneBex.Front.DAL.Advertisement
{
    public class AdvertisementDAL : BaseDAL
    {
        /// <summary>
        /// 读取广告信息，通过shopID,PlaceID,tagID
        /// </summary>
        /// <param name="shopID"></param>
        /// <param name="placeID"></param>
        /// <param name="tagID"></param>
        /// <returns></returns>
        public DataTable ReadListAdTag(string shopID, string placeID, string tagID)
        {
            // The two tables are joined on PlaceID so each ad row carries its placement's TypeID;
            // ads with IsLock other than 0 are left out.
            string sql = "SELECT ad.[ADID],ad.[ShopID],ad.[PlaceID],ad.[Content],ad.UpdateUser,ad.UpdateTime,ap.TypeID,ad.TagID FROM AD_Advertisement ad,AD_Place ap where ad.PlaceID=ap.PlaceID and IsLock=0 and shopID=@ShopID and ad.PlaceID=";
            sql += "@PlaceID";
            // A tagID of "0" flips the filter: instead of ads tagged 0, it returns every ad at the
            // placement whose tag is not 0, while any other value returns only that tag's ads.
            // Both branches bind the same @TagID parameter.
            if (tagID == "0")
            {
                sql += " and ad.tagID !=@TagID";
            }
            else
            {
                sql += " and ad.tagID=@TagID";
            }
            // Higher OrderID sorts first, and rows with equal OrderID put the larger ADID first.
            sql += " order by ad.OrderID desc,ad.ADID desc ";
            System.Data.Common.DbParameter[] dbp = new System.Data.Common.DbParameter[3];
            dbp[0] = DA.CreateParameter("@ShopID", "", shopID);
            dbp[1] = DA.CreateParameter("@PlaceID", "", placeID);
            dbp[2] = DA.CreateParameter("@TagID", "", tagID);
            return DA.GetDataTable(sql, dbp);
        }

        /// <summary>
        /// 读取广告信息，通过shopID,PlaceID
        /// </summary>
        /// <param name="shopID"></param>
        /// <param name="placeID"></param>
        /// <returns></returns>
        public DataTable ReadNewAd(string shopID, string placeID)
        {
            // Same join and lock filter as ReadListAdTag, but with no tag filter at all.
            string sql = "SELECT ad.[ADID],ad.[ShopID],ad.[PlaceID],ad.[Content],ad.UpdateUser,ad.UpdateTime,ap.TypeID,ad.TagID FROM AD_Advertisement ad,AD_Place ap where ad.PlaceID=ap.PlaceID and IsLock=0 and shopID=@ShopID and ad.PlaceID=";
            sql += "@PlaceID";
            // UpdateTime sorts ascending, so the least recently updated ads come first; OrderID
            // and ADID only break ties between rows with the same UpdateTime.
            sql += " order by ad.UpdateTime, ad.OrderID desc,ad.ADID desc ";
            System.Data.Common.DbParameter[] dbp = new System.Data.Common.DbParameter[2];
            dbp[0] = DA.CreateParameter("@ShopID", "", shopID);
            dbp[1] = DA.CreateParameter("@PlaceID", "", placeID);

            return DA.GetDataTable(sql, dbp);
        }


        /// <summary>
        /// 读取广告信息，通过shopID,PlaceID,tagID
        /// </summary>
        /// <param name="shopID"></param>
        /// <param name="placeID"></param>
        /// <param name="tagID"></param>
        /// <returns></returns>
        public DataTable ReadAd(string shopID, string placeID, string tagID)
        {
            // Unlike ReadListAdTag, this query does not return TagID, treats "0" as an ordinary
            // tag value, and has no ORDER BY, so row order is left to the database.
            string sql = "SELECT ad.[ADID],ad.[ShopID],ad.[PlaceID],ad.[Content],ad.UpdateUser,ad.UpdateTime,ap.TypeID FROM AD_Advertisement ad,AD_Place ap where ad.PlaceID=ap.PlaceID and IsLock=0 and shopID=@ShopID and ad.PlaceID=";
            sql += "@PlaceID";
            sql += " and tagID=@TagID";
            System.Data.Common.DbParameter[] dbp = new System.Data.Common.DbParameter[3];
            dbp[0] = DA.CreateParameter("@ShopID", "", shopID);
            dbp[1] = DA.CreateParameter("@PlaceID", "", placeID);
            dbp[2] = DA.CreateParameter("@TagID", "", tagID);

            return DA.GetDataTable(sql, dbp);
        }
        /// <summary>
        /// 广告列表
        /// </summary>
        /// <param name="adid"></param>
        /// <returns></returns>
        public DataTable ItemList(string adid)
        {
            // Returns every AD_Item row of one advertisement in ascending orderid.
            string sql = "select * from AD_Item where adid=@ADID order by orderid";
            System.Data.Common.DbParameter[] dbp = new System.Data.Common.DbParameter[1];
            dbp[0] = DA.CreateParameter("@ADID", "", adid);

            return DA.GetDataTable(sql, dbp);
        }
        /// <summary>
        /// 「景点」读取列表广告信息，通过shopID,PlaceID
        /// </summary>
        /// <param name="shopID"></param>
        /// <param name="placeID"></param>
        /// <returns></returns>
        public DataSet ReadList(string shopID, string placeID, string tagID,string pageSize="15", string pageIndex="1")
        {
            // Ads are joined to D_Tag on tagID in the where clause below, so each row carries the
            // tag's OrderID and Depth, which drive the sort.
            PaginationParameter pp = new PaginationParameter();
            pp.TableName = "[AD_Advertisement] a,D_Tag d";
            pp.PrimaryKeyField = "d.TagID";
            pp.PageSize = pageSize;
            pp.PageIndex = pageIndex;
            pp.ReturnFieldLists = "a.[ShopID],a.[PlaceID],a.[Content],a.[TagID],d.OrderID,d.Depth";
            // Sort order is tag OrderID descending, then higher Depth first, then TagID ascending
            // as the final tie-breaker.
            pp.SortFieldLists = "d.OrderID desc,d.Depth desc,d.TagID";
            pp.IsTotalPage = "";
            StringBuilder sb = new StringBuilder();
            // Values go inline into the where text rather than as parameters. Single quotes are
            // doubled, so a'b becomes 'a''b' and stays inside the literal, and a null shopID or
            // placeID becomes an empty string.
            sb.AppendFormat("(a.shopID='" + (shopID ?? "").Replace("'", "''") + "') and a.tagID=d.tagID and a.IsLock=0 ");
            sb.AppendFormat(" and a.PlaceID='" + (placeID ?? "").Replace("'", "''") + "'");
            // When tagID is given, an ad is kept only if its tag is listed in D_TToT as a sub-tag
            // of one of the given tags. The regex removes every character except digits and
            // commas, so "12, 7a" becomes "12,7" and the clause reads in(12,7).
            if (tagID != "" && tagID != null)
            {
                sb.AppendFormat(" and a.tagID in(select SubTagID from D_TToT where TagID in(" + Regex.Replace(tagID, "[^0-9,]", "") + "))");
            }
            pp.WhereClause = sb.ToString();
            return PaginationReadTable(pp);
        }

        /// <summary>
        /// 酒店读取推荐景点列表广告信息，通过shopID,PlaceID
        /// </summary>
        /// <param name="shopID"></param>
        /// <param name="placeID"></param>
        /// <param name="tagID"></param>
        /// <returns></returns>
        public DataTable ReadSights(string shopID, string placeID, string tagID)
        {
            // Returns only the Content column, and unlike the other placement reads it does not
            // check IsLock.
            string sql = "select Content from [AD_Advertisement] where ShopID=@ShopID and PlaceID=@PlaceID and TagID=@TagID";
            System.Data.Common.DbParameter[] dbp = new System.Data.Common.DbParameter[3];
            dbp[0] = DA.CreateParameter("@ShopID", "", shopID);
            dbp[1] = DA.CreateParameter("@PlaceID", "", placeID);
            dbp[2] = DA.CreateParameter("@TagID", "", tagID);

            return DA.GetDataTable(sql, dbp);
        }

        /// <summary>
        /// 读取广告信息，通过广告名称
        /// </summary>
        /// <param name="name"></param>
        /// <param name="placeID"></param>
        /// <returns></returns>
        public DataTable ReadByName(string name, string placeID = null)
        {
            System.Collections.Generic.List<System.Data.Common.DbParameter> dbp = new System.Collections.Generic.List<System.Data.Common.DbParameter>();
            // Matches AdState=1 and the exact AdName; IsLock is not checked here.
            string sql = "SELECT [AdID],[PlaceID],[AdName],[Content] FROM AD_Advertisement where AdState=1 and  AdName=@AdName";
            dbp.Add(DA.CreateParameter("@AdName", "", name));
            // A blank or whitespace placeID means no placement filter. The parameter is added only
            // together with its clause, so the SQL text and the parameter list always match.
            if (!string.IsNullOrWhiteSpace(placeID))
            {
                sql += " and placeID=@PlaceID";
                dbp.Add(DA.CreateParameter("@PlaceID", "", placeID));
            }
            return DA.GetDataTable(sql, dbp.ToArray());
        }

      

    }
}
