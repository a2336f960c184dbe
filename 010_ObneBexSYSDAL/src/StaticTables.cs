using System.Data;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL
{
    /// <summary>
    /// 静态表的实体
    /// </summary>
    internal sealed class StaticTables
    {
        /// <summary>
        /// A single shared cache is built from a new BaseDAL's DA when the type first loads; every
        /// caller uses the same instance.
        /// </summary>
        private static Obrobex.DBUtility.StaticTables st = new Obrobex.DBUtility.StaticTables(new BaseDAL().DA);

        /// <summary>
        /// 静态表缓存接口，使用SQLServerDA 连接串。
        /// </summary>
        public static Obrobex.DBUtility.StaticTables DataCenter
        {
            get { return st; }
            // Replacing the instance affects every later call process-wide, including the clear
            // methods.
            set { st = value; }
        }

        /// <summary>
        /// 清除缓存。
        /// </summary>
        public static void ClearTables()
        {
            st.ClearTables();
        }

        /// <summary>
        /// 清除缓存。
        /// </summary>
        public static void ClearTables(string tbName)
        {
            st.ClearTables(tbName);
        }

        /// <summary>
        /// 调用存储过程取得数据(仅从缓存中取得，第一次时从数据库中调用存储过程取出存到缓存，以后就直接从缓存中取出)。
        /// </summary>
        /// <param name="name">静态表名称</param>
        /// <returns></returns>
        public static DataTable GetSTableByProcedure(string name)
        {
            // Not read straight from the database: the procedure result is cached under the name,
            // and later calls return the cached copy.
            return GetSTable(name, null, false, true);
        }

        /// <summary>
        /// 取得指定表的查询结果的备份拷贝，但当没有结果时返回空。
        /// </summary>
        /// <param name="tbName"></param>
        /// <returns></returns>
        public static DataTable GetSTable(string tbName)
        {
            return GetSTable(tbName, null, false, false);
        }

        /// <summary>
        /// 取得指定表的查询结果的备份拷贝，但当没有结果时返回空。
        /// </summary>
        /// <param name="tbName"></param>
        /// <param name="fields"></param>
        /// <returns></returns>
        public static DataTable GetSTable(string tbName, string fields)
        {
            return GetSTable(tbName, fields, false, false);
        }
        /// <summary>
        /// 取得指定表的查询结果的备份拷贝，但当没有结果时返回空。
        /// </summary>
        /// <param name="tbName">数据库中的表</param>
        /// <param name="fields">需要的字段</param>
        /// <param name="fromDB">是否直接从数据库中读取,true直接 false不直接</param>
        /// <param name="isProcedure">是否存储过程</param>
        /// <returns>数据表的拷贝。</returns>
        public static DataTable GetSTable(string tbName, string fields, bool fromDB, bool isProcedure)
        {
            return st.GetSTable(tbName, fields, fromDB, isProcedure);
        }
    }
}
