/*
 * Reads, lists, inserts, updates and deletes rows of S_View through the inherited DA accessor.
 * Insert and Update share one parameter builder that reads six keys from a NameValueCollection,
 * and each returns the affected view's ID as text.
 */
using System.Data;
using System.Collections.Specialized;

namespace ObneBex.SYS.DAL.Shop
{
    /// <summary>
    /// 视图数据库操作类
    /// </summary>
    public class ViewDAL : BaseDAL
    {
        /// <summary>
        /// 查询视图
        /// </summary>
        /// <param name="viewID"></param>
        /// <returns></returns>
        public DataTable Read(string viewID)
        {
            string sql = @"select * from S_View where viewID=@viewID";
            return
                    DA.GetDataTable(sql, new System.Data.Common.DbParameter[] { DA.CreateParameter("@viewID", "", viewID) });
        }
        /// <summary>
        /// 查询视图表
        /// </summary>
        /// <param name="viewTypeID">视图类型</param>
        /// <returns></returns>
        public DataTable List(string viewTypeID)
        {
            string sql = @"select * from S_View where 1=1 ";
            // A null, empty or whitespace-only view type skips the filter and returns every view.
            if (!string.IsNullOrWhiteSpace(viewTypeID))
            {
                sql += " and ViewTypeID=@ViewTypeID";
                return DA.GetDataTable(sql, new System.Data.Common.DbParameter[] { DA.CreateParameter("@ViewTypeID", "", viewTypeID) });
            }
            return DA.GetDataTable(sql);
        }

        #region 视图修改新增删除


        /// <summary>
        /// 视图参数
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        System.Data.Common.DbParameter[] GetDbParameter(NameValueCollection values)
        {
            // The fixed array of six parameters serves both Insert and Update. Adding a column
            // means giving it a slot here and enlarging the array.
            System.Data.Common.DbParameter[] parameters = new System.Data.Common.DbParameter[6];
            parameters[0] = DA.CreateParameter("@ViewID", "", values["ViewID"]);
            parameters[1] = DA.CreateParameter("@ViewName", "", values["ViewName"]);
            parameters[2] = DA.CreateParameter("@ViewDir", "", values["ViewDir"]);
            parameters[3] = DA.CreateParameter("@ViewTypeID", "", values["ViewTypeID"]);
            parameters[4] = DA.CreateParameter("@Remark", "", values["Remark"]);
            parameters[5] = DA.CreateParameter("@AdViewID", "", values["AdViewID"]);
            return parameters;
        }

        public string Insert(NameValueCollection values)
        {

            // ViewID is left out of the column list, and the text of select @@IDENTITY is returned
            // as the new ID.
            string sql = @"INSERT INTO [S_View]([ViewName],[ViewDir],[AdViewID],[ViewTypeID],[Remark])VALUES(@ViewName,@ViewDir,@AdViewID,@ViewTypeID,@Remark);select @@IDENTITY";

            string id = DA.ExecuteScalar(sql, GetDbParameter(values)).ToString();
            return id;
        }
        public string Update(NameValueCollection values)
        {
            // The row is found by @ViewID, which is also echoed back as the result.
            string sql = @"UPDATE [S_View] SET ViewName=@ViewName,ViewDir=@ViewDir,AdViewID=@AdViewID,ViewTypeID=@ViewTypeID,Remark=@Remark WHERE [ViewID] = @ViewID;select @ViewID";

            return DA.ExecuteScalar(sql, GetDbParameter(values)).ToString();
        }

        /// <summary>
        /// 根据视图ID删除视图
        /// </summary>
        /// <param name="ViewID"></param>
        /// <returns></returns>
        public int Delete(string ViewID)
        {
            string sql = @"delete from [S_View] where ViewID=@ViewID";
            return DA.ExecuteCommand(sql, new System.Data.Common.DbParameter[] { DA.CreateParameter("@ViewID", "", ViewID) });
        }
        #endregion
    }
}
