/*
 * Carries, as plain strings, the pieces of a paged query that the DAL classes fill in and hand to
 * the inherited PaginationReadTable: the table expression, key field, column list, sort, filter,
 * page size and page number. Page size defaults to "10", page index to "1", IsTotalPage to "0" and
 * the filter to an empty string; the table, key, column and sort fields stay null until a caller
 * sets them.
 */
namespace ObneBex.SYS.DAL
{
    /// <summary>
    /// 获取分页数据使用到的SQL参数
    /// </summary>
    public class PaginationSqlParameterModel
    {
        private string pagesize = "10";
        public string PageSize
        {
            get { return pagesize;}
            set { pagesize = value; }
        }
        private string pageindex="1";
        public string PageIndex
        {
            get { return pageindex; }
            set { pageindex = value; }
        }
        private string istotalpage="0";
        public string IsTotalPage
        {
            get { return istotalpage; }
            set { istotalpage = value; }
        }
        private string tablename;
        public string TableName
        {
            get { return tablename; }
            set { tablename = value; }
        }
        private string primarykeyfield;
        public string PrimaryKeyField
        {
            get { return primarykeyfield; }
            set { primarykeyfield = value; }
        }
        private string returnfieldlists;
        public string ReturnFieldLists
        {
            get { return returnfieldlists; }
            set { returnfieldlists = value; }
        }
        private string sortfieldlists;
        public string SortFieldLists
        {
            get { return sortfieldlists; }
            set { sortfieldlists = value; }
        }
        /// <summary>
        /// Holds a condition without the WHERE keyword, as the callers build it, e.g. " ShopID='5'
        /// ".
        /// </summary>
        private string whereclause="";
        public string WhereClause
        {
            get { return whereclause; }
            set { whereclause = value; }
        }
    }
}
