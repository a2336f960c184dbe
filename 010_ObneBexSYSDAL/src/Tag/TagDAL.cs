/*
 * Manages the D_Tag hierarchy, where each tag points to its parent through TopTagID, and the
 * D_TToT table, which links a tag to extra subtags with their own order. A static array shared by
 * all instances maps tag IDs to parent IDs. The constructor builds it once under a lock, and
 * GetTopTagIDs walks it to add ancestors to a set of tags without querying the database. The other
 * methods are reads, duplicate checks, inserts and updates against D_Tag and D_TToT, with paging
 * done through BaseDAL's PaginationReadTable.
 */
using Obrobex.DBUtility;
using System.Collections.Generic;
using System;
using System.Data.Common;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using ObneBex.SYS.Config;
namespace ObneBex.SYS.DAL.Tag
{
    public class TagDAL : BaseDAL
    {
        /// <summary>
        /// Indexed by tagID, each slot holds that tag's parent ID, or 0 for a tag with no parent or
        /// with TFID 12. It is null until a build finds rows. Because it is static, all TagDAL
        /// instances share it, and it keeps old data after tag edits until it is rebuilt with
        /// reload set.
        /// </summary>
        static int[] topTagIDArray = null;
        static object topTagIDArrayLock = new object();

        /// <summary>
        /// Created on the first read of Flag and kept for the life of this TagDAL instance.
        /// </summary>
        FlagDAL flag = null;
        public FlagDAL Flag
        {
            get
            {
                if (flag == null)
                {
                    flag = new FlagDAL();
                }
                return flag;
            }
        }

        public TagDAL()
        {
            // Every construction takes the lock, but only the first one, or one made while the
            // array is still null, queries D_Tag.
            CSHTopTagIDArray();
        }

        /// <summary>
        /// Pass reload as true to rebuild the array from the database; otherwise an existing array
        /// is kept. If D_Tag returns no rows, the array is left as it was.
        /// </summary>
        public void CSHTopTagIDArray(bool reload = false)
        {
            lock (topTagIDArrayLock)
            {
                if (topTagIDArray == null || reload)
                {
                    System.Data.DataTable dt = ListAll();
                    if (dt.Rows.Count > 0)
                    {
                        // ListAll sorts by tagID, so the last row holds the largest ID and the
                        // array gets one slot for every ID up to it. With IDs 1 to 40, the length
                        // is 41.
                        int count = Convert.ToInt32(dt.Rows[dt.Rows.Count - 1]["tagID"]) + 1;
                        topTagIDArray = new int[count];
                        for (int i = 0; i < count; i++)
                        {
                            topTagIDArray[i] = 0;
                        }
                        foreach (System.Data.DataRow row in dt.Rows)
                        {
                            int tfID = Convert.ToInt32(row["TFID"]);
                            int topTagID = Convert.ToInt32(row["topTagID"]);
                            if (topTagID != 0)
                            {
                                // A TFID 12 row is stored as 0, the same as a root, so
                                // GetTopTagIDs stops at such a tag instead of following its
                                // TopTagID.
                                if (tfID != 12)
                                {
                                    topTagIDArray[Convert.ToInt32(row["tagID"])] = topTagID;
                                }
                                else
                                {
                                    topTagIDArray[Convert.ToInt32(row["tagID"])] = 0;
                                }
                            }
                        }
                    }
                }
            }
        }

        public System.Data.DataTable ListAll()
        {
            // CSHTopTagIDArray relies on this tagID ordering to size its array from the last row.
            string strSql = "select TagID,PinYin,TagName,TopTagID,OrderID,Depth,TFID,ABCIndex,ChildCount from D_Tag order by tagID";
            return DA.GetDataTable(strSql);
        }

