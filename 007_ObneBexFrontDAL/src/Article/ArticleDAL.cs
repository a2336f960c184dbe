/*
 * Builds SQL Server queries over articles (A_Article joined to A_Class) and their comments
 * (A_Comment), returning DataSet or DataTable results. Paged lists fill a PaginationParameter and
 * pass it to the inherited PaginationReadTable, while the other methods assemble SQL text and hand
 * it to DA.GetDataTable or DA.ExecuteScalar. Id lists, row counts and sort clauses are spliced
 * into the SQL text, so they first pass through Checked, which throws ArgumentException on a
 * mismatch. Single ids mostly travel as named parameters, and free-text filters have their
 * apostrophes removed or doubled before being quoted.
 */
namespace ObneBex.Front.DAL.Article
{
    using System;
    using Obrobex.Function;
    using System.Text;
    using System.Collections.Specialized;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Text.RegularExpressions;

    public class ArticleDAL : BaseDAL
    {
        /// <summary>
        /// Accepts either a comma list of optionally negative integers, such as " 3, -1,42 ", or
        /// exactly one of three fixed subselects on a_class keyed by numbers, such as "select
        /// classID from a_class where ShopID=2 and PinYin='ab''c' and OrderID&gt;=0". \A and \z
        /// anchor the whole string, and no RegexOptions are passed, so the subselect text is
        /// case-sensitive. Inside PinYin a quote may appear only doubled.
        /// </summary>
        private const string IdListPattern = @"\A\s*(-?\d+\s*(,\s*-?\d+\s*)*|select classID from a_class where (mainClassID=\d+ or classID=\d+|ShopID=\d+ and (PinYin='([^']|'')*' and )?OrderID>=0)\s*)\z";
        /// <summary>
        /// Only digits with optional surrounding whitespace: " 10 " passes, while "-1", "1.5" and
        /// "" fail.
        /// </summary>
        private const string NumberPattern = @"\A\s*\d+\s*\z";
        /// <summary>
        /// Letters, digits, underscore, dots, square brackets, whitespace and commas only, so
        /// "a.OrderID desc, a.[Hits] asc" passes but anything containing parentheses, quotes or
        /// hyphens is rejected.
        /// </summary>
        private const string OrderByPattern = @"\A[\w\.\[\]\s,]+\z";
        /// <summary>
        /// Created on first use by the Class getter, then reused for the life of this ArticleDAL.
        /// </summary>
        private ClassDAL _class = null;

