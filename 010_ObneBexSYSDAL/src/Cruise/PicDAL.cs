/*
 * Handles the white-background pictures of a cruise stored in C_Pic: list them by cruise, read one
 * by picID, insert, update and delete. Reads and writes bind named parameters, with Insert and
 * Update sharing GetDbParameter. Delete builds its SQL text with the ID's single quotes doubled.
 * Insert and Update each return an ID as a string, and Delete returns DA.ExecuteCommand's integer.
 */
using System.Collections.Generic;
using System.Data;
using System.Collections.Specialized;
using System.Data.Common;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Cruise
{
   public class PicDAL:BaseDAL
    {
        #region 白背景图

        /// <summary>
        /// 获取白背景图
        /// </summary>
        /// <param name="cruiseID"></param>
        /// <returns></returns>
        public DataTable List(string cruiseID)
        {
            // An empty or null cruiseID becomes "0" so the query always has a value to bind.
            if (string.IsNullOrEmpty(cruiseID))
                cruiseID = "0";
            // Only five columns are selected, and pictures are ordered by OrderID descending and
            // then PicID ascending.
            string comText = "SELECT [PicID],[cruiseID],[PicName],[Url],[OrderID] FROM [C_Pic] where [cruiseID]=@cruiseID order by [OrderID] desc,[PicID]";
            DbParameter[] cmdParms ={
                                       DA.CreateParameter("@cruiseID","", cruiseID)
                                };

            return DA.GetDataTable(comText, cmdParms);

        }
        /// <summary>
        /// 获取白背景图
        /// </summary>
        /// <param name="picID"></param>
        /// <returns></returns>
        public DataTable Read(string picID)
        {
            // An empty or null picID is replaced by "0" in the same way.
            if (string.IsNullOrEmpty(picID))
                picID = "0";
            string comText = "SELECT * FROM [C_Pic] where [picID]=@picID";
            DbParameter[] cmdParms ={
                                       DA.CreateParameter("@picID","", picID)
                                };

            return DA.GetDataTable(comText, cmdParms);

        }
        /// <summary>
        /// 删除白背景图信息
        /// </summary>
        /// <param name="picID"></param>
        /// <returns></returns>
        public int Delete(string picID)
        {
            // Single quotes in picID are doubled before it goes inside the quoted template, and
            // null becomes an empty string.
            string sql = string.Format("delete from [C_Pic] where picID='{0}';", (picID ?? "").Replace("'", "''"));

            return DA.ExecuteCommand(sql);
        }

        public string Insert(NameValueCollection values)
        {
            // The trailing select @@IDENTITY yields the new PicID, returned as a string.
            string comText = "INSERT INTO [C_Pic]([CruiseID],[PicName],[Url],[OrderID])VALUES(@CruiseID,@PicName,@Url,@OrderID);select @@IDENTITY";
            string picID = DA.ExecuteScalar(comText, CommandType.Text, GetDbParameter(values)).ToString();


            return picID;
        }
        public string Update(NameValueCollection values)
        {

            // The trailing select @PicID echoes the ID supplied in values instead of a row count.
            string comText = "UPDATE [C_Pic] SET [CruiseID] = @CruiseID,[PicName] = @PicName,[Url] = @Url,[OrderID] = @OrderID\tWHERE [PicID] = @PicID;select @PicID";
            return DA.ExecuteScalar(comText, GetDbParameter(values)).ToString();
        }
        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            DbParameter[] cmdParms ={
									   DA.CreateParameter("@picID","", values["picID"]),
                                       DA.CreateParameter("@CruiseID","", values["CruiseID"]),
                                       DA.CreateParameter("@PicName","", values["PicName"]),
                                       DA.CreateParameter("@Url","", values["Url"]),
                                       DA.CreateParameter("@OrderID","", values["OrderID"])
								};
            return cmdParms;
        }

        #endregion
    }
}
