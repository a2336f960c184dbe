/*
 * Manages weather entries in W_Weather and their tag links in the W_WToT join table. Single-row
 * reads and the Insert and Update writes bind named parameters, while the tag list, the paged
 * search, Delete and UpdateTags build SQL text with values quoted after EscapeSql. Tags of an
 * entry are read by joining D_Tag through W_WToT, and entries of a tag by the reverse join. Insert
 * and Update touch only the name, IP138Url and CentralID; UpdateWeather later stores the two
 * content columns and stamps UpDateTime with the database server's clock.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Collections;

namespace ObneBex.SYS.DAL.Weather
{
    /// <summary>
    ///天气数据访问类
    /// </summary>
    public class WeatherDAL : BaseDAL
    {
        public DataTable ListTag(string weatherID)
        {
            // The two tables are listed with a comma and joined by the TagID test in whereClause,
            // which carries the escaped weatherID; an empty orderField is passed through
            // unchanged.
            string tableName = "[D_Tag] t,[W_WToT] w";
            string returnFieldLists = "t.[TagID],t.[PinYin],t.[TagName],t.[TopTagID],t.[OrderID],t.[Depth],t.[TFID],t.[ABCIndex]";
            string orderField = "";
            string whereClause = "(t.[TagID]=w.[TagID]) and (w.weatherID='{0}')";
            whereClause = string.Format(whereClause, EscapeSql(weatherID));
            return this.InnerJoinReadTable(tableName, returnFieldLists, orderField, whereClause);
        }
        public DataTable Read(string weatherID)
        {
            string strSql = "SELECT [WeatherID],[WeatherName],[IP138Url],[IP138Content],[CentralID],[CentralContent],[UpDateTime] FROM [W_Weather] where [weatherID]=@weatherID";
            return DA.GetDataTable(strSql, new DbParameter[] { DA.CreateParameter("@weatherID", "", weatherID) });
        }        /// <summary>
        /// 天气信息查询
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="keyWord"></param>
        /// <param name="tagID"></param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string keyWord, string tagID)
        {
            PaginationSqlParameterModel pagination = new PaginationSqlParameterModel();
            pagination.TableName = "[W_Weather] w";
            pagination.PrimaryKeyField = "";
            pagination.ReturnFieldLists = "w.[WeatherID],w.[WeatherName],w.[IP138Url],w.[CentralID],w.[UpDateTime]";
            pagination.SortFieldLists = "w.[WeatherID] desc";
            pagination.PageSize = pageSize;
            pagination.PageIndex = pageIndex;
            pagination.IsTotalPage = "";

            StringBuilder sbWhere = new StringBuilder();
            // (1=1) lets every optional filter begin with " and" without checking whether it is
            // the first condition.
            sbWhere.Append("(1=1)");
            if (!string.IsNullOrEmpty(keyWord))
            {
                // Single quotes are removed rather than doubled, so it's searches for its; % and _
                // in the keyword keep their LIKE wildcard meaning.
                keyWord = keyWord.Replace("'", "");
                sbWhere.AppendFormat(" and (w.[WeatherName] like '%{0}%')", keyWord);
            }
            if (!string.IsNullOrEmpty(tagID))
            {

                // A tag filter adds W_WToT to the FROM list as a comma join, and both branches
                // below add the matching WeatherID join condition.
                pagination.TableName = pagination.TableName + ",[W_WToT] t";
                // A purely numeric tagID is compared unquoted, so "12" gives t.[TagID]=12;
                // anything else is treated as a comma list, so "3,4" gives in('3','4').
                if (Obrobex.Function.StringOP.ExecuteRegIsMatch(tagID, @"^\d+$"))
                {
                    sbWhere.AppendFormat(" and (w.[WeatherID]=t.[WeatherID]) and (t.[TagID]={0})", tagID);
                }
                else
                {
                    sbWhere.AppendFormat(" and (w.[WeatherID]=t.[WeatherID]) and (t.[TagID] in('{0}'))", EscapeSql(tagID).Replace(",", "','"));
                }

            }

            pagination.WhereClause = sbWhere.ToString();

            return this.PaginationReadTable(pagination);
        }

        public bool Delete(string weatherID)
        {
            ArrayList sqlLists = new ArrayList();
            // The link rows are deleted before the weather row, in one statement list.
            sqlLists.Add(string.Format("delete from [W_WToT] where weatherID='{0}';", EscapeSql(weatherID)));
            sqlLists.Add(string.Format("delete from [W_Weather] where weatherID='{0}';", EscapeSql(weatherID)));
            return DA.ExecuteCommand(sqlLists);
        }

        public string Insert(NameValueCollection values)
        {
            // Content columns and UpDateTime are left unset here and are filled later by
            // UpdateWeather.
            string strSql = @"INSERT INTO [W_Weather]([WeatherName],[IP138Url],[CentralID])VALUES(@WeatherName,@IP138Url,@CentralID);select @@IDENTITY";

            string strResult = DA.ExecuteScalar(strSql, CommandType.Text, this.GetDbParameter(values)).ToString();

            return strResult;
        }

        public string Update(NameValueCollection values)
        {
            // The trailing select returns the WeatherID passed in, whether or not a row was
            // updated.
            string strSql = "UPDATE [W_Weather] SET [WeatherName] = @WeatherName,[IP138Url] = @IP138Url,[CentralID] = @CentralID WHERE [WeatherID] = @WeatherID;select @WeatherID";

            return DA.ExecuteScalar(strSql, this.GetDbParameter(values)).ToString();
        }
        /// <summary>
        /// 从NameValueCollection转到DbParameter[]
        /// </summary>
        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            DbParameter[] p ={   DA.CreateParameter("@weatherID", "", values["weatherID"]),
                                 DA.CreateParameter("@WeatherName", "", values["WeatherName"]),
                                 DA.CreateParameter("@IP138Url", "", values["IP138Url"]),
                                 DA.CreateParameter("@CentralID", "", values["CentralID"])
            };
            return p;
        }
        public bool UpdateTags(string weatherID, string TagIDs)
        {
            ArrayList sqlLists = new ArrayList();
            // The tag set is replaced whole: all links are deleted, then each comma-separated ID,
            // duplicates included, gets its own INSERT; a null or empty TagIDs leaves the entry
            // with no tags.
            sqlLists.Add(string.Format("delete from [W_WToT] where weatherID='{0}'", EscapeSql(weatherID)));
            if (!string.IsNullOrEmpty(TagIDs))
            {
                string[] tids = TagIDs.Split(',');
                foreach (var tid in tids)
                {
                    sqlLists.Add(string.Format("INSERT INTO [W_WToT]([TagID],[weatherID])VALUES('{0}','{1}')", EscapeSql(tid), EscapeSql(weatherID)));
                }
            }
            return DA.ExecuteCommand(sqlLists);
        }
        public DataTable ReadByTagID(string tagID)
        {
            // The reverse of ListTag: entries linked to one tag, with the content columns
            // included.
            string strSql = "SELECT w.[WeatherID],w.[WeatherName],w.[IP138Url],w.[CentralID],w.[UpDateTime],w.IP138Content,w.CentralContent FROM [W_Weather] w,[W_WToT] wt where (w.WeatherID=wt.WeatherID) and (wt.TagID=@TagID)";
            return DA.GetDataTable(strSql, new DbParameter[] { DA.CreateParameter("@TagID", "", tagID) });
        }

        public int UpdateWeather(string weatherID, string iP138Content, string centralContent)
        {
            // UpDateTime comes from getdate(), the database server's time, not the caller's.
            string strSql = "update [W_Weather] set IP138Content=@IP138Content,CentralContent=@CentralContent,UpDateTime=getdate() where (WeatherID=@WeatherID)";
            DbParameter[] p ={   DA.CreateParameter("@WeatherID", "", weatherID),
                                 DA.CreateParameter("@IP138Content", "", iP138Content),
                                 DA.CreateParameter("@CentralContent", "", centralContent)
            };
            return DA.ExecuteCommand(strSql, CommandType.Text, p);
        }

        /// <summary>
        /// Null becomes an empty string and each ' is doubled, for values placed between single
        /// quotes in SQL text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }
    }
}
