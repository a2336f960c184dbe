/*
 * Holds the parts of a joined query as plain get/set properties with no checks: the table list,
 * returned columns, sort columns and where text.
 */
namespace ObneBex.Front.DAL
{
    /// <summary>
    /// 联接查询参数.
    /// </summary>	
    public class InnerJoinParameter
    {
        private string tablename;
        private string returnfieldlists;
        private string sortfieldlists;
        /// <summary>
        /// Only the where text starts as an empty string; the table, column and sort fields stay
        /// null until they are set.
        /// </summary>
        private string whereclause = "";
        /// <summary>
        /// 表名，可以用多个表联接查询
        /// </summary>
        public string TableName
        {
            get { return tablename; }
            set { tablename = value; }
        }

        /// <summary>
        /// 返回列集合字符串
        /// </summary>
        public string ReturnFieldLists
        {
            get { return returnfieldlists; }
            set { returnfieldlists = value; }
        }

        /// <summary>
        /// 排序字段
        /// </summary>
        public string SortFieldLists
        {
            get { return sortfieldlists; }
            set { sortfieldlists = value; }
        }

        /// <summary>
        /// 查询条件，where 1=1 这样的形式
        /// </summary>
        public string WhereClause
        {
            get { return whereclause; }
            set { whereclause = value; }
        }
    }
}
