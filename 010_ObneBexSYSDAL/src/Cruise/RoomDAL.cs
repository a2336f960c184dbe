/*
 * Data access for cabin rows in C_Room, each tied to a cruise by CruiseID. It lists a cruise's
 * cabins, reads one cabin by RoomID, and inserts, updates and deletes cabins. Insert and Update
 * take a NameValueCollection keyed by column name and share the parameter array from
 * GetDbParameter. Insert returns the new identity and Update echoes RoomID, both as strings.
 */
using System.Data;
using System.Collections.Specialized;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Cruise
{
    public class RoomDAL : BaseDAL
    {
        /// <summary>
        /// 得到舱房列表
        /// </summary>
        public DataTable List(string cruiseID)
        {
            // Highest OrderID first, with RoomID breaking ties.
            string strSql = "SELECT * FROM [C_Room] where cruiseID=@cruiseID order by OrderID desc,[RoomID] ";
            System.Data.Common.DbParameter[] prams ={
                DA.CreateParameter("@cruiseID", "", cruiseID)
            };

            DataTable dt=DA.GetDataTable(strSql, prams);
            return dt;
        }

        /// <summary>
        /// 得到舱房数据表
        /// </summary>
        public DataTable Read(string RoomID)
        {
            // An empty id is replaced with 0, so the query still runs and only matches a row whose
            // RoomID is 0.
            if (string.IsNullOrEmpty(RoomID))
            {
                RoomID = "0";
            }
            string strSql = "SELECT * FROM [C_Room] where RoomID=@RoomID";
            System.Data.Common.DbParameter[] prams ={
                DA.CreateParameter("@RoomID", "", RoomID)
            };
            DataTable dt=DA.GetDataTable(strSql, prams);
            return dt;
        }

       
        /// <summary>
        /// 插入一个舱房
        /// </summary>
        public string Insert(NameValueCollection values)
        {
            string strSql=@"INSERT INTO [C_Room](CruiseID,RoomName,EName,PFlat,PEffect,CabinSize,PeopleNum,Floor,Description,RFacility,OrderID)VALUES(@CruiseID,@RoomName,@EName,@PFlat,@PEffect,@CabinSize,@PeopleNum,@Floor,@Description,@RFacility,@OrderID);select @@IDENTITY";
            // Unlike Update, this call also passes CommandType.Text to DA.ExecuteScalar; select
            // @@IDENTITY supplies the new row's identity.
            string id = DA.ExecuteScalar(strSql, System.Data.CommandType.Text, GetDbParameter(values)).ToString();
            return id;
        }

        /// <summary>
        /// 更新一个舱房
        /// </summary>
        public string Update(NameValueCollection values)
        {
            // The trailing select @RoomID makes the result the id the caller supplied in values.
            string strSql=@"UPDATE [C_Room] SET CruiseID=@CruiseID,RoomName=@RoomName,EName=@EName,PFlat=@PFlat,PEffect=@PEffect,CabinSize=@CabinSize,PeopleNum=@PeopleNum,Floor=@Floor,Description=@Description,RFacility=@RFacility,OrderID=@OrderID WHERE [RoomID] = @RoomID;select @RoomID";
            return DA.ExecuteScalar(strSql, GetDbParameter(values)).ToString();
        }

        /// <summary>
        /// RoomID is included for Update's WHERE clause and the echoed id; Insert's statement does
        /// not reference it.
        /// </summary>
        private System.Data.Common.DbParameter[] GetDbParameter(NameValueCollection values)
        {
            System.Data.Common.DbParameter[] parameters = {
                    DA.CreateParameter("@RoomID", "", values["RoomID"]),
                    DA.CreateParameter("@CruiseID", "", values["CruiseID"]),
                    DA.CreateParameter("@RoomName", "", values["RoomName"]),
                    DA.CreateParameter("@EName", "", values["EName"]),
                    DA.CreateParameter("@PFlat", "", values["PFlat"]),
                    DA.CreateParameter("@PEffect", "", values["PEffect"]),
                    DA.CreateParameter("@CabinSize", "", values["CabinSize"]),
                    DA.CreateParameter("@PeopleNum", "", values["PeopleNum"]),
                    DA.CreateParameter("@Floor", "", values["Floor"]),
                    DA.CreateParameter("@Description", "", values["Description"]),
                    DA.CreateParameter("@RFacility", "", values["RFacility"]),
                    DA.CreateParameter("@OrderID", "", values["OrderID"])
                    };
            return parameters;
        }
       
        /// <summary>
        /// 删除舱房表中的一行
        /// </summary>
        public int Delete(string RoomID)
        {
            string strSql = "delete from [C_Room] where RoomID=@RoomID";
            System.Data.Common.DbParameter[] prams ={
                DA.CreateParameter("@RoomID", "", RoomID)
            };
            return DA.ExecuteCommand(strSql, prams);
        }
    }
}
