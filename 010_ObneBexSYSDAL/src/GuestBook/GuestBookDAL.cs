/*
 * Data access for guestbook messages stored in G_GuestBook. It reads one message by id, updates
 * reply, state, tag and url fields through parameters, and deletes by id. It also builds a
 * filtered WHERE clause for a paged list, which is handed to PaginationReadTable from BaseDAL. All
 * SQL runs through the DA member inherited from BaseDAL. The State property creates a StateDAL the
 * first time it is read and returns that same object on later reads.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Text;
using System.Collections;



namespace ObneBex.SYS.DAL.GuestBook
{
    /// <summary>
    /// 多网站留言板
    /// </summary>
    public class GuestBookDAL : BaseDAL
    {
        /// <summary>
        /// Stays null until State is first read, then holds the StateDAL reused by that instance.
        /// </summary>
        private IStateDAL state = null;
        /// <summary>
        /// 留言板状态
        /// </summary>
        public IStateDAL State
        {
            get
            {
                if (state == null)
                {
                    state = new StateDAL();
                }
                return state;
            }
        }

        /// <summary>
        /// 单个读取
        /// </summary>
        /// <param name="gbID"></param>
        /// <returns></returns>
        public DataTable Read(string gbID)
        {
            string sql = @"SELECT [GBID],[Name],[Moble],[Mail],[Content],[BookDate],[BookIP],[ReContent],[ReBookDate],[FromUrl],[StateID],[shopID],[tagID],[UpdateDate],[url] FROM [G_GuestBook] g where [GBID]={0}";
            long id;
            // If gbID is null or not numeric, id stays 0, so the query looks for GBID=0; for
            // example "12a" gives 0. Because a long is formatted into the SQL, only digits and a
            // sign reach the text.
            long.TryParse(gbID, out id);
            sql = string.Format(sql, id);
            return DA.GetDataTable(sql);
        }

        /// <summary>
        /// 修改留言板
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public int Update(NameValueCollection values)
        {
            // Seven parameters whose values come straight from the collection; a key missing from
            // values yields null from the NameValueCollection indexer.
            System.Data.Common.DbParameter[] param = new System.Data.Common.DbParameter[7];
            param[0] = DA.CreateParameter("@gbID", "", values["gbID"]);
            param[1] = DA.CreateParameter("@Content", "", values["Content"]);
            param[2] = DA.CreateParameter("@ReContent", "", values["ReContent"]);
            param[3] = DA.CreateParameter("@ReBookDate", "", values["ReBookDate"]);
            param[4] = DA.CreateParameter("@StateID", "", values["StateID"]);
            param[5] = DA.CreateParameter("@TagID", "", values["TagID"]);
            param[6] = DA.CreateParameter("@url", "", values["url"]);

            
            string strCmd = string.Empty;
            // UpdateDate comes from the server's getdate(), not from values; Name, Moble, Mail,
            // BookDate and the other columns are left untouched.
            strCmd = "UPDATE [G_GuestBook] SET [Content] = @Content,[ReContent] = @ReContent,[ReBookDate] = @ReBookDate,[StateID] = @StateID,[TagID]=@TagID,[UpdateDate]=getdate(),[url]=@url WHERE [GBID] = @GBID";
            return DA.ExecuteCommand(strCmd, CommandType.Text, param);
        }

        /// <summary>
        /// 分页列表
        /// </summary>
        public DataSet ListPage(string ShopID, string pageSize, string pageIndex, string stateID, string keyWord,string tagID)
        {
            PaginationSqlParameterModel model = new PaginationSqlParameterModel();
            model.TableName = "[G_GuestBook] g ";
            model.PrimaryKeyField = "";
            model.ReturnFieldLists = "g.[GBID],g.[Name],g.[Moble],g.[Mail],g.[Content],g.[BookDate],g.[BookIP],g.[ReContent],g.[ReBookDate],g.[FromUrl],g.[StateID],g.[ShopID],g.TagID,g.[UpdateDate],g.[url]";
            model.SortFieldLists = "g.[GBID] desc";
            model.PageSize = pageSize;
            model.PageIndex = pageIndex;
            model.IsTotalPage = "";
            StringBuilder strWhere = new StringBuilder();
            // "(1=1)" is a seed, so every later filter can start with " and" whichever ones apply.
            strWhere.Append("(1=1)");
            if (!string.IsNullOrEmpty(ShopID))
            {
                long shopIDValue;
                // A non-numeric ShopID leaves shopIDValue at 0 and filters on ShopID=0 rather than
                // skipping the filter.
                long.TryParse(ShopID, out shopIDValue);
                strWhere.AppendFormat(" and g.ShopID={0} ", shopIDValue);
            }
            // Three cases: an empty stateID hides rows with StateID 3, "all" applies no state
            // filter, and any other value is parsed, with non-numeric text becoming 0.
            if (!string.IsNullOrEmpty(stateID))
            {
                if ("all" != stateID)
                {
                    long stateIDValue;
                    long.TryParse(stateID, out stateIDValue);
                    strWhere.AppendFormat(" and (g.[StateID]={0})", stateIDValue);
                }
            }
            else
            {
                strWhere.Append(" and (g.[StateID]<>3)");
            }
            if (!string.IsNullOrEmpty(keyWord))
            {
                // Lowercased first, so "?NOTAG" also selects untagged rows.
                keyWord = keyWord.ToLower();
                // One to six digits is taken as a message id: "123" gives GBID=123, while
                // "1234567" falls through to the text search.
                if (Obrobex.Function.StringOP.ExecuteRegIsMatch(keyWord, @"^\d{1,6}$"))
                {
                    strWhere.AppendFormat(" and (g.[GBID]={0})", keyWord);
                }
                else
                {
                    if (keyWord == "?notag")
                    {
                        strWhere.Append(" and g.TagID is null");
                    }
                    else
                    {
                        // Single quotes are stripped before the word is embedded in the LIKE
                        // patterns, e.g. "o'neil" searches for "oneil" across Name, Moble, Mail
                        // and FromUrl.
                        keyWord = keyWord.Replace("'", "");
                        strWhere.AppendFormat(" and (g.[Name] like '%{0}%' or g.[Moble] like '%{0}%' or g.[Mail] like '%{0}%' or g.[FromUrl] like '%{0}%')", keyWord);
                    }
                }
            }
            // tagID must be digits separated by single commas: "3,5" gives IN(3,5), while "0", "3,
            // 5" or "3," add no tag filter.
            if(!string.IsNullOrEmpty(tagID) && tagID!="0" && Obrobex.Function.StringOP.ExecuteRegIsMatch(tagID, @"^\d+(,\d+)*$"))
            {
                strWhere.AppendFormat("  and (g.[TagID] in({0}))",tagID);
            }
            
            model.WhereClause = strWhere.ToString();
            return PaginationReadTable(model);
        }

        /// <summary>
        /// 删除留言
        /// </summary>
        /// <param name="gbID"></param>
        /// <returns></returns>
        public bool Delete(string gbID)
        {
            ArrayList SqlString = new ArrayList();
            long id;
            // A non-numeric gbID parses to 0, so the statement targets gbID=0.
            long.TryParse(gbID, out id);
            SqlString.Add(string.Format("delete from [G_GuestBook] where gbID={0};", id));
            // The statement list goes to the ArrayList overload of ExecuteCommand, and its bool
            // result is returned as is.
            return DA.ExecuteCommand(SqlString);
        }
    }
}