        public System.Data.DataTable ListParent(string tagID)
        {
            // A null or empty ID becomes "-1", so the function still receives a number.
            if (string.IsNullOrEmpty(tagID))
                tagID = "-1";
            // Parent rows come from the database function f_d_TagFather, called with the tag and a
            // fixed second argument of 8.
            string strSql = "select * from f_d_TagFather(@tagID,8)";
            DbParameter[] parms = new DbParameter[]{
                DA.CreateParameter("@tagID","",tagID)
            };
            return DA.GetDataTable(strSql, parms);
        }

        public System.Data.DataTable Read(string TagID)
        {
            string strSql = "SELECT [TagID],[PinYin],[EName],[TagName],[TopTagID],[OrderID],[Depth],[TFID],[ABCIndex] FROM [D_Tag] where [TagID]=@TagID";
            DbParameter[] parms = new DbParameter[]{
                DA.CreateParameter("@TagID","",TagID)
            };
            return DA.GetDataTable(strSql, parms);
        }

        /// <summary>
        /// Converts the number to text and reuses the string overload.
        /// </summary>
        public System.Data.DataTable Read(int TagID)
        {
            return Read(TagID.ToString());
        }

        public System.Data.DataSet ListPage(string topTagID, string pageSize, string pageIndex,
            string tfID, string keyWord, string Order)
        {


            PaginationSqlParameterModel pspm = new PaginationSqlParameterModel();
            // Every field, sort and filter fragment below uses the alias t.
            pspm.TableName = "[D_Tag] t";
            pspm.PrimaryKeyField = "";
            pspm.ReturnFieldLists = "t.[TagID],t.[PinYin],t.[TagName],t.[EName],t.[TopTagID],t.[OrderID],t.[Depth],t.[TFID],t.[ABCIndex],t.[childcount]";
            pspm.SortFieldLists = "t.[OrderID] desc,t.[ABCIndex],t.[TagID]";
            pspm.PageSize = pageSize;
            pspm.PageIndex = pageIndex;
            pspm.IsTotalPage = "";
            // Starting with (1=1) lets each filter be appended with " and ..." no matter which
            // filters apply.
            pspm.WhereClause = "(1=1)";

            if (!string.IsNullOrEmpty(topTagID))
            {
                if (!string.IsNullOrEmpty(Order))
                {
                    // When Order is given, the filter matches both the direct children of topTagID
                    // and the children of those children. int.Parse throws FormatException for a
                    // non-numeric topTagID.
                    pspm.WhereClause += string.Format(" and ( t.[TopTagID]={0} or t.[TopTagID] in(select tagid from d_tag where TopTagID={0} ) )  ", int.Parse(topTagID));
                    // A sort column is accepted only if it is made of word characters, dots and
                    // brackets, such as t.[OrderID]. It is then sorted descending ahead of the
                    // default keys; anything else leaves the default sort.
                    if (Regex.IsMatch(Order, @"^[\w\.\[\]]+$"))
                    {
                        pspm.SortFieldLists = Order + " desc, " + pspm.SortFieldLists;
                    }
                }
                else
                {
                    // Without Order, only direct children match.
                    pspm.WhereClause += string.Format(" and (t.[TopTagID]={0})", int.Parse(topTagID));
                    pspm.SortFieldLists = "t.[OrderID] desc,t.[ABCIndex],t.[TagID]";
                }
            }
            else
            {
                // With no parent filter, deeper tags are listed first.
                pspm.SortFieldLists = "t.[Depth] desc,t.[ABCIndex],t.[TagID]";
            }


            if (!string.IsNullOrEmpty(tfID))
            {
                pspm.WhereClause += string.Format(" and (t.[TFID]={0})", int.Parse(tfID));
            }


            if (!string.IsNullOrEmpty(keyWord))
            {
                // Quotes are removed because the keyword is spliced into quoted SQL literals
                // below, where a quote would end the literal.
                keyWord = keyWord.Replace("'", "");
                // An all-digit keyword such as "125" is matched as an exact tagID. Any other
                // keyword is matched as a substring of TagName or as a prefix of PinYin or
                // ABCIndex.
                if (Obrobex.Function.StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))
                {
                    pspm.WhereClause += " and tagID='" + keyWord + "'";
                }
                else
                {
                    pspm.WhereClause += string.Format(" and ((t.[TagName] like '%{0}%') or (t.[PinYin] like '{0}%') or (t.[ABCIndex] like '{0}%'))",
                    keyWord);
                }

            }
            // PaginationReadTable is inherited from BaseDAL and returns the requested page as a
            // DataSet.
            return this.PaginationReadTable(pspm);
        }

