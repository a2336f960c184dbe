/*
 * Manages yacht pictures in Y_Pic: listing by yacht, reading and deleting by picture id, and
 * inserting or updating from a NameValueCollection through a shared parameter builder.
 */
using System.Data;
using System.Collections.Specialized;
using Obrobex.DBUtility;
using ObneBex.SYS.Config;
using System.Data.Common;
using Obrobex;

namespace ObneBex.SYS.DAL.Yacht
{
    public class PicDAL : BaseDAL
    {
        public DataTable List(string yachtID)
        {
            // A null or empty id becomes "0" so long.Parse succeeds instead of throwing.
            if (string.IsNullOrEmpty(yachtID)) yachtID = "0";
            // Pictures come with the highest OrderID first, and PicID breaks ties.
            string sql = "SELECT [PicID],[YachtID],[PicName],[Url],[OrderID] FROM [Y_Pic] where [YachtID]={0} order by [OrderID] desc,[PicID]";
            sql = string.Format(sql, long.Parse(yachtID));
            DataTable dt = DA.GetDataTable(sql);
            return dt;
        }

        public DataTable Read(string picID)
        {
            if (string.IsNullOrEmpty(picID)) picID = "0";
            string sql = "SELECT [PicID],[YachtID],[PicName],[Url],[OrderID] FROM [Y_Pic] where [picID]={0}";
            sql = string.Format(sql, long.Parse(picID));
            DataTable dt = DA.GetDataTable(sql);
            return dt;
        }
        public int Delete(string picID)
        {
            string sql = "delete from [Y_Pic] where picID=@PicID;";
            return DA.ExecuteCommand(sql, CommandType.Text, new DbParameter[] { DA.CreateParameter("@PicID", "", picID) });
        }



        public string Insert(NameValueCollection values)
        {
            string sql = "INSERT INTO [Y_Pic]([YachtID],[PicName],[Url],[OrderID])VALUES(@YachtID,@PicName,@Url,@OrderID);select @@IDENTITY";
            // The new PicID comes back through select @@IDENTITY as a string.
            return DA.ExecuteScalar(sql, CommandType.Text, GetDbParameter(values)).ToString();
        }
        public string Update(NameValueCollection values)
        {
            // Every column except PicID is overwritten, so a key left out of values writes a null
            // parameter. The trailing select returns the PicID that was passed in.
            string sql = "UPDATE [Y_Pic] SET [YachtID] = @YachtID,[PicName] = @PicName,[Url] = @Url,[OrderID] = @OrderID\tWHERE [PicID] = @PicID;select @PicID";
            return DA.ExecuteScalar(sql, GetDbParameter(values)).ToString();
        }


        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            // The first key is read as "picID". A NameValueCollection built with its default
            // constructor ignores key case, so a "PicID" entry is found too.
            DbParameter[] parameters = new DbParameter[]{
                        DA.CreateParameter("@picID","", values["picID"]),
                        DA.CreateParameter("@YachtID","", values["YachtID"]),
			            DA.CreateParameter("@PicName","", values["PicName"]),
                        DA.CreateParameter("@Url","", values["Url"]),
                        DA.CreateParameter("@OrderID","", values["OrderID"])};
            return parameters;
        }


    }
}
