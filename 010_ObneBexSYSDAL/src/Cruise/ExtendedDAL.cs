/*
 * Manages C_Extended rows, each tied to a cruise through CruiseID. Listing, reading, inserting and
 * updating bind named parameters. Insert and Update share GetDbParameter and return the row ID as
 * a string. Delete formats the ID into SQL text and returns DA.ExecuteCommand's integer result.
 */
using System.Collections.Generic;
using System.Data;
using System.Collections.Specialized;
using System.Data.Common;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Cruise
{
    public  class ExtendedDAL:BaseDAL
    {
        public DataTable List(string cruiseID)
        {

            // Rows of one cruise are ordered by OrderID descending, then ExtendedID ascending.
            string comText = "SELECT * FROM [C_Extended] where cruiseID=@cruiseID order by OrderID desc,[ExtendedID] ";

            DbParameter[] cmdParms ={
     
									   DA.CreateParameter("@cruiseID","", cruiseID)
								};
            return DA.GetDataTable(comText, cmdParms);

        }

        public DataTable Read(string ExtendedID)
        {
            // A null or empty ID becomes "0" so a parameter value is always bound.
            if (string.IsNullOrEmpty(ExtendedID))
                ExtendedID = "0";
            string comText = "SELECT * FROM [C_Extended] where ExtendedID=@ExtendedID";
            DbParameter[] cmdParms ={
                                       DA.CreateParameter("@ExtendedID","", ExtendedID)
                                };

            return DA.GetDataTable(comText, cmdParms);

        }



        public string Insert(NameValueCollection values)
        {
            // The trailing select @@IDENTITY makes the scalar the ExtendedID of the inserted row.
            string comText = "INSERT INTO [C_Extended](CruiseID,ExtendedName,EName,Description,PicUrl,OrderID)VALUES(@CruiseID,@ExtendedName,@EName,@Description,@PicUrl,@OrderID);select @@IDENTITY";
            string ExtendedID = DA.ExecuteScalar(comText, CommandType.Text, GetDbParameter(values)).ToString();


            return ExtendedID;
        }
        public string Update(NameValueCollection values)
        {
            string comText = "UPDATE [C_Extended] SET CruiseID=@CruiseID,ExtendedName=@ExtendedName,EName=@EName,Description=@Description,PicUrl=@PicUrl,OrderID=@OrderID WHERE [ExtendedID] = @ExtendedID;select @ExtendedID";
            // select @ExtendedID returns the ID supplied in values, so the caller receives its own
            // ExtendedID back.
            return DA.ExecuteScalar(comText, GetDbParameter(values)).ToString();
        }
        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            DbParameter[] cmdParms ={
									   DA.CreateParameter("@ExtendedID","", values["ExtendedID"]),
                                       DA.CreateParameter("@CruiseID","", values["CruiseID"]),
                                        DA.CreateParameter("@ExtendedName","", values["ExtendedName"]),
                                        DA.CreateParameter("@EName","", values["EName"]),
                                        DA.CreateParameter("@Description","", values["Description"]),
									   DA.CreateParameter("@PicUrl","", values["PicUrl"]),
									    DA.CreateParameter("@OrderID","", values["OrderID"])
								};


            return cmdParms;
        }


        public int Delete(string ExtendedID)
        {
            string comText = "delete from [C_Extended] where ExtendedID='{0}'";
            // Single quotes in the ID are doubled before it is placed between the quotes of the
            // template, and a null ID becomes an empty string.
            comText = string.Format(comText, (ExtendedID ?? "").Replace("'", "''"));

            return DA.ExecuteCommand(comText);

        }
    }
}