        public bool ExistTag(string tagID)
        {
            // Counts matching rows instead of reading one, and any count above zero means the tag
            // exists.
            string strSql = "select count(1) from [D_Tag] where TagID=@tagID";
            DbParameter[] parms = new DbParameter[]{
                DA.CreateParameter("@tagID","",tagID)
            };
            if (Convert.ToInt32(DA.ExecuteScalar(strSql, parms)) > 0)
                return true;
            else
                return false;
        }

        public int GetChildCount(string tagID)
        {
            // Counts only direct children, meaning rows whose TopTagID equals tagID.
            string strSql = "select count(1) from [D_Tag] where TopTagID=@tagID";
            DbParameter[] parms = new DbParameter[]{
                DA.CreateParameter("@tagID","",tagID)
            };
            return Convert.ToInt32(DA.ExecuteScalar(strSql, parms));
        }

        public int GetSubTagCount(string tagID)
        {
            // Counts this tag's D_TToT links to extra subtags, not its D_Tag children.
            string strSql = "select count(1) from [D_TToT] where tagID=@tagID";
            DbParameter[] parms = new DbParameter[]{
                DA.CreateParameter("@tagID","",tagID)
            };
            return Convert.ToInt32(DA.ExecuteScalar(strSql, parms));
        }

        /// <summary>
        /// 检测是否已经存在Tag,TFID!=12
        /// </summary>
        public bool ExistTagByPinYin(string tagID, string pinYin)
        {
            // TagID<>@TagID leaves out the tag being edited, so saving a tag with its own
            // unchanged PinYin is not reported as a duplicate. Tags with TFID 12 are never
            // counted.
            string strSql =
                "select count(1) from [D_Tag] where TFID<>12 and TagID<>@TagID and PinYin=@PinYin";

            DbParameter[] parms = new DbParameter[]{DA.CreateParameter("@tagID","",tagID),
                DA.CreateParameter("@pinYin","",pinYin),
            };
            if (Convert.ToInt32(DA.ExecuteScalar(strSql, parms)) > 0)
                return true;
            else
                return false;

        }

        public bool ExistZDTagByPinYin(string tagID, string topTagID, string pinYin)
        {
            // Uses the same self-exclusion, but only checks siblings that share topTagID, and it
            // ignores TFID.
            string strSql =
                "select count(1) from [D_Tag] where topTagID=@topTagID and TagID<>@TagID and PinYin=@PinYin";

            DbParameter[] parms = new DbParameter[]{DA.CreateParameter("@tagID","",tagID),
                DA.CreateParameter("@pinYin","",pinYin),DA.CreateParameter("@topTagID","",topTagID),
            };
            if (Convert.ToInt32(DA.ExecuteScalar(strSql, parms)) > 0)
                return true;
            else
                return false;

        }

        public bool ExistTagByName(string tagID, string tagName)
        {
            // Does the same check as ExistTagByPinYin on tagName, with the same TFID 12 and self
            // exclusions.
            string strSql =
                "select count(1) from [D_Tag] where TFID<>12 and TagID<>@TagID and tagName=@tagName";

            DbParameter[] parms = new DbParameter[]{DA.CreateParameter("@tagID","",tagID),
                DA.CreateParameter("@tagName","",tagName),
            };
            if (Convert.ToInt32(DA.ExecuteScalar(strSql, parms)) > 0)
                return true;
            else
                return false;
        }

