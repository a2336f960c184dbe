/*
 * Stores a yacht's day-by-day itinerary in Y_DTravel, kept separately for each IsDown value. List
 * returns rows ordered by day, Delete clears all rows for one yacht and IsDown value, and
 * UpdateJourneyOneDay adds a single day.
 */
using System.Data;
using Obrobex.DBUtility;
using ObneBex.SYS.Config;
using System.Data.Common;
using Obrobex;
namespace ObneBex.SYS.DAL.Yacht
{
    public class TravelDAL : BaseDAL
    {
        public DataTable List(string yachtID)
        {
            // Passing null for isDown skips that filter and returns rows for every IsDown value.
            return List(yachtID,null);
        }
        public DataTable List(string yachtID, string isDown)
        {
            // yachtID is parsed to long, so a null or non-numeric id throws before the query runs.
            string sql = string.Format("SELECT [YachtID],[DayNo],[Doing],[Dinner],[IsDown] FROM [Y_DTravel] where (yachtID={0})",long.Parse(yachtID));
            if (!string.IsNullOrEmpty(isDown))
            {
                sql += string.Format(" and (isDown={0})", long.Parse(isDown));
            }
            sql += " order by [DayNo]";
            return DA.GetDataTable(sql.ToString());
        }

        public int Delete(string yachtID,string isDown)
        {
            string sql = "delete from [Y_DTravel] where YachtID=@YachtID and isDown=@IsDown";
            DbParameter[] parameters = new DbParameter[] { 
                        DA.CreateParameter("@YachtID","", yachtID),  
                        DA.CreateParameter("@IsDown","", isDown)
                        };
            return DA.ExecuteCommand(sql, CommandType.Text, parameters);
        }
        public int UpdateJourneyOneDay(string yachtID, string dayNo, string doing, string dinner,string isDown)
        {
            // Despite its name, this method only inserts; existing rows for the yacht are removed
            // only by Delete.
            string sql = "INSERT INTO [Y_DTravel]([YachtID],[DayNo],[Doing],[Dinner],[IsDown])VALUES(@YachtID,@DayNo,@Doing,@Dinner,@IsDown)";
            DbParameter[] parameters = new DbParameter[] { 
                        DA.CreateParameter("@YachtID","", yachtID),  
                        DA.CreateParameter("@DayNo","", dayNo),  
                        DA.CreateParameter("@Doing","", doing), 
                        DA.CreateParameter("@Dinner","", dinner),
                        DA.CreateParameter("@IsDown","", isDown)
                        };
            return DA.ExecuteCommand(sql, CommandType.Text, parameters);   
        }

    }
}
