/*
 * Reads and writes picture groups (P_GPic) and pictures (P_Pic) through the DA helper inherited
 * from BaseDAL, with the L_LToP table touched only when a group is deleted. Numeric ids and sizes
 * pass through IsInteger, IsIntegerList or ToInteger before being spliced into SQL text, while
 * most free-text fields go in as parameters. The two list methods build a WHERE string and hand a
 * PaginationSqlParameterModel to base.PaginationReadTable. UpdatePics keeps a group's pictures in
 * line with parallel comma-separated form lists: it deletes rows that are no longer listed, then
 * inserts or updates each listed entry with its list position as OrderID.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Pic
{
    public class PicDAL : BaseDAL
    {
        /// <summary>
        /// Backing field for State; it stays null until the property is first read.
        /// </summary>
        StateDAL state = null;
        /// <summary>
        /// Lazily creates one StateDAL per PicDAL instance on first access and returns that same
        /// object afterwards.
        /// </summary>
        public StateDAL State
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


        #region gpic

        /// <summary>
        /// True only for a non-null string that parses as a 64-bit integer after trimming, using
        /// the invariant culture: " 12 " and "-3" pass, while "", "1.5" and "1e3" fail.
        /// </summary>
        private static bool IsInteger(string value)
        {
            long number;
            return value != null && long.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number);
        }

        /// <summary>
        /// Splits on commas and requires every piece to be an integer, so "3,5" passes, while
        /// "3,,5" fails because the empty middle piece is not an integer.
        /// </summary>
        private static bool IsIntegerList(string value)
        {
            foreach (string item in value.Split(new char[] { ',' }))
            {
                if (!IsInteger(item))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the trimmed text for splicing into SQL, or throws ArgumentException so that a
        /// non-numeric id stops the query before it is built.
        /// </summary>
        private static string ToInteger(string value)
        {
            if (!IsInteger(value))
            {
                throw new ArgumentException("不是有效的整数：" + value);
            }
            return value.Trim();
        }

        /// <summary>
        /// An empty gpID becomes "0" and then goes through ToInteger, so the statement is always
        /// built with a numeric literal.
        /// </summary>
        public DataTable ReadGPic(string gpID)
        {
            if (string.IsNullOrEmpty(gpID))
            {
                gpID = "0";
            }
            string sqlStr = "SELECT [GPID],[TagID],[GPName],[title],[keywords],[description],[PicUrl],[Hits],[AddTime],[UpdateTime],[InfoFrom],[Editor],[Author],[StateID],[UserName] FROM [P_GPic] where [GPID]={0}";
            sqlStr = string.Format(sqlStr, ToInteger(gpID));
            return DA.GetDataTable(sqlStr);
        }

        public DataTable ReadPic(string gpID)
        {
            if (string.IsNullOrEmpty(gpID))
            {
                gpID = "0";
            }
            string sqlStr = "SELECT [PicID],[GPID],[OrderID],[PName],[Pdescription],[Url],[PicWidth],[PicHeight] FROM [P_Pic] where [GPID]={0}";
            sqlStr = string.Format(sqlStr, ToInteger(gpID));
            return DA.GetDataTable(sqlStr);
        }

        /// <summary>
        /// Same pictures as ReadPic but with fewer columns, sorted by OrderID.
        /// </summary>
        public DataTable ListGPic(string gpID)
        {
            if (string.IsNullOrEmpty(gpID))
            {
                gpID = "0";
            }
            string sqlStr = "SELECT [PicID],[GPID],[OrderID],[PName],[Pdescription],[Url] "
                + "FROM [P_Pic] where [GPID]={0} order by [OrderID]";
            sqlStr = string.Format(sqlStr, ToInteger(gpID));
            return DA.GetDataTable(sqlStr);
        }
        /// <summary>
        /// Returns the string "True" when at least one row changed and "false" otherwise; the two
        /// results differ in case.
        /// </summary>
        public string UpdatePicWidthHeight(string picID, string width, string height)
        {
            string sqlStr = "update P_Pic set PicWidth=@PicWidth , PicHeight=@PicHeight where PicID=@PicID";
            System.Data.Common.DbParameter[] para = new System.Data.Common.DbParameter[3];
            para[0] = DA.CreateParameter("@PicWidth", "", width);
            para[1] = DA.CreateParameter("@PicHeight", "", height);
            para[2] = DA.CreateParameter("@PicID", "", picID);
            if (DA.ExecuteCommand(sqlStr, CommandType.Text, para) > 0)
            {
                return "True";
            }
            else
            {
                return "false";
            }
        }

        /// <summary>
        /// Matches on Url rather than PicID, so every row that shares the URL gets the same size.
        /// </summary>
        public string UpdatePicWidthHeightByUrl(string picUrl, string width, string height)
        {
            string sqlStr = "update P_Pic set PicWidth=@PicWidth , PicHeight=@PicHeight where Url=@Url;";
            System.Data.Common.DbParameter[] para = new System.Data.Common.DbParameter[3];
            para[0] = DA.CreateParameter("@PicWidth", "", width);
            para[1] = DA.CreateParameter("@PicHeight", "", height);
            para[2] = DA.CreateParameter("@Url", "", picUrl);
            if (DA.ExecuteCommand(sqlStr, CommandType.Text, para) > 0)
            {
                return "True";
            }
            else
            {
                return "false";
            }
        }

        /// <summary>
        /// Pages through pictures, newest PicID first. A non-zero width or height keeps sizes
        /// within 5 pixels of it: width "800" adds "PicWidth&gt;=(800-5) and PicWidth&lt;=(800+5)",
        /// which matches 795 to 805. A keyword made only of digits matches PicID exactly; any other
        /// keyword is split on '|', and each part is matched with LIKE against name, description
        /// and both user-name columns, with all the parts ORed together.
        /// </summary>
        public DataSet SelectPicPage(string pageSize, string pageIndex, string keyWord, string width,string height)
        {
            PaginationSqlParameterModel p = new PaginationSqlParameterModel();
            p.TableName = "[P_Pic] p";
            p.PrimaryKeyField = "";
            p.ReturnFieldLists = "p.PicID,p.GPID,p.OrderID,p.PName,p.Pdescription,p.Url,p.PicWidth,p.PicHeight,p.UploadUserName,p.UserName,p.UploadDate,p.UpdateDate";
            p.SortFieldLists = "p.[PicID] desc";
            p.PageSize = pageSize;
            p.PageIndex = pageIndex;
            p.IsTotalPage = "";

            StringBuilder whereClause = new StringBuilder();
            // "(1=1)" lets every later condition begin with "and" without tracking whether it is
            // the first one.
            whereClause.Append("(1=1)");
            if (!string.IsNullOrWhiteSpace(width) && width != "0" )
            {
                whereClause.AppendFormat(" and PicWidth>=({0}-5) and PicWidth<=({0}+5) ", ToInteger(width));
            }
            if (!string.IsNullOrWhiteSpace(height) && height != "0")
            {
                whereClause.AppendFormat(" and PicHeight>=({0}-5) and PicHeight<=({0}+5) ", ToInteger(height));
            }
            if (!string.IsNullOrEmpty(keyWord))
            {
                // Trimming happens before the digit test, so " 42 " is treated as PicID 42.
                keyWord = keyWord.Trim().Replace("'", "");

                if (Obrobex.Function.StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))
                {
                    whereClause.AppendFormat(" and (p.[PicID]={0})", keyWord);
                    
                }
                else
                {
                    string[] keywordArr = keyWord.Split(new char[] { '|' });
                    whereClause.Append("and (");
                    for (int i = 0; i < keywordArr.Length; i++)
                    {
                        keyWord = keywordArr[i];
                        if (i > 0)
                        {
                            whereClause.Append(" or ");
                        }
                        whereClause.AppendFormat("p.[PName] like '%{0}%' or p.[Pdescription] like '%{0}%' or p.[UploadUserName] like '%{0}%' or p.[UserName] like '%{0}%'", keyWord);
                    }
                    whereClause.Append(")");
                }
               
            }
            p.WhereClause = whereClause.ToString();
            // A page size of "999999" asks for PicID only, so that call returns just the IDs of
            // all matches.
            if (pageSize == "999999")
            {
                p.ReturnFieldLists = "p.[PicID]";
            }
            return base.PaginationReadTable(p);
        }

        /// <summary>
        /// Pages through picture groups, sorted by GPID descending unless orderBy is given, in
        /// which case orderBy replaces the sort text. An empty stateID hides groups with StateID 2;
        /// otherwise only the given state is returned.
        /// </summary>
        public DataSet ListPage(string pageSize, string pageIndex, string stateID, string keyWord, string tagID, string orderBy)
        {
            PaginationSqlParameterModel p = new PaginationSqlParameterModel();
            p.TableName = "[P_GPic] p";
            p.PrimaryKeyField = "";
            p.ReturnFieldLists = "p.[GPID],p.[TagID],p.[GPName],p.[title],p.[keywords],p.[description],p.[PicUrl],p.[Hits],p.[AddTime],p.[UpdateTime],p.[InfoFrom],p.[Editor],p.[Author],p.[StateID],p.[UserName]";
            p.SortFieldLists = "p.[GPID] desc";
            p.PageSize = pageSize;
            p.PageIndex = pageIndex;
            p.IsTotalPage = "";

            StringBuilder whereClause = new StringBuilder();
            whereClause.Append("(1=1)");
            if (!string.IsNullOrEmpty(stateID))
            {
                whereClause.AppendFormat(" and (p.[StateID]={0})", ToInteger(stateID));
            }
            else
            {
                whereClause.Append(" and (p.[StateID]<>2)");
            }
            if (!string.IsNullOrEmpty(keyWord))
            {
                // The literal keyword "notag" selects groups that have no tag instead of searching
                // the text columns.
                if (keyWord == "notag")
                {
                    whereClause.Append(" and (TagID is null or TagID='')");
                }
               
                else
                {
                    // Unlike SelectPicPage, the keyword is not trimmed here, so " 42" fails the
                    // digit test and is searched as text.
                    keyWord = keyWord.Replace("'", "");

                    if (Obrobex.Function.StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))
                    {
                        whereClause.AppendFormat(" and (p.[GPID]={0})", keyWord);
                    }
                    else
                    {
                        string[] keywordArr = keyWord.Split(new char[] { '|' });
                        whereClause.Append("and (");
                        for (int i = 0; i < keywordArr.Length; i++)
                        {
                            keyWord = keywordArr[i];
                            if (i > 0)
                            {
                                whereClause.Append(" or ");
                            }
                            whereClause.AppendFormat("p.[GPName] like '%{0}%' or p.[title] like '%{0}%' or p.[keywords] like '%{0}%' or p.[description] like '%{0}%' or p.[Editor] like '%{0}%'", keyWord);
                        }
                        whereClause.Append(")");
                    }
                }
                
            }
            if (!string.IsNullOrEmpty(tagID) && tagID != "0")
            {
                // A single numeric tag cross-joins the table function f_d_TagCids(tagID,4) and
                // keeps groups whose tagID appears in its result; a list such as "3,5" becomes
                // "p.[tagID] in(3,5)" after IsIntegerList accepts it.
                if (Obrobex.Function.StringOP.ExecuteRegIsMatch(tagID, @"^\d+$"))
                {
                    p.TableName += ",f_d_TagCids("+tagID+",4) t";
                    whereClause.Append("and p.tagID=t.tagID ");
                }
                else
                {
                    if (!IsIntegerList(tagID))
                    {
                        throw new ArgumentException("不是有效的整数列表：" + tagID);
                    }
                    whereClause.AppendFormat(" and (p.[tagID] in({0}))", tagID);
                }
            }
            p.WhereClause = whereClause.ToString();
            if (pageSize == "999999")
            {
                p.ReturnFieldLists = "p.[GPID]";
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                p.SortFieldLists = orderBy;
            }
            return base.PaginationReadTable(p);
        }

        /// <summary>
        /// Creates a group with Hits 0 and both timestamps set to the server's getdate(), and
        /// returns the new identity as a string.
        /// </summary>
        public string Insert(NameValueCollection values)
        {
            string sqlStr = @"INSERT INTO [P_GPic]([TagID],[GPName],[title],[keywords],[description],[PicUrl],[Hits],[AddTime],[UpdateTime],[InfoFrom],[Editor],[Author],[StateID],[UserName])VALUES(@TagID,@GPName,@title,@keywords,@description,@PicUrl,0,getdate(),getdate(),@InfoFrom,@Editor,@Author,@StateID,@UserName);select @@IDENTITY";
            //这是提供自动增量列的值的查询。 多次调用 @@IDENTITY 可以获取刚输入的最新添加行的此值。
            string r = DA.ExecuteScalar(sqlStr,CommandType.Text,GetDbParameter(values)).ToString();
            return r;
        }
        /// <summary>
        /// 更改记录
        /// </summary>
        /// <param name="values"></param>
        /// <returns>id</returns>
        public string Update(NameValueCollection values)
        {
            string sqlStr = "UPDATE [P_GPic] SET [TagID] = @TagID"
                + ",[GPName] = @GPName,[title] = @title,[keywords] = @keywords,[description] = @description,[PicUrl] = @PicUrl"
                + ",[Hits] = [Hits],[UpdateTime] = getdate(),[InfoFrom] = @InfoFrom"
                + ",[Editor] = (CASE when [Editor] is null then @Editor else [Editor] end),[Author] = @Author,[StateID] = @StateID,[UserName] = @UserName"
                + " WHERE [GPID] = @GPID;select @GPID";
            return DA.ExecuteScalar(sqlStr,GetDbParameter(values)).ToString();
        }
        private System.Data.Common.DbParameter[] GetDbParameter(NameValueCollection values)
        {
            System.Data.Common.DbParameter[] para = new System.Data.Common.DbParameter[12];
            para[0] = DA.CreateParameter("@gpID", "", values["gpID"]);
            para[1] = DA.CreateParameter("@TagID", "", values["TagID"]);
            para[2] = DA.CreateParameter("@GPName", "", values["GPName"]);
            para[3] = DA.CreateParameter("@title", "", values["title"]);
            para[4] = DA.CreateParameter("@keywords", "", values["keywords"]);
            para[5] = DA.CreateParameter("@description", "", values["description"]);
            para[6] = DA.CreateParameter("@PicUrl", "", values["PicUrl"]);
            para[7] = DA.CreateParameter("@InfoFrom", "", values["InfoFrom"]);
            para[8] = DA.CreateParameter("@Editor", "", values["Editor"]);
            para[9] = DA.CreateParameter("@Author", "", values["Author"]);
            para[10] = DA.CreateParameter("@StateID", "", values["StateID"]);
            para[11] = DA.CreateParameter("@UserName", "", values["Editor"]);
            return para;
        }

        /// <summary>
        /// Builds the 12 picture parameters used by UpdatePic, each read from the form field of the
        /// same name.
        /// </summary>
        private System.Data.Common.DbParameter[] GetDbParameterPic(NameValueCollection values)
        {
            System.Data.Common.DbParameter[] para = new System.Data.Common.DbParameter[12];
            para[0] = DA.CreateParameter("@PicID", "", values["PicID"]);
            para[1] = DA.CreateParameter("@GPID", "", values["GPID"]);
            para[2] = DA.CreateParameter("@OrderID", "", values["OrderID"]);
            para[3] = DA.CreateParameter("@PName", "", values["PName"]);
            para[4] = DA.CreateParameter("@Pdescription", "", values["Pdescription"]);
            para[5] = DA.CreateParameter("@Url", "", values["Url"]);
            para[6] = DA.CreateParameter("@PicWidth", "", values["PicWidth"]);
            para[7] = DA.CreateParameter("@PicHeight", "", values["PicHeight"]);
            para[8] = DA.CreateParameter("@UserName", "", values["UserName"]);
            para[9] = DA.CreateParameter("@UploadUserName", "", values["UploadUserName"]);
            para[10] = DA.CreateParameter("@UploadDate", "", values["UploadDate"]);
            para[11] = DA.CreateParameter("@UpdateDate", "", values["UpdateDate"]);
            return para;
        }

        public string UpdatePic(NameValueCollection values)
        {
            string sqlStr = "UPDATE [P_Pic] SET [GPID] = @GPID"
                + ",[OrderID] = @OrderID,[PName] = @PName,[Pdescription] = @Pdescription,[Url] = @Url"
                + ",[PicWidth] = @PicWidth,[PicHeight] = @PicHeight,UploadUserName=@UploadUserName,UpdateDate=getdate() "
                + " WHERE [PicID] = @PicID;select @PicID";
            return DA.ExecuteScalar(sqlStr, GetDbParameterPic(values)).ToString();
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        public bool Delete(string gpID)
        {
            if (string.IsNullOrEmpty(gpID))
            {
                gpID = "0";
            }
            ArrayList sqlStr = new ArrayList();
            gpID = ToInteger(gpID);
            sqlStr.Add(string.Format("delete from [L_LToP] where PicID in(select pp.PicID from P_Pic pp where pp.gpID={0})", gpID));
            sqlStr.Add(string.Format("delete from [P_Pic] where gpID={0}", gpID));
            sqlStr.Add(string.Format("delete from [P_GPic] where gpID={0}", gpID));
            return DA.ExecuteCommand(sqlStr);
        }

        /// <summary>
        /// 删除旧图片后，原图片组里的图片信息依然保留，应该更新
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string UpdatePics(string gpID, NameValueCollection values)
        {
            if (string.IsNullOrEmpty(gpID))
            {
                return "图片组ID为空";
            }

            string[] PicID = values["PicID"].Split(new char[] { ',' });
            string[] PName = values["PName"].Split(new char[] { ',' });
            string[] Url = values["Url"].Split(new char[] { ',' });
            string[] Pdescription = values["Pdescription"].Split(new char[] { ',' });

            if (PName.Length != Url.Length || PName.Length != Pdescription.Length || PName.Length != PicID.Length)
            {
                return "大图片信息传递不完整";
            }
            // Blank IDs belong to new pictures and are left out of the keep-list; if every ID is
            // blank the list becomes "0", so the following delete removes the group's existing
            // pictures.
            string picIDList = string.Join(",", Array.FindAll(PicID, id => !string.IsNullOrWhiteSpace(id)));
            if (picIDList.Length == 0)
            {
                picIDList = "0";
            }
            if (!IsInteger(gpID) || !IsIntegerList(picIDList))
            {
                return "大图片信息传递不完整";
            }
            ArrayList sqlStr = new ArrayList();
            sqlStr.Add(string.Format("delete from [P_Pic] where GPID={0} and picID not in({1})", gpID, picIDList));

            string insertSqlStr = "INSERT INTO [P_Pic]([GPID],[OrderID],[PName],[Pdescription],[Url])VALUES({0},{1},'{2}','{3}','{4}')";
            string updateSqlStr = "Update [P_Pic] set [OrderID]='{1}',[PName]='{2}',[Pdescription]='{3}',[Url]='{4}' where [PicID]='{0}' ";
            for (int i = 0; i < PName.Length; i++)
            {
                // Apostrophes are swapped for ’ because these values are written inside quoted SQL
                // literals instead of being passed as parameters.
                PName[i] = PName[i].Replace('\'', '’');
                Url[i] = Url[i].Replace('\'', '’');
                Pdescription[i] = Pdescription[i].Replace('\'', '’');
                // An ID that is blank or "0" marks a new picture to insert into this group; any
                // other ID updates that picture, and the loop index becomes its OrderID.
                if (string.IsNullOrWhiteSpace(PicID[i]) || PicID[i] == "0")
                {
                    sqlStr.Add(string.Format(insertSqlStr, gpID, i, PName[i], Pdescription[i], Url[i]));
                }
                else
                {
                    sqlStr.Add(string.Format(updateSqlStr, PicID[i], i, PName[i], Pdescription[i], Url[i]));
                }
            }
            if (DA.ExecuteCommand(sqlStr))
            {
                return "True";
            }
            else
            {
                return "更新大图片失败";
            }
        }


        /// <summary>
        /// Lists pictures whose width and height are both 0, meaning their size has not been
        /// recorded.
        /// </summary>
        public DataTable GetNotSizePic()
        {
            string sqlstr = "select PicID,Url from P_Pic where PicWidth=0 and PicHeight=0";
            return DA.GetDataTable(sqlstr);
        }
        #endregion




        /// <summary>
        /// Counts pictures for each distinct width and height pair, ordered by width and then
        /// height.
        /// </summary>
        public DataTable GetPicSize()
        {
            string sqlstr = "select COUNT(*) c, picwidth ,picheight from P_Pic group by picwidth ,picheight order by PicWidth,PicHeight";
            return DA.GetDataTable(sqlstr);
        }


        /// <summary>
        /// Adds a standalone picture with OrderID 0 and no GPID, turning missing form values into
        /// empty strings, and returns the new identity.
        /// </summary>
        public string InsertAddPic(NameValueCollection values)
        {
            string sqlStr = @"INSERT INTO [P_Pic]([OrderID],[PName],[Pdescription],[Url],[UserName],[UploadUserName],[UploadDate],[UpdateDate])VALUES(0,@PName,@Pdescription,@Url,@UserName,@UploadUserName,getdate(),getdate());select @@IDENTITY";
            //这是提供自动增量列的值的查询。 多次调用 @@IDENTITY 可以获取刚输入的最新添加行的此值。
            System.Data.Common.DbParameter[] para = new System.Data.Common.DbParameter[5];
            para[0] = DA.CreateParameter("@PName", "", values["PName"] ?? "");
            para[1] = DA.CreateParameter("@Pdescription", "", values["Pdescription"] ?? "");
            para[2] = DA.CreateParameter("@Url", "", values["Url"] ?? "");
            para[3] = DA.CreateParameter("@UserName", "", values["UserName"] ?? "");
            para[4] = DA.CreateParameter("@UploadUserName", "", values["UploadUserName"] ?? "");
            string r = DA.ExecuteScalar(sqlStr, CommandType.Text, para).ToString();
            return r;
        }


        /// <summary>
        /// An empty picID becomes "0", and the value passes ToInteger before being placed in the
        /// query.
        /// </summary>
        public DataTable ReadPicInfo(string picID)
        {
            if (string.IsNullOrEmpty(picID))
            {
                picID = "0";
            }
            string sqlStr = "SELECT [PicID],[GPID],[OrderID],[PName],[Pdescription],[Url],[PicWidth],[PicHeight],[UserName],[UploadUserName],[UploadDate],[UpdateDate] FROM [P_Pic] where [PicID]={0}";
            sqlStr = string.Format(sqlStr, ToInteger(picID));
            return DA.GetDataTable(sqlStr);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        public bool DelPic(string picID)
        {
            if (string.IsNullOrEmpty(picID))
            {
                picID = "0";
            }
            ArrayList sqlStr = new ArrayList();
            sqlStr.Add(string.Format("delete from [P_Pic] where picID={0}", ToInteger(picID)));
            return DA.ExecuteCommand(sqlStr);
        }
        /// <summary>
        /// The URL goes inside a quoted literal, so each apostrophe is doubled to keep it part of
        /// the string; an empty URL becomes "0".
        /// </summary>
        public bool DelPicByUrl(string picUrl)
        {
            if (string.IsNullOrEmpty(picUrl))
            {
                picUrl = "0";
            }
            ArrayList sqlStr = new ArrayList();
            sqlStr.Add(string.Format("delete from [P_Pic] where Url='{0}';", picUrl.Replace("'", "''")));
            return DA.ExecuteCommand(sqlStr);
        }
    }
}