        /// <summary>
        /// 分类管理
        /// </summary>
        public ClassDAL Class
        {
            get
            {
                // The first read creates the ClassDAL, and later reads return that same instance.
                if (_class == null)
                {
                    _class = new ClassDAL();
                }
                return _class;
            }
        }
        /// <summary>
        /// 文章列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="classID"></param>
        /// <param name="keyWord"></param>
        /// <param name="tagID"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string classID, string keyWord = null, string tagID = null, string orderBy = null)
        {
            PaginationParameter param = new PaginationParameter();
            // The two tables are listed comma-separated, so their join condition
            // (a.classid=c.classid) has to be supplied in the WhereClause below.
            param.TableName = "A_Article a,A_Class c";
            param.PrimaryKeyField = "";
            param.ReturnFieldLists = "a.ArticleID,a.ClassID,a.ATitle,a.title,a.keywords,a.description,a.PicUrl,a.StateID,a.Hits,a.AddTime,a.UpdateTime,a.OrderID,a.remark1,a.remark2,a.TitleColor,a.InfoFrom,a.Editor,a.GoToUrl,a.Author,a.TagID,a.UrlTypeID,a.Template,a.content,c.shopID";
            // This is the default order, and a non-empty orderBy replaces it further down.
            param.SortFieldLists = "a.OrderID desc,a.UpdateTime desc";
            param.PageSize = pageSize;
            param.PageIndex = pageIndex;
            param.IsTotalPage = "";
            StringBuilder strWhere = new StringBuilder();
            // Every page is limited to articles with StateID below 5 and AddTime in the past, so
            // future-dated articles stay hidden until their time arrives.
            strWhere.Append(" a.StateID<5 and a.classid=c.classid  and a.AddTime<getdate()");
            if (!string.IsNullOrEmpty(keyWord))
            {//按关键词查询
                // Apostrophes are removed rather than escaped, so a search for "O'Neil" becomes
                // "ONeil".
                keyWord = keyWord.Replace("'", "");
                // A purely numeric keyword is treated as an exact ArticleID, and no text search is
                // done.
                if (StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))
                {
                    strWhere.AppendFormat(" and (a.[ArticleID]={0})", keyWord);
                }
                else
                {
                    // The '|' character separates alternative terms, and every term is ORed across
                    // five text columns. For example, "boat|sail" gives ten LIKE tests in one
                    // parenthesised group. An empty term, as in "a||b", yields like '%%', which
                    // matches any row where that column is non-null.
                    string[] keys = keyWord.Split('|');
                    strWhere.Append("and (");
                    for (int i = 0; i < keys.Length; i++)
                    {
                        keyWord = keys[i];
                        if (i > 0)
                        {
                            strWhere.Append(" or ");
                        }
                        strWhere.AppendFormat(" a.[ATitle] like '%{0}%' or a.[title] like '%{0}%' or a.[keywords] like '%{0}%' or a.[description] like '%{0}%' or a.[Editor] like '%{0}%'", keyWord);
                    }
                    strWhere.Append(")");
                }
            }
            if (!string.IsNullOrEmpty(classID))
            {//按关联分类查询
                // The checked list fills {0} twice. An article matches if its own class is listed,
                // or if its class has a TopClassID in the list, so passing a top class id also
                // returns articles in its subclasses.
                strWhere.AppendFormat("and (a.classid in({0}) or a.classid in( select ClassID from A_Class where TopClassID  in({0}))) ", Checked(classID, IdListPattern));
            }
            // A tagID of "0" is treated like no tag and adds no filter.
            if (!(string.IsNullOrEmpty(tagID) || tagID == "0"))
            {
                strWhere.Append(" and a.tagid in(" + Checked(tagID, IdListPattern) + ")");
            }
            param.WhereClause = strWhere.ToString();
            if (!(string.IsNullOrEmpty(orderBy)))
            {
                // The caller's sort clause replaces the default entirely; a value failing
                // OrderByPattern throws before any query is made.
                param.SortFieldLists = Checked(orderBy, OrderByPattern);
            }
            return PaginationReadTable(param);
        }
        /// <summary>
        /// 按条件返回分类文章
        /// </summary>
        /// <param name="classID"></param>
        /// <param name="topNum"></param>
        /// <param name="tagID"></param>
        /// <param name="isPic"></param>
        /// <returns></returns>
        public DataTable ListTop(string classID, string topNum, string tagID, string isPic)
        {
            // topNum is required: null or non-numeric input throws ArgumentException, and "0"
            // gives "top 0", which returns no rows.
            string sql = "select top " + Checked(topNum, NumberPattern) + " a.[ArticleID],a.[Author],a.[ClassID],a.[OrderID],a.[ATitle],a.[AddTime],a.[UpdateTime],a.[PicUrl],a.[GoToUrl],a.[remark1],a.[remark2],a.[remark3],a.[description],c.[PinYin],a.TagID,a.UrlTypeID,c.shopID from A_Class c,A_Article a  where a.classid=c.classid and a.StateID<5";
            if (!string.IsNullOrEmpty(classID))
            {
                sql += " and a.classid in(" + Checked(classID, IdListPattern) + ")";
            }
            if (!string.IsNullOrWhiteSpace(tagID))
            {
                sql += " and a.tagID in(" + Checked(tagID, IdListPattern) + ")";
            }
            // Any non-blank isPic, including "0" or "false", restricts the result to articles that
            // have a PicUrl.
            if (!string.IsNullOrWhiteSpace(isPic))
            {
                sql += " and a.[PicUrl] is  not null  ";
            }
            // ArticleID desc is the final tie-break when OrderID and UpdateTime are equal.
            sql += " and a.[AddTime]<getdate() order by a.OrderID desc,a.UpdateTime desc,a.ArticleID desc;";
            return DA.GetDataTable(sql);
        }
        /// <summary>
        /// 按条件返回分类文章
        /// </summary>
        /// <param name="shopID"></param>
        /// <param name="classID"></param>
        /// <param name="topNum"></param>
        /// <param name="tagID"></param>
        /// <param name="isPic"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public DataTable ListTop(string classID, string topNum, string tagID, string isPic, string state,string shopID=null)
        {
            string sql = "select top " + Checked(topNum, NumberPattern) + " a.[ArticleID],a.[ClassID],a.[ATitle],a.[OrderID],a.[AddTime],a.[UpdateTime],a.[PicUrl],a.[GoToUrl],a.[remark1],a.[description],c.[PinYin],a.TagID,a.UrlTypeID,c.shopID,c.[CName] from A_Class c,A_Article a  where a.classid=c.classid";
            // A shopID of "1", like a blank one, adds no shop filter, so articles from every shop
            // are returned.
            if (!string.IsNullOrWhiteSpace(shopID) && shopID!="1")
            {
                sql += " and c.shopID in("+Checked(shopID, IdListPattern)+") ";
            }
            if (!string.IsNullOrEmpty(classID))
            {
                sql += " and a.classid in(" + Checked(classID, IdListPattern) + ")";
            }
            if (!string.IsNullOrWhiteSpace(tagID))
            {
                sql += " and a.tagID in(" + Checked(tagID, IdListPattern) + ")";
            }
            if (!string.IsNullOrWhiteSpace(isPic))
            {
                sql += " and a.[PicUrl] is  not null  ";
            }
            if (!string.IsNullOrWhiteSpace(state))
            {
                // With a state given, StateID must equal it exactly. The value is quoted with any
                // apostrophes doubled.
                sql += " and a.StateID='" + state.Replace("'", "''") + "'";
            }
            else
            {
                // Without a state, every StateID except 5 is allowed, including values above 5
                // that the other ListTop overload excludes.
                sql += " and a.StateID<>5 ";
            }
            sql += " and a.[AddTime]<getdate() order by a.OrderID desc,a.UpdateTime desc,a.ArticleID desc;";
            return DA.GetDataTable(sql);
        }
        /// <summary>
        /// 上下篇
        /// </summary>
        /// <param name="shopID"></param>
        /// <param name="classID"></param>
        /// <param name="topNum"></param>
        /// <param name="articleID"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public DataTable ListUpDown(string shopID, string classID, string topNum, string articleID,string order)
        {
            string sql = "select top " + Checked(topNum, NumberPattern) + " a.[ArticleID],a.[ClassID],a.[ATitle],a.[AddTime],a.[UpdateTime],a.[OrderID],a.[tagID],a.[UrlTypeID],a.PicUrl,c.PinYin,c.shopID from A_Article a,A_Class c where a.classid=c.classid and a.StateID<5 and a.[AddTime]<getdate() and a.classid=@ClassID";
            // order must be non-null. "desc" in any letter case selects earlier articles (smaller
            // ArticleID), and any other value selects later ones.
            if (order.ToLower() == "desc")
            {
                sql  += "  and articleID<@ArticleID";
            }
            else
            {
                sql += "  and articleID>@ArticleID";
            }
            // The sort follows the direction, so the nearest neighbour comes first. For example,
            // with articleID 100, topNum 1 and order "desc", the result is the largest ArticleID
            // below 100 in the same class.
            sql += " order by ArticleID " + (order.ToLower() == "desc" ? "desc" : "asc") + ";";
            DbParameter[] dbp = {
                                    DA.CreateParameter("@ClassID", "", classID),
                                    DA.CreateParameter("@ArticleID", "", articleID)
                                };
            return DA.GetDataTable(sql, dbp);
        }

