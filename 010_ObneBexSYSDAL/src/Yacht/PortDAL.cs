/*
 * Lists yacht ports from Y_Port and maintains the Y_YTYP links that attach ports to a yacht for a
 * given isDown value. List filters through those links when a yacht or isDown is given. Update
 * replaces a yacht's links for one isDown value, sending all statements as a single list.
 */
using System.Data;
using Obrobex.DBUtility;
using System.Data.Common;
using System.Collections.Specialized;
using System.Collections;
using System.Collections.Generic;
using System;

namespace ObneBex.SYS.DAL.Yacht
{
	public class PortDAL:BaseDAL
	{
		public System.Data.DataTable List()
		{
            // Passes null for both filters, so every port is returned with no join.
            return List(null, null);
		}

        public System.Data.DataTable List(string yachtID)
        {
            return List(yachtID, null);
        }
		public System.Data.DataTable List(string yachtID,string isDown)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			List<DbParameter> parms = new List<DbParameter>();
			strSql.Append("SELECT p.[YPID],p.[YPName],p.[OrderID] FROM [Y_Port] p");
            // Y_YTYP is joined only when at least one filter is set. Without filters each port
            // appears once, but with only isDown a port can appear once for every matching link.
            if (!(string.IsNullOrEmpty(yachtID) && string.IsNullOrEmpty(isDown)))
            {
                strSql.Append(",[Y_YTYP] y");
                strSql.Append(" where (p.[YPID]=y.[YPID])");
            }
            else
            {
                strSql.Append(" where (1=1)");
            }
            if (!string.IsNullOrEmpty(yachtID))
            {
                strSql.Append(" and (y.yachtID=@yachtID)");
                parms.Add(DA.CreateParameter("@yachtID", "", yachtID));
            }
            if (!string.IsNullOrEmpty(isDown))
            {
                strSql.Append(" and (y.isDown=@isDown)");
                parms.Add(DA.CreateParameter("@isDown", "", isDown));
            }
			strSql.Append(" order by p.[OrderID],p.[YPID]");
			return DA.GetDataTable(strSql.ToString(), parms.ToArray());
		}

        public bool Update(NameValueCollection values)
        {
            int yachtID, isDown;
            // If either YachtID or isDown fails to parse as an integer, false is returned and
            // nothing is changed.
            if (!int.TryParse(values["YachtID"], out yachtID) || !int.TryParse(values["isDown"], out isDown))
                return false;
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            // The existing links for this yacht and isDown value are deleted first, so the YPID
            // list fully replaces them. A missing or empty YPID only clears them.
            list.Add(
              string.Format("delete from [Y_YTYP] where YachtID={0} and isDown={1}", yachtID, isDown));
            if(!string.IsNullOrEmpty(values["YPID"])){
                string[] ypids=values["YPID"].Split(',');
                foreach (string ypid in ypids)
                {
                    int ypID;
                    // A single bad ID returns false before anything reaches the database, because
                    // the statements only run at the end.
                    if (!int.TryParse(ypid, out ypID))
                        return false;
                    list.Add(string.Format("INSERT INTO [Y_YTYP]([YachtID],[YPID],[IsDown])VALUES({0},{1},{2})", yachtID, ypID, isDown)); 
                }
            }
            // Returns the bool that ExecuteCommand reports for the whole statement list.
            return DA.ExecuteCommand(list);
        }
	}
}
