namespace ObneBex.Front.DAL
{
    /// <summary>
    /// Holds the pieces of one paged query, all as strings. The DAL methods fill TableName,
    /// ReturnFieldLists, SortFieldLists and WhereClause with SQL text.
    /// </summary>
    public class PaginationParameter
    {
        /// <summary>
        /// 表名TableName: [A_Article]
        /// </summary>
        private string tablename;
        /// <summary>
        /// 表名TableName: [A_Article]
        /// </summary>
        public string TableName
        {
            get { return tablename; }
            set { tablename = value; }
        }

        /// <summary>
        /// 主键PrimaryKeyField: [ArticleID]
        /// </summary>
        private string primarykeyfield;
        /// <summary>
        /// 主键PrimaryKeyField: [ArticleID]
        /// </summary>
        public string PrimaryKeyField
        {
            get { return primarykeyfield; }
            set { primarykeyfield = value; }
        }
	
        /// <summary>
        /// 查询返回列ReturnFieldLists: [ArticleID],[ATitle],[content]
        /// </summary>
        private string returnfieldlists;
        /// <summary>
        /// 查询返回列ReturnFieldLists: [ArticleID],[ATitle],[content]
        /// </summary>
        public string ReturnFieldLists
        {
            get { return returnfieldlists; }
            set { returnfieldlists = value; }
        }
	
        /// <summary>
        /// 排序字段SortFieldLists: [UpdateTime] desc,[ArticleID] desc
        /// </summary>
        private string sortfieldlists;
        /// <summary>
        /// 排序字段SortFieldLists: [UpdateTime] desc,[ArticleID] desc
        /// </summary>
        public string SortFieldLists
        {
            get { return sortfieldlists; }
            set { sortfieldlists = value; }
        }
	

        /// <summary>
        /// 每页面长度PageSize: 10
        /// </summary>
        private string pagesize = "10";
        /// <summary>
        /// 每页面长度PageSize: 10
        /// </summary>
        public string PageSize
        {
            // Defaults to "10". The DAL methods shown always overwrite it with the caller's value,
            // which may be null.
            get { return pagesize; }
            set { pagesize = value; }
        }

        /// <summary>
        /// 当前第几页PageIndex: 1
        /// </summary>
        private string pageindex = "1";
        /// <summary>
        /// 当前第几页PageIndex: 1
        /// </summary>
        public string PageIndex
        {
            // Defaults to "1", and is overwritten the same way as PageSize.
            get { return pageindex; }
            set { pageindex = value; }
        }

        /// <summary>
        /// 是否返回总数IsTotalPage: 0
        /// </summary>
        private string istotalpage = "0";
        /// <summary>
        /// 是否返回总数IsTotalPage: 0
        /// </summary>
        public string IsTotalPage
        {
            // Defaults to "0". The DAL methods shown set it to "".
            get { return istotalpage; }
            set { istotalpage = value; }
        }

        /// <summary>
        /// 放到查询语句Where条件里的内容WhereClause: (1=1) and (ArticleID=1 or ArticleID=2)
        /// </summary>
        private string whereclause = "";
        /// <summary>
        /// 放到查询语句Where条件里的内容WhereClause: (1=1) and (ArticleID=1 or ArticleID=2)
        /// </summary>
        public string WhereClause
        {
            // Starts empty. Callers give the condition without the WHERE keyword, as in the
            // example above.
            get { return whereclause; }
            set { whereclause = value; }
        }
    }
}