        /// <summary>
        /// 读取文章信息
        /// </summary>
        /// <param name="articleID"></param>
        /// <param name="fields"></param>
        /// <returns></returns>
        public DataTable Read(string articleID, string fields)
        {
            // A null or empty fields argument falls back to this full column list.
            if (string.IsNullOrEmpty(fields))
            {
                fields = @"[ArticleID],[ClassID],[ATitle],[title],[keywords],[description],[Content],[PicUrl],[StateID],[Hits],[AddTime],[UpdateTime],[OrderID],[remark1],[remark2],[remark3],[TitleColor],[InfoFrom],[Editor],[GoToUrl],[Author],[tagID],UrlTypeID,Template";
            }
            string sql = "SELECT {0} FROM [A_Article] where ArticleID=@ArticleID";
            // fields is inserted as it stands into the SELECT list, so it must be a valid
            // comma-separated column list for A_Article.
            sql = string.Format(sql, fields);
            return DA.GetDataTable(sql, DA.CreateParameter("@ArticleID", "", articleID));
        }

        /// <summary>
        /// 文章SITEMAP
        /// </summary>
        /// <param name="shopID"></param>
        /// <returns></returns>
        public DataTable ListSiteMap(string shopID)
        {
            // Includes only articles whose class belongs to the shop and has OrderID>=0. Unlike
            // the list methods, there is no AddTime filter here, so future-dated articles appear
            // too.
            string sql = @"select a.ArticleID, a.UrlTypeID,c.ClassID,a.StateID,a.UpdateTime from A_Article a,A_Class c where a.classid=c.classid  and c.ShopID= @ShopID and c.OrderID>=0 and a.StateID<5";
            sql += " order by a.ArticleID";
            return DA.GetDataTable(sql, DA.CreateParameter("@ShopID", "", shopID));
        }

