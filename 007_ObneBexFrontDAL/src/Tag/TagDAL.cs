/*
 * Reads and updates tags in D_Tag, their sub-tag expansions in D_TToT, map positions in D_Tag_Map,
 * and the D_Config table. Most reads run a query directly, while ListAllCacheTag reads D_Tag
 * through the shared StaticTables cache. The two update methods each change one column of a tag
 * and return the tag ID.
 */
using System.Linq;
using ObneBex.Front.DAL.Tag;
using System.Data;

namespace ObneBex.Front.DAL.Tag
{
   public  class TagDAL:BaseDAL
    {
        #region 标签
       public DataTable ListAll()
        {
            string sql = "select * from D_Tag order by TagID ";
            return DA.GetDataTable(sql);
        }

       public DataTable ReadWebConfig()
       {
           string sql = "select * from D_Config ";
           return DA.GetDataTable(sql);
       }

        public DataTable ListAllExpand()
        {
            // Expands every tag into its sub-tags, and the join on D_Tag drops links whose sub-tag
            // has a negative orderID. Rows are grouped by parent tag, then ordered by link order,
            // higher Depth, tag order and SubTagID.
            string sql = "select tt.* from D_TToT tt,D_Tag t where tt.SubTagID=t.tagID and t.orderID>=0 order by tt.TagID,tt.OrderID desc,t.Depth desc,t.OrderID desc,tt.SubTagID ";
            return DA.GetDataTable(sql);
        }

       public DataTable ListExpand(string tagID)
       {
           // Same expansion as ListAllExpand, limited to one parent tag.
           string sql = "select tt.* from D_TToT tt,D_Tag t where tt.SubTagID=t.tagID and t.orderID>=0 and tt.TagID=@TagID order by tt.TagID,tt.OrderID desc,t.Depth desc,t.OrderID desc,tt.SubTagID ";
           System.Data.Common.DbParameter[] dbParams = new System.Data.Common.DbParameter[1];
           dbParams[0] = DA.CreateParameter("@TagID", "", tagID);
           return DA.GetDataTable(sql, dbParams);
       }

       public DataTable ReadTagMap(int tagID)
       {
           // tagID is an int, so it is appended to the SQL as digits.
           string sql = "select TagID,Longitude,WeiDegree,Zoom from D_Tag_Map where TagID=" + tagID;
           return DA.GetDataTable(sql);
       }

       public string UpdateOrderID(string tagID, string OrderID) 
       {
           System.Data.Common.DbParameter[] dbParams = new System.Data.Common.DbParameter[2];
           dbParams[0] = DA.CreateParameter("@OrderID", "", OrderID);
           dbParams[1] = DA.CreateParameter("@TagID", "", tagID);
           // The trailing select returns @TagID, so ExecuteScalar yields the tag ID that was
           // passed in, whether or not the UPDATE changed a row.
           string sql = " UPDATE [D_Tag] SET [OrderID] = @OrderID WHERE [TagID] = @TagID;select @TagID";
           return DA.ExecuteScalar(sql, dbParams).ToString();
       }

        public string UpdateDepth(string tagID, string Depth)
        {

            System.Data.Common.DbParameter[] dbParams = new System.Data.Common.DbParameter[2];
            dbParams[0] = DA.CreateParameter("@Depth", "", Depth);
            dbParams[1] = DA.CreateParameter("@TagID", "", tagID);
            // Same pattern as UpdateOrderID, but it sets Depth instead.
            string sql = " UPDATE [D_Tag] SET [Depth] = @Depth WHERE [TagID] = @TagID;select @TagID";
            return DA.ExecuteScalar(sql, dbParams).ToString();
        }
        public DataTable Read(string TagID)
        {
            string sql = "SELECT [TagID],[PinYin],[EName],[TagName],[TopTagID],[OrderID],[Depth],[TFID],[ABCIndex] FROM [D_Tag] where [TagID]=@TagID";
            System.Data.Common.DbParameter[] dbParams = new System.Data.Common.DbParameter[1];
            dbParams[0] = DA.CreateParameter("@TagID", "", TagID);
            return DA.GetDataTable(sql, dbParams);
        }
        public DataTable Read(int TagID)
        {
            // Delegates to the string overload.
            return Read(TagID.ToString());
        }
       /// <summary>
       /// 页面静态声明 D_Tag 静态屬性
       /// </summary>
       /// <returns></returns>
        public DataTable ListAllCacheTag()
       {
           // Reads D_Tag through the shared StaticTables cache rather than querying the table
           // directly as ListAll does.
           return StaticTables.GetSTable("D_Tag");
       }
       #endregion
    }
}
