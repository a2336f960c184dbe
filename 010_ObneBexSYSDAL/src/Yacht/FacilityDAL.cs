/*
 * Lists yacht facilities from Y_Facility and rewrites which facilities a yacht has through the
 * link table Y_YTOYF. Without an ID, List returns every facility; with one, it returns only the
 * facilities linked to that yacht. Update replaces a yacht's whole link set in one command list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Collections.Specialized;
using System.Data.Common;
using System.Collections;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Yacht
{
    public class FacilityDAL:BaseDAL
    {
        public DataTable List()
        {

            // Passing null takes the unfiltered branch of List(string).
            return List(null);
        }
        public DataTable List(string yachtID)
        {
            StringBuilder comText = new StringBuilder();
            // Starts with an empty parameter array so the unfiltered query runs with no
            // parameters.
            DbParameter[] cmdParms = new DbParameter[0];
            comText.Append("SELECT f.[YFID],f.[YFName],f.[OrderID] FROM [Y_Facility] f");
            if (!string.IsNullOrEmpty(yachtID))
            {
                // The link table is added to FROM and joined in WHERE only when a yachtID is
                // given.
                comText.Append(",[Y_YTOYF] y");
                comText.Append(" where (f.[YFID]=y.[YFID]) and (y.yachtID=@yachtID)");
                cmdParms = new DbParameter[] { DA.CreateParameter("@yachtID", "", yachtID) };
            }
            comText.Append(" order by f.[OrderID] desc,f.[YFID]");


            return DA.GetDataTable(comText.ToString(), cmdParms);
        }
        public Boolean Update(NameValueCollection values)
        {
            ArrayList com = new ArrayList();

            // Every existing link of the yacht is deleted first, so the YFID list that follows
            // becomes the full set; an empty YFID leaves the yacht with no facilities.
            com.Add(string.Format("delete from [Y_YTOYF] where YachtID={0}",ToSqlLiteral(values["YachtID"])));

            if (!string.IsNullOrEmpty(values["YFID"]))
            {
                // For example, YFID "2,5" adds two INSERT statements after the delete, each
                // pairing the quoted YachtID with one quoted facility ID.
                string[] valArr = values["YFID"].Split(',');
                foreach (string val in valArr)
                {
                    com.Add(string.Format("INSERT INTO [Y_YTOYF]([YachtID],[YFID])VALUES({0},{1})"
                        , ToSqlLiteral(values["YachtID"]), ToSqlLiteral(val))); 

                }  
            }
          
            return DA.ExecuteCommand(com);
        }
        /// <summary>
        /// Null becomes empty and single quotes are doubled before the value is wrapped in quotes.
        /// </summary>
        private static string ToSqlLiteral(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }

    }
}
