/*
 * Gives the DAL one shared, static table cache, an Obrobex.DBUtility.StaticTables built from a new
 * BaseDAL's DA when this type is first used. Every GetSTable overload passes on to the
 * four-argument form, with fields null and fromDB false unless given. GetSTableByProcedure differs
 * only in passing isProcedure true.
 */
using System.Data;

namespace ObneBex.Front.DAL
{
    /// <summary>
    /// 属性都放到 Caching;
    /// </summary>
    internal sealed class StaticTables
    {
        private static Obrobex.DBUtility.StaticTables st = new Obrobex.DBUtility.StaticTables(new BaseDAL().DA);
        public static Obrobex.DBUtility.StaticTables DataCenter
        {
            get { return StaticTables.st; }
            // Setting DataCenter swaps the cache for every caller, because all the static methods
            // use this one field.
            set { StaticTables.st = value; }
        }
        public static void ClearTables()
        {
            // Clears the whole shared cache; the overload below clears only the named table.
            st.ClearTables();
        }

        public static void ClearTables(string tbName)
        {
            st.ClearTables(tbName);
        }
        public static DataTable GetSTableByProcedure(string name)
        {
            return GetSTable(name, null, false, true);
        }
        public static DataTable GetSTable(string tbName)
        {
            return GetSTable(tbName, null, false, false);
        }

        public static DataTable GetSTable(string tbName, string fields)
        {
            return GetSTable(tbName, fields, false, false);
        }

        public static DataTable GetSTable(string tbName, string fields, bool fromDB, bool isProcedure)
        {
            return st.GetSTable(tbName, fields, fromDB, isProcedure);
        }
    }
}
