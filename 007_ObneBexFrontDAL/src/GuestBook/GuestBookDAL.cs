/*
 * Reads and inserts guestbook messages in G_GuestBook for one shop. Paged and top-N listings share
 * the fields column list and the same state rule: a null or empty stateID hides state 3, and any
 * other value must match exactly. Num checks each value that is pasted into SQL text rather than
 * passed as a parameter. Single reads and the previous/next pair use parameters, and Insert
 * returns the new identity.
 */
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;

namespace ObneBex.Front.DAL.GuestBook
{
    /// <summary>
    /// 多网站留言板(前台)
    /// </summary>
    public class GuestBookDAL : BaseDAL
    {
        /// <summary>
        /// This column list is shared by every select here, so a column added to G_GuestBook must
        /// also be added here to be returned.
        /// </summary>
        private const string fields = "g.[GBID],g.[Name],g.[Moble],g.[Mail],g.[Content],g.[BookDate],g.[BookIP],g.[ReContent],g.[ReBookDate],g.[FromUrl],g.[StateID],g.[ShopID],g.[TagID],g.[UpdateDate],g.[url]";

        /// <summary>
        /// 分页列表,stateID为空时不含待审(3)的留言
        /// </summary>
        public DataSet ListPage(string pageSize, string pageIndex, string stateID, string keyWord, string tagID, string shopID)
        {
            PaginationParameter pp = new PaginationParameter();
            pp.TableName = "[G_GuestBook] g";
            pp.PrimaryKeyField = "";
            pp.ReturnFieldLists = fields;
            pp.SortFieldLists = "g.[GBID] desc";
            pp.PageSize = pageSize;
            pp.PageIndex = pageIndex;
            pp.IsTotalPage = "";
            StringBuilder sb = new StringBuilder();
            // Num throws ArgumentException for a missing or non-numeric shop ID before any SQL
            // runs.
            sb.AppendFormat("g.ShopID={0}", Num(shopID));
            // An empty stateID gives (g.[StateID]<>3), while "1" gives (g.[StateID]=1).
            sb.Append(string.IsNullOrEmpty(stateID) ? " and (g.[StateID]<>3)" : " and (g.[StateID]=" + Num(stateID) + ")");
            if (!string.IsNullOrEmpty(keyWord))
            {
                keyWord = keyWord.Replace("'", "");
                sb.AppendFormat(" and (g.[Content] like '%{0}%' or g.[ReContent] like '%{0}%')", keyWord);
            }
            // A tag of "0" or empty means no tag filter; "2,5" becomes g.[TagID] in(2,5).
            if (!string.IsNullOrEmpty(tagID) && tagID != "0")
            {
                sb.AppendFormat(" and (g.[TagID] in({0}))", Num(tagID));
            }
            pp.WhereClause = sb.ToString();
            return PaginationReadTable(pp);
        }

        /// <summary>
        /// 最新留言(按留言ID)
        /// </summary>
        public DataTable ListTop(string topNum, string tagID, string stateID, string shopID)
        {
            return ListTop(topNum, tagID, stateID, shopID, "g.[GBID] desc");
        }

        /// <summary>
        /// 最近更新(回复)的留言
        /// </summary>
        public DataTable NewListTop(string topNum, string tagID, string stateID, string shopID)
        {
            return ListTop(topNum, tagID, stateID, shopID, "g.[UpdateDate] desc,g.[GBID] desc");
        }

        private DataTable ListTop(string topNum, string tagID, string stateID, string shopID, string orderBy)
        {
            string sql = "select top " + Num(topNum) + " " + fields + " from [G_GuestBook] g where g.ShopID=@ShopID";
            // @StateID is always passed to the query, but the SQL references it only when stateID
            // is given.
            sql += string.IsNullOrEmpty(stateID) ? " and g.[StateID]<>3" : " and g.[StateID]=@StateID";
            // Unlike ListPage, a tag of "0" is kept here and filters on TagID in(0).
            if (!string.IsNullOrEmpty(tagID))
            {
                sql += " and g.[TagID] in(" + Num(tagID) + ")";
            }
            // orderBy comes only from the two public wrappers above, which pass fixed sort
            // strings.
            sql += " order by " + orderBy;
            return DA.GetDataTable(sql, DA.CreateParameter("@ShopID", "", shopID), DA.CreateParameter("@StateID", "", stateID));
        }

        public DataTable Read(string shopID, string gbID)
        {
            string sql = "SELECT " + fields + " FROM [G_GuestBook] g where g.[GBID]=@GBID and g.ShopID=@ShopID";
            return DA.GetDataTable(sql, DA.CreateParameter("@GBID", "", gbID), DA.CreateParameter("@ShopID", "", shopID));
        }

        /// <summary>
        /// 上一条(Table0)和下一条(Table1)
        /// </summary>
        public DataSet ReadUpNext(string shopID, string gbID)
        {
            // Two statements run in one batch: the nearest smaller GBID is the previous message
            // and the nearest larger is the next, both skipping state 3. At either end the
            // matching table is empty.
            string sql = "SELECT top 1 " + fields + " FROM [G_GuestBook] g where g.ShopID=@ShopID and g.[StateID]<>3 and g.[GBID]<@GBID order by g.[GBID] desc;";
            sql += "SELECT top 1 " + fields + " FROM [G_GuestBook] g where g.ShopID=@ShopID and g.[StateID]<>3 and g.[GBID]>@GBID order by g.[GBID];";
            return DA.GetDataSet(sql, DA.CreateParameter("@ShopID", "", shopID), DA.CreateParameter("@GBID", "", gbID));
        }

        /// <summary>
        /// 新增留言,返回GBID
        /// </summary>
        public string Insert(NameValueCollection values)
        {
            // UpdateDate is filled from @BookDate, so a new message starts with both values equal;
            // select @@IDENTITY returns the inserted GBID, which is converted to a string.
            string sql = "INSERT INTO [G_GuestBook]([Name],[Moble],[Mail],[Content],[BookDate],[BookIP],[FromUrl],[StateID],[ShopID],[TagID],[UpdateDate])VALUES(@Name,@Moble,@Mail,@Content,@BookDate,@BookIP,@FromUrl,@StateID,@ShopID,@TagID,@BookDate);select @@IDENTITY";
            return DA.ExecuteScalar(sql,
                DA.CreateParameter("@Name", "", values["Name"]),
                DA.CreateParameter("@Moble", "", values["Moble"]),
                DA.CreateParameter("@Mail", "", values["Mail"]),
                DA.CreateParameter("@Content", "", values["Content"]),
                DA.CreateParameter("@BookDate", "", values["BookDate"]),
                DA.CreateParameter("@BookIP", "", values["BookIP"]),
                DA.CreateParameter("@FromUrl", "", values["FromUrl"]),
                DA.CreateParameter("@StateID", "", values["stateID"]),
                DA.CreateParameter("@ShopID", "", values["ShopID"]),
                DA.CreateParameter("@TagID", "", values["TagID"])).ToString();
        }

        /// <summary>
        /// 拼入SQL的数字(或逗号隔开的数字)，其它值抛出异常
        /// </summary>
        private static string Num(string value)
        {
            // Accepts digits or comma-separated digits such as "12" and "3,4,5", and rejects null,
            // "", "1, 2", "-1" and "1.5".
            if (!Regex.IsMatch(value ?? "", @"^\d+(,\d+)*$"))
            {
                throw new System.ArgumentException("Invalid number: " + value);
            }
            return value;
        }
    }
}
