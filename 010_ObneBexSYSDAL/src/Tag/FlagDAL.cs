/*
 * Looks up tag flags in the D_TagFlag table returned by StaticTables.GetSTable, either as the
 * whole list or as one flag's name.
 */
using System.Data;
using Obrobex.DBUtility;
using ObneBex.SYS.Config;

namespace ObneBex.SYS.DAL.Tag
{
    public class FlagDAL : BaseDAL
    {
        public string GetFlagName(string flagID)
        {
            DataTable dt = StaticTables.GetSTable("D_TagFlag");
            DataRow[] rows = dt.Select(string.Format("TFID={0}", long.Parse(flagID)));
            // When no row has the given TFID, the method returns an empty string rather than null.
            if (rows.Length > 0)
            {
                return ReadTableField.GetStringT1Row(rows, "TFName");
            }
            else
            {
                return "";
            }
        }

        public DataTable List()
        {
            return StaticTables.GetSTable("D_TagFlag");
        }
    }
}