        /// <summary>
        /// 文章评论
        /// </summary>
        /// <param name="values"></param>
        public string InsertComment(NameValueCollection values)
        {
            // select @@IDENTITY returns the identity value generated by the insert, and that value
            // becomes the method's string result. CommentDate comes from getdate(), not from
            // values.
            string sql = "INSERT INTO [A_Comment]([ArticleID],[IsPraise],[remark],[IP],[CommentDate])VALUES(@ArticleID,@IsPraise,@remark,@IP,getdate());select @@IDENTITY";
            return DA.ExecuteScalar(sql, GetDbParameter(values)).ToString();
        }
        /// <summary>
        /// 读取文章评价
        /// </summary>
        /// <param name="CommentID"></param>
        /// <param name="ArticleID"></param>
        /// <param name="IP"></param>
        /// <returns></returns>
        public DataTable ReadComment(string CommentID, string ArticleID, string IP)
        {
            // WHERE 1=1 lets each optional filter begin with "and". When all three filters are
            // blank, every comment is returned.
            string sql = "SELECT [CommentID],[ArticleID],[IsPraise],[remark],[IP],[CommentDate] FROM [A_Comment] WHERE 1=1";
            if (!string.IsNullOrWhiteSpace(CommentID))
            {
                sql += " and CommentID=@CommentID";
            }
            if (!string.IsNullOrWhiteSpace(ArticleID))
            {
                sql += " and ArticleID=@ArticleID";
            }
            if (!string.IsNullOrWhiteSpace(IP))
            {
                sql += " and IP=@IP";
            } 
            // All three parameters are always created, even when the matching filter was skipped
            // and the SQL never references them.
            DbParameter[] dbp = {
                                    DA.CreateParameter("@CommentID", "", CommentID),
                                    DA.CreateParameter("@ArticleID", "", ArticleID),
                                    DA.CreateParameter("@IP", "", IP)
                                };
            return DA.GetDataTable(sql, dbp);
        }
        public DataTable ReadComment(string ArticleID, string IP)
        {
            // An empty CommentID drops that filter, so this overload filters by article and IP
            // only.
            return ReadComment("", ArticleID,IP);
        }
        public DataTable ReadComment(string ArticleID)
        {
            return ReadComment(ArticleID, "");
        }
        /// <summary>
        /// 修改文章评论
        /// </summary>
        /// <param name="values"></param>
        public string UpdateComment(NameValueCollection values)
        {
            // CommentDate is reset to the current time on update. select @CommentID echoes the
            // given id whether or not a row matched.
            string sql = "UPDATE [A_Comment] SET [IsPraise] = @IsPraise,[remark] = @remark,[CommentDate]=getdate()  WHERE [CommentID] = @CommentID;select @CommentID";
            return DA.ExecuteScalar(sql, GetDbParameter(values)).ToString();
        }
        /// <summary>
        /// 查看文章评论
        /// </summary>
        /// <param name="ArticleID"></param>
        /// <returns></returns>
        public DataSet ListPageComment(string pageSize, string pageIndex, string ArticleID,string IsPraise, string keyWord)
        {
            PaginationParameter param = new PaginationParameter();
            param.TableName = "A_Comment a";
            param.PrimaryKeyField = "";
            param.ReturnFieldLists = "a.CommentID,a.ArticleID,a.IsPraise,a.remark,a.IP,a.CommentDate";
            param.SortFieldLists = "a.CommentID desc,a.CommentDate desc";
            param.PageSize = pageSize;
            param.PageIndex = pageIndex;
            param.IsTotalPage = "";
            StringBuilder strWhere = new StringBuilder();
            // The filters below are spliced in as quoted literals with apostrophes doubled, not as
            // parameters.
            strWhere.Append(" 1=1");
            if (!string.IsNullOrEmpty(ArticleID))
            {//按文章查询
                strWhere.AppendFormat("and a.ArticleID ='{0}' ", ArticleID.Replace("'", "''"));
            }
            if (!string.IsNullOrEmpty(IsPraise))
            {
                strWhere.AppendFormat("and a.IsPraise ='{0}' ", IsPraise.Replace("'", "''"));
            }
            if (!string.IsNullOrEmpty(keyWord))
            {//按关键词查询
                strWhere.AppendFormat(" and a.[remark] like '%{0}%'", keyWord.Replace("'", "''"));
            }
            param.WhereClause = strWhere.ToString();
            return PaginationReadTable(param);
        }

        private static string Checked(string value, string pattern)
        {
            // The value is returned unchanged when the whole string matches pattern. A null or
            // mismatching value throws ArgumentException, so callers get an exception instead of
            // an empty result.
            if (value == null || !Regex.IsMatch(value, pattern))
            {
                throw new ArgumentException("Invalid query value.");
            }
            return value;
        }

        DbParameter[] GetDbParameter(NameValueCollection values)
        {
            // Reads six keys from values. InsertComment and UpdateComment share this array, and
            // each SQL statement references only the names it needs.
            DbParameter[] dbp = {
                                DA.CreateParameter("@CommentID", "", values["CommentID"]),
                                DA.CreateParameter("@ArticleID", "", values["ArticleID"]),
                                DA.CreateParameter("@IsPraise", "", values["IsPraise"]),
                                DA.CreateParameter("@remark", "", values["remark"]),
                                DA.CreateParameter("@IP", "", values["IP"]),
                                DA.CreateParameter("@CommentDate", "", values["CommentDate"])
                                };
            return dbp;
        }
    }
}
