using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Collections;

namespace ObneBex.SYS.DAL.Cruise
{
	/// <summary>
	///邮轮航线数据访问类
	/// </summary>
	public class RouteDAL:BaseDAL
	{
        /// <summary>
        /// Returns every route row of the given line, sorted by OrderID and then RouteID, so routes
        /// appear in the order Save stored them.
        /// </summary>
        public DataTable List(string lineID)
        {
            string strSql = @"SELECT * FROM [C_Route] where lineID=@lineID order by OrderID,[RouteID]";

            return DA.GetDataTable(strSql, new DbParameter[] { DA.CreateParameter("@lineID", "", lineID) });
        }
        /// <summary>
        /// Replaces all routes of a line with the posted rows. It returns "True" on success and a
        /// message string otherwise.
        /// </summary>
        public string Save(string lineID, NameValueCollection values)
        {
            // Each field arrives as a parallel array, and index i across all six arrays forms one
            // route. Single quotes are doubled so values fit inside quoted SQL literals. A missing
            // field makes ConvertAll throw.
            string[] days = Array.ConvertAll(values.GetValues("Days"), v => v.Replace("'", "''"));
            string[] RouteNames = Array.ConvertAll(values.GetValues("RouteName"), v => v.Replace("'", "''"));
            string[] Arrives = Array.ConvertAll(values.GetValues("Arrive"), v => v.Replace("'", "''"));
            string[] Sails = Array.ConvertAll(values.GetValues("Sail"), v => v.Replace("'", "''"));
            string[] TagIDs = Array.ConvertAll(values.GetValues("tagID"), v => v.Replace("'", "''"));
            string[] Descriptions = Array.ConvertAll(values.GetValues("Description"), v => v.Replace("'", "''"));
            // When the six arrays have different lengths, nothing is written.
            if (days.Length == RouteNames.Length && days.Length == Arrives.Length && days.Length == Sails.Length && days.Length == Descriptions.Length && days.Length == TagIDs.Length)
            {
                string safeLineID = (lineID ?? string.Empty).Replace("'", "''");
                ArrayList sqlLists = new ArrayList();
                // The delete comes before the inserts so the old rows are not kept alongside the
                // new ones.
                sqlLists.Add("delete from C_Route where lineID='" + safeLineID + "'");
                for (int i = 0; i < days.Length; i++)
                {
                    // OrderID takes the row's position, so three posted rows get OrderID 0, 1 and
                    // 2.
                    sqlLists.Add(string.Format("INSERT INTO [C_Route](RouteName,TagID,LineID,Days,Arrive,Sail,Description,OrderID)VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')", RouteNames[i], TagIDs[i], safeLineID, days[i], Arrives[i], Sails[i], Descriptions[i], i));
                }
                return DA.ExecuteCommand(sqlLists) ? "True" : "保存失败";
            }

            return "行程数据丢失";
        }
    }
}