        public bool ExistZDTagByName(string tagID, string topTagID, string tagName)
        {
            // Does the same check as ExistZDTagByPinYin on tagName, limited to siblings under
            // topTagID.
            string strSql =
                "select count(1) from [D_Tag] where topTagID=@topTagID and TagID<>@TagID and tagName=@tagName";

            DbParameter[] parms = new DbParameter[]{DA.CreateParameter("@tagID","",tagID),
                DA.CreateParameter("@tagName","",tagName),DA.CreateParameter("@topTagID","",topTagID),
            };
            if (Convert.ToInt32(DA.ExecuteScalar(strSql, parms)) > 0)
                return true;
            else
                return false;
        }

        public string Insert(NameValueCollection values)
        {
            // select @@IDENTITY returns the new TagID as the scalar, which is handed back as a
            // string. The TagID key in values is not used by this statement, and ChildCount is not
            // set.
            string strSql = @"INSERT INTO [D_Tag]([PinYin],[EName],[TagName],[TopTagID],[OrderID],[Depth],[TFID],[ABCIndex])VALUES(@PinYin,@EName,@TagName,@TopTagID,@OrderID,@Depth,@TFID,@ABCIndex);select @@IDENTITY";
            string result = DA.ExecuteScalar(
                strSql, System.Data.CommandType.Text,
                GetDbParameter(values)).ToString();
            return result;
        }

        public string Update(NameValueCollection values)
        {
            // The trailing select @TagID echoes the key back and does not report whether a row was
            // updated.
            string strSql = @"UPDATE [D_Tag] SET [PinYin] = @PinYin,[EName] = @EName,[TagName] = @TagName,[TopTagID] = @TopTagID,[OrderID] = @OrderID,[Depth] = @Depth,[TFID] = @TFID,[ABCIndex] = @ABCIndex WHERE [TagID] = @TagID;select @TagID";
            return DA.ExecuteScalar(
                strSql,
                GetDbParameter(values)).ToString();
        }

