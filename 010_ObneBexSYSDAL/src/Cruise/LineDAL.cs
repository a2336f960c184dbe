/*
 * Reads and writes rows of the C_Line table, each tied to a cruise by CruiseID, through the DA
 * data-access object inherited from BaseDAL. Lookups return DataTables. Insert returns the new
 * identity, Update echoes the row key, and Delete returns the affected row count. Insert and
 * Update share one parameter builder that reads every column from a NameValueCollection by key.
 */
using System.Data;
using System.Data.Common;
using System.Collections.Specialized;
namespace ObneBex.SYS.DAL.Cruise
{
    /// <summary>
    /// C_Line:route操作类
    /// </summary>
    public class LineDAL : BaseDAL
    {
        public System.Data.DataTable List(string cruiseID)
        {
            // Highest OrderID comes first, and LineID ascending breaks ties.
            string strSql = "SELECT * FROM [C_Line] where cruiseID=@cruiseID order by OrderID desc,[LineID] ";
            System.Data.Common.DbParameter[] parameters = new System.Data.Common.DbParameter[] { DA.CreateParameter("@cruiseID", "", cruiseID) };

            return DA.GetDataTable(strSql, parameters);
        }
        public System.Data.DataTable Read(string LineID)
        {
            // A null or empty ID becomes "0", so the parameterised query still gets a numeric
            // value.
            if (string.IsNullOrEmpty(LineID))
            {
                LineID = "0";
            }

            string strSql = "SELECT * FROM [C_Line] where LineID=@LineID";
            DbParameter[] parameters = new DbParameter[] { DA.CreateParameter("@LineID", "", LineID) };
            return DA.GetDataTable(strSql, parameters);
        }

        public string Insert(NameValueCollection values)
        {

            // The trailing select @@IDENTITY makes ExecuteScalar return the identity value created
            // for the new row, and that value is returned as a string.
            string strSql = @"INSERT INTO [C_Line](CruiseID,LineName,Sales,PicUrl,Description,Include,NoInclude,Note,Visa,OrderID,CityID,AreaID)VALUES(@CruiseID,@LineName,@Sales,@PicUrl,@Description,@Include,@NoInclude,@Note,@Visa,@OrderID,@CityID,@AreaID);select @@IDENTITY";
            string result = DA.ExecuteScalar(
                strSql, System.Data.CommandType.Text,
                GetDbParameter(values)).ToString();
            return result;
        }

        public string Update(NameValueCollection values)
        {
            // The trailing select @LineID echoes the key back, so the caller gets the ID it passed
            // in. The result doesn't show whether any row matched.
            string strSql = @"UPDATE [C_Line] SET CruiseID=@CruiseID,LineName=@LineName,Sales=@Sales,PicUrl=@PicUrl,Description=@Description,Include=@Include,NoInclude=@NoInclude,Note=@Note,Visa=@Visa,OrderID=@OrderID,CityID=@CityID,AreaID=@AreaID WHERE [LineID] = @LineID;select @LineID";
            return DA.ExecuteScalar(
                strSql,
                GetDbParameter(values)).ToString();
        }
        DbParameter[] GetDbParameter(NameValueCollection values)
        {

            DbParameter[] parms = new DbParameter[]{              
                DA.CreateParameter("@LineID","",values["LineID"]),
                DA.CreateParameter("@CruiseID","",values["CruiseID"]),
                DA.CreateParameter("@LineName","",values["LineName"]),
                DA.CreateParameter("@PicUrl","",values["PicUrl"]),
                DA.CreateParameter("@Description","",values["Description"]),
                DA.CreateParameter("@Include","",values["Include"]),
                DA.CreateParameter("@NoInclude","",values["NoInclude"]),
                DA.CreateParameter("@Note","",values["Note"]),
                DA.CreateParameter("@Visa","",values["Visa"]),
                DA.CreateParameter("@OrderID","",values["OrderID"]),
                DA.CreateParameter("@CityID","",values["CityID"]),
                DA.CreateParameter("@AreaID","",values["AreaID"]),
                DA.CreateParameter("@Sales","",values["Sales"])
            };
            return parms;
        }

        public int Delete(string LineID)
        {
            string strSql = "delete from [C_Line] where LineID=@LineID";
            DbParameter[] parameters = new DbParameter[] { DA.CreateParameter("@LineID", "", LineID) };
            // Returns the affected row count, which is 0 when no row has that LineID.
            return DA.ExecuteCommand(strSql, parameters);
        }
    }
}
