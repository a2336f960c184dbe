/*
 * Caches query results by table name and field list in a static dictionary shared by every
 * instance. Each instance supplies the DataAccess used to load entries that are not cached. A read
 * builds a key as name|fields and loads from the database on a miss or when forced. It then stores
 * the table and returns a copy, so callers can edit the result without changing the cached table.
 * Clearing removes either all entries or every entry whose key begins with a given name.
 */
using System;
using System.Collections.Concurrent;
using System.Data;

namespace Obrobex.DBUtility
{
    /// <summary>
    /// 静态表缓存：整个进程共用，表名不区分大小写；取出的是缓存表的拷贝
    /// </summary>
    public class StaticTables
    {
        private static readonly ConcurrentDictionary<string, DataTable> tables = new ConcurrentDictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);

        private readonly DataAccess da;

        public StaticTables(DataAccess da)
        {
            this.da = da;
        }

        /// <summary>
        /// 清除全部缓存
        /// </summary>
        public void ClearTables()
        {
            tables.Clear();
        }

        /// <summary>
        /// 清除某表（不论字段）的缓存
        /// </summary>
        public void ClearTables(string tbName)
        {
            DataTable dt;
            foreach (string key in tables.Keys)
            {
                // Only the part before the first '|' is compared, so for "Goods" both
                // "Goods|ID,Name" and "Goods|" are removed. Keys returns a snapshot, so entries
                // can be removed during the loop.
                if (key.Split('|')[0].Equals(tbName, StringComparison.OrdinalIgnoreCase)) tables.TryRemove(key, out dt);
            }
        }

        /// <summary>
        /// 取得表（或存储过程）查询结果的拷贝，没有结果时为空表
        /// </summary>
        /// <param name="tbName">表名或存储过程名</param>
        /// <param name="fields">字段列表，null或空为全部字段</param>
        /// <param name="fromDB">true 直接从数据库读取（并更新缓存）</param>
        /// <param name="isProcedure">是否存储过程</param>
        public DataTable GetSTable(string tbName, string fields, bool fromDB, bool isProcedure)
        {
            // fields goes into the key as written: null and "" map to the same key, but "ID,Name"
            // and "Name,ID" are cached separately.
            string key = tbName + "|" + fields;
            DataTable dt;
            if (fromDB || !tables.TryGetValue(key, out dt))
            {
                // When two threads miss at the same time, both query the database and the last
                // assignment wins.
                dt = isProcedure
                    ? da.GetDataTable(tbName, CommandType.StoredProcedure)
                    : da.GetDataTable(string.Format("SELECT {0} FROM [{1}]", string.IsNullOrEmpty(fields) ? "*" : fields, tbName));
                tables[key] = dt;
            }
            // Copy duplicates the schema and the rows, so edits to the returned table never reach
            // the cache.
            return dt.Copy();
        }
    }
}
