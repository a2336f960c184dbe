/*
 * Manages degree rows in L_Degree for a line: listing by LineID, reading one, inserting, updating,
 * and deleting a degree together with its L_DatePrice rows. Reads format a long id and a shared
 * column list into SQL text, while writes use parameters built from a NameValueCollection.
 */
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using Obrobex.DBUtility;
using ObneBex.SYS.Config;
using System.Data.Common;
using Obrobex;

namespace ObneBex.SYS.DAL.Line
{
    public class DegreeDAL : BaseDAL
    {
        /// <summary>
        /// Column list shared by List and Read, filled into the {1} slot of their format strings.
        /// </summary>
        private readonly string degreeFields = "[DegreeID],[DName],[Readme],[OrderID],[LineID]";

        public DataTable List(string lineID)
        {
            // A null or empty id becomes "0" so long.Parse succeeds. The query then looks for
            // LineID 0 instead of throwing.
            if (string.IsNullOrEmpty(lineID)) lineID = "0";
            // Highest OrderID comes first, and DegreeID breaks ties.
            string sql = "SELECT {1} FROM [L_Degree] where LineID={0} order by OrderID desc,DegreeID ";
            sql = string.Format(sql, long.Parse(lineID), degreeFields);
            DataTable dt = DA.GetDataTable(sql);
            return dt;
        }

        public DataTable Read(string degreeID)
        {
            if (string.IsNullOrEmpty(degreeID)) degreeID = "0";
            string sql = "SELECT {1} FROM [L_Degree] where DegreeID={0}";
            sql = string.Format(sql, long.Parse(degreeID), degreeFields);
            DataTable dt = DA.GetDataTable(sql);
            return dt;
        }


        public string Insert(NameValueCollection values)
        {
            string sql = "INSERT INTO [L_Degree]([DName],[Readme],[OrderID],[LineID])VALUES(@DName,@Readme,@OrderID,@LineID);select @@IDENTITY";
            // Returns the new DegreeID, read back through select @@IDENTITY, as a string.
            return DA.ExecuteScalar(sql, CommandType.Text, GetDbParameter(values)).ToString();
        }
        public string Update(NameValueCollection values)
        {
            string sql = "UPDATE [L_Degree] SET [DName] = @DName,[Readme] = @Readme,[OrderID] = @OrderID,[LineID] = @LineID WHERE [DegreeID] = @DegreeID;select @DegreeID";
            return DA.ExecuteScalar(sql, GetDbParameter(values)).ToString();
        }

        public bool Delete(string degreeID)
        {
            ArrayList list = new ArrayList();
            long id = long.Parse(degreeID);
            // Price rows that reference the degree are queued before the degree itself. Both
            // statements go to DA.ExecuteCommand in that order, and it reports the outcome as a
            // bool.
            list.Add(string.Format("delete from [L_DatePrice] where degreeID={0}", id));
            list.Add(string.Format("delete from [L_Degree] where degreeID={0}", id));
            return DA.ExecuteCommand(list);
        }

        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            DbParameter[] parameters = new DbParameter[]{
                        DA.CreateParameter("@DegreeID","", values["DegreeID"]),
                        DA.CreateParameter("@DName","", values["DName"]),
			            DA.CreateParameter("@Readme","", values["Readme"]),
                        DA.CreateParameter("@OrderID","", values["OrderID"]),
                        DA.CreateParameter("@LineID","", values["LineID"])};
            return parameters;
        }
    }
}
