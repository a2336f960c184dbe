/*
 * Reads page SEO settings from S_SEO for a site and page type, preferring a tag-specific row over
 * the general one. It also lists the SEO page types that a site actually uses.
 */
using System.Data;
using ObneBex.Front.DAL;

namespace ObneBex.Front.DAL.SEO
{
    /// <summary>
    /// 系统页面SEO
    /// </summary>
    public class SEODAL : BaseDAL
    {
      

        /// <summary>
        /// 页面SEO信息、包含标签,优先级为tag
        /// </summary>
        /// <param name="TypeID"></param>
        /// <returns></returns>
        public DataTable Read(string TypeID, string shopID, string tagID = "0")
        {
            // A row matches if its own tagID is the requested tag or 0, or if S_SEOTag links it to
            // the requested tag. Sorting by tagID descending puts tag-specific rows before the
            // general tagID 0 row, so for tag 5 a row tagged 5 comes first.
            string sql = "SELECT * FROM  S_SEO where TypeID=@TypeID and  shopID=@ShopID and (tagID in(@TagID,0) or SEOID in(select SEOID from S_SEOTag where S_SEOTag.SEOID=S_SEO.SEOID and tagID=@TagID) ) order by tagID desc";
            sql = string.Format(sql);
            System.Data.Common.DbParameter[] dbp = new System.Data.Common.DbParameter[3];
            dbp[0] = DA.CreateParameter("@TypeID", "", TypeID);
            dbp[1] = DA.CreateParameter("@ShopID", "", shopID);
            dbp[2] = DA.CreateParameter("@TagID", "", tagID);
            return DA.GetDataTable(sql, dbp);
        }

        /// <summary>
        /// 获取所有TypeID
        /// </summary>
        /// <param name="shopID"></param>
        /// <returns></returns>
        public DataTable ListSEOType(string shopID)
        {
            // Returns only page types that have at least one S_SEO row for the site, highest
            // OrderID first.
            string sql = "select TypeID,IsTag,URLRule from S_SEOType  where TypeID in(select TypeID from S_SEO where ShopID=@ShopID ) order by OrderID desc  ";
            System.Data.Common.DbParameter[] dbp = new System.Data.Common.DbParameter[1];
            dbp[0] = DA.CreateParameter("@ShopID", "", shopID);
            return DA.GetDataTable(sql, dbp);
        }
      
    }
}