        public bool Delete(string TagID)
        {
            string strSql = "delete from [D_Tag] where TagID=@TagID";
            DbParameter[] parms = new DbParameter[]{
                DA.CreateParameter("@TagID","",TagID)
            };
            // Returns true when at least one row was removed. This statement does not touch D_TToT
            // links or child tags.
            if (DA.ExecuteCommand(strSql, parms) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Shared by Insert and Update, it reads each column from the values key of the same name.
        /// </summary>
        DbParameter[] GetDbParameter(NameValueCollection values)
        {
            DbParameter[] parms = new DbParameter[]{              
                DA.CreateParameter("@TagID","",values["TagID"]),
                DA.CreateParameter("@PinYin","",values["PinYin"]),
                DA.CreateParameter("@TagName","",values["TagName"]),
                DA.CreateParameter("@TopTagID","",values["TopTagID"]),
                DA.CreateParameter("@OrderID","",values["OrderID"]),
                DA.CreateParameter("@Depth","",values["Depth"]),
                DA.CreateParameter("@TFID","",values["TFID"]),
                DA.CreateParameter("@ABCIndex","",values["ABCIndex"]),
                DA.CreateParameter("@EName","",values["EName"])
            };
            return parms;
        }


        public System.Data.DataTable ListChild(string TopTagID, string keyword)
        {
            // Starting with where 1=1 lets each optional condition be appended with " and".
            string strSql = "select tagID,tagName,PinYin,EName,childcount,orderID from [D_Tag] where 1=1 ";
            string orderBy = "";
            List<DbParameter> parms = new List<DbParameter>();
            if (!string.IsNullOrEmpty(TopTagID))
            {
                strSql += " and TopTagID=@TopTagID";
                orderBy = " order by orderID desc,pinyin,tagid";
                parms.Add(DA.CreateParameter("@TopTagID", "", TopTagID));
            }
            if (!string.IsNullOrEmpty(keyword))
            {
                // A keyword match leaves out TFID 12 tags and replaces the parent ordering,
                // because orderBy is reassigned here. With neither argument, every tag is returned
                // without an ORDER BY.
                strSql += " and (PinYin like '%'+@keyword+'%' or TagName like '%'+@keyword+'%' or ABCIndex like '%'+@keyword+'%') and TFID<>12";
                orderBy = " order by  pinyin,tagid";
                parms.Add(DA.CreateParameter("@keyword", "", keyword));
            }
            return DA.GetDataTable(strSql + orderBy, parms.ToArray());
        }
        public System.Data.DataTable ListSubChild(string tagID)
        {
            // Joins each D_TToT link to the subtag's D_Tag row, so the results are the extra
            // subtags of tagID.
            string strSql = "select t.tagID,t.tagName,t.PinYin,t.EName,t.childcount,t.orderID from [D_Tag] t,D_TToT st where t.tagID=st.subtagID";
            strSql += " and  st.tagID=@tagID";
            // The link's own orderID is sorted first, so the order saved by UpdateSubTag comes
            // before each tag's general OrderID.
            strSql += " order by st.orderID desc,t.orderID desc,t.pinyin,t.tagid";
            DbParameter[] parameters = new DbParameter[] { DA.CreateParameter("@TagID", "", tagID) };
            return DA.GetDataTable(strSql, parameters);
        }

        public int SetChildCount(string TopTagID)
        {
            // Stores the current number of direct children in the parent row's childCount column.
            string strSql = "update [D_Tag] set childCount=@childCount where TagID=@TagID";
            // GetChildCount runs its own query first, and its result is passed as a string
            // parameter.
            DbParameter[] parms = new DbParameter[]{
                DA.CreateParameter("@TagID","",TopTagID),
                DA.CreateParameter("@childCount","",GetChildCount(TopTagID).ToString())
            };
            return DA.ExecuteCommand(strSql, parms);
        }


        int GetTopTagID(int tagID)
        {
            // Throws IndexOutOfRangeException for an ID above the cached maximum, and
            // NullReferenceException if the array was never built.
            return topTagIDArray[tagID];
        }

        /// <summary>
        /// The result starts with the input IDs, deduplicated and kept in their original order. It
        /// then gains any ancestors found in the cached parent array.
        /// </summary>
        public int[] GetTopTagIDs(int[] tagIDArray)
        {
            List<int> resultList = new List<int>();
            for (int i = 0; i < tagIDArray.Length; i++)
            {
                if (!resultList.Contains(tagIDArray[i]))
                {
                    resultList.Add(tagIDArray[i]);
                }
            }
            foreach (int tagID in tagIDArray)
            {
                int tagId = tagID;
                // Each walk stops after at most 20 steps. A tag is added only if it has a cached
                // parent or is 38, so a root other than 38 ends the walk without being added. For
                // example, with parents 5→3 and 3→1 and tag 1 as a root, input [5] gives [5, 3].
                for (int i = 0; i < 20; i++)
                {
                    if (tagId == 38 || topTagIDArray[tagId] > 0)
                    {
                        if (!resultList.Contains(tagId))
                        {
                            resultList.Add(tagId);
                        }
                        // Moves one level up, and the cached parent becomes the next ID to test.
                        tagId = topTagIDArray[tagId];
                    }
                    else
                    {
                        break;
                    }
                }
            }

            return resultList.ToArray();
        }
        public int[] GetTopTagIDs(string tagIDs)
        {
            // A null or empty string returns an empty array without reading the cache.
            if (!string.IsNullOrEmpty(tagIDs))
            {
                // Each comma-separated piece goes through int.Parse, so "4,7" works but "4,,7" or
                // "4,x" throws FormatException.
                string[] tagIDArray = tagIDs.Split(',');
                List<int> tagIDList = new List<int>();
                foreach (string tagID in tagIDArray)
                {
                    tagIDList.Add(int.Parse(tagID));
                }
                return GetTopTagIDs(tagIDList.ToArray());
            }
            else
                return new int[0];
        }
        public System.Data.DataTable ListTToT(string tagIDs,string TFID="")
        {
            // Only D_TToT links whose subtag is in the list are read. The IDs pass through
            // ToIntIDs before they are placed in the SQL text.
            string strSql = "select TagID,SubTagID from D_TToT where SubTagID in(" + ToIntIDs(tagIDs) + ")";
            if (!string.IsNullOrWhiteSpace(TFID))
            {
                // A non-blank TFID limits the links to parent tags whose TFID is in that list,
                // after the same cleaning.
                strSql += " and TagID in(select TagID from D_Tag where TFID in(" + ToIntIDs(TFID) + "))";
            }
            return DA.GetDataTable(strSql);
        }

        /// <summary>
        /// Keeps only the pieces that parse as integers and writes them back in plain form. For
        /// example, "3, x,07" becomes "3,7": " x" is skipped and the leading zero is dropped.
        /// </summary>
        static string ToIntIDs(string ids)
        {
            List<string> result = new List<string>();
            if (!string.IsNullOrEmpty(ids))
            {
                foreach (string id in ids.Split(','))
                {
                    int value;
                    if (int.TryParse(id, out value))
                    {
                        result.Add(value.ToString());
                    }
                }
            }
            return string.Join(",", result.ToArray());
        }


        public string UpdateSubTag(string tagID,string subTagID)
        {
            // A missing tagID returns this message string instead of throwing.
            if (string.IsNullOrEmpty(tagID))
                return "tagID为空";
            try
            {
                System.Collections.ArrayList strSqlList = new System.Collections.ArrayList();
                // The existing links are deleted first and then rewritten, so the list passed in
                // replaces the old set, and an empty subTagID just clears it.
                strSqlList.Add(string.Format("delete from [D_TToT] where tagID={0};", int.Parse(tagID)));
                if (!string.IsNullOrEmpty(subTagID))
                {
                    string[] subTagIDs = subTagID.Split(',');
                    string strs = "INSERT INTO [D_TToT]([TagID],[SubTagID],[orderID])VALUES({0},{1},{2});";
                    int count = subTagIDs.Length;
                    foreach (string st in subTagIDs)
                    {
                        // Counting down gives the first listed subtag the highest orderID. For
                        // example, "5,9,2" stores 2, 1 and 0, which ListSubChild's descending sort
                        // turns back into 5, 9, 2.
                        count--;
                        strSqlList.Add(string.Format(strs, int.Parse(tagID), int.Parse(st), count));
                    }
                }
                // All the statements are passed to ExecuteCommand as one list. Success comes back
                // as the string "True" and failure as a message.
                if (DA.ExecuteCommand(strSqlList))
                {
                    return "True";
                }
                else
                    return "更新 扩展子项 失败";
            }
            catch(Exception ex)
            {
                // Any exception, such as a FormatException from int.Parse on a bad ID, is returned
                // as its message instead of being thrown, so callers must compare the result with
                // "True".
                return ex.Message;
            }
        }


        public int SetOrderID(int tagID,int orderID)
        {
            // Returns the affected row count, which is 0 when no tag has that tagID.
            string strSql = "update D_Tag set orderID=@orderID where tagID=@tagID";
            DbParameter[] parms = new DbParameter[]{DA.CreateParameter("@TagID", "", tagID.ToString()),
                DA.CreateParameter("@orderID", "", orderID.ToString())  
            };
            return DA.ExecuteCommand(strSql, parms);
        }
        public int SetDepth(int tagID,int depth)
        {
            // Follows the same pattern as SetOrderID, for the depth column.
            string strSql = "update D_Tag set depth=@depth where tagID=@tagID";
            DbParameter[] parms = new DbParameter[]{DA.CreateParameter("@TagID", "", tagID.ToString()),
                DA.CreateParameter("@depth", "", depth.ToString())  
            };
            return DA.ExecuteCommand(strSql, parms);
        }



    }
}
