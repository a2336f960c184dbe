/*
 * Maintains SEO records in S_SEO, their types in S_SEOType and their tag links in S_SEOTag.
 * ListPage builds a WHERE clause from optional shop, keyword and tag filters and pages through
 * S_SEO joined with its type. Insert, Update and Read bind named parameters, while the tag and
 * delete methods build SQL text through ToSqlLiteral. A record's tags live both in its own TagID
 * column and in S_SEOTag rows, and UpdateSubTag replaces the S_SEOTag set as a whole. Delete
 * removes the links before the record.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Specialized;
using System.Collections;
using System.Data.Common;
using Obrobex.Function;

namespace ObneBex.SYS.DAL.SEO
{
    public class SEODAL : BaseDAL
    {
        /// <summary>
        /// 获取SEO信息分页列表
        /// </summary>
        /// <param name="pageSize">一页多少记录</param>
        /// <param name="pageIndex">现在所在页的ID</param>
        /// <param name="shopID">记录所属商家的id；如果为空则获取全部</param>
        /// <param name="keyWord">关键字；如果没有指定的SEO类型,为空则获取全部</param>
        /// <param name="tagID">标签ID；为空则获取全部</param>
        /// <param name="orderBy">带排序的SQL字符创，如果为Null就按默认的排序</param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string shopID, string keyWord, string tagID, string orderBy)
        {
            //定义一个分页查询参数对象

            PaginationSqlParameterModel pspm = new PaginationSqlParameterModel();
            // Joining with the type table supplies TypeName and isTag alongside each SEO row.
            pspm.TableName = "[S_SEO] s,[S_SEOType] st";
            pspm.PrimaryKeyField = "";
            pspm.ReturnFieldLists = "s.*,st.TypeName,st.isTag";
            pspm.SortFieldLists = "SEOID desc";
            pspm.PageSize = pageSize;
            pspm.PageIndex = pageIndex;
            pspm.IsTotalPage = "";

            StringBuilder strWhere = new StringBuilder();
            // The type join is always present; the shop condition is added in front of it only
            // when shopID is given, with the value quoted by ToSqlLiteral.
            strWhere.Append(string.IsNullOrEmpty(shopID) ? "s.TypeID=st.TypeID" : "(shopID=" + ToSqlLiteral(shopID) + ") and s.TypeID=st.TypeID");

            if (!string.IsNullOrEmpty(keyWord))
            {
                // A keyword made only of digits, such as 42, is treated as an SEOID and matched
                // exactly; the pattern admits only digits, so no quote handling is applied. Any
                // other keyword, such as sale, becomes a LIKE '%sale%' test on H1, Title, KeyWord
                // and Description, with single quotes doubled.
                if (StringOP.ExecuteRegIsMatch(keyWord, "^\\d+$"))
                    strWhere.Append(" and s.SEOID='" + keyWord + "' ");
                else
                    strWhere.AppendFormat(" and (s.[H1] like '%{0}%' or s.[Title] like '%{0}%' or s.[KeyWord] like '%{0}%' or s.[Description] like '%{0}%')", keyWord.Replace("'", "''"));
            }
            // A single numeric tagID matches records whose own TagID equals it or that have an
            // S_SEOTag link to it. Anything else is read as a comma list with each item quoted, so
            // 3,5 becomes in('3','5') in both tests.
            if (!string.IsNullOrEmpty(tagID))
                if (StringOP.ExecuteRegIsMatch(tagID, "^\\d+$"))
                    strWhere.AppendFormat(" and (s.tagID={0} or s.SEOID in(select sst.SEOID from S_SEOTag sst where sst.TagID={0}))", tagID);
                else
                    strWhere.AppendFormat(" and (s.[tagID] in({0}) or s.SEOID in(select sst.SEOID from S_SEOTag sst where sst.TagID in({0})))", ToSqlLiteralList(tagID));

            //设置查询条件
            pspm.WhereClause = strWhere.ToString();
            // A non-empty orderBy replaces the default SEOID desc sort and is used as SQL text
            // exactly as given.
            if (!string.IsNullOrEmpty(orderBy))
                pspm.SortFieldLists = orderBy;

            return PaginationReadTable(pspm);


        }
        public string Insert(NameValueCollection values)
        {
            // The trailing select @@IDENTITY yields the new SEOID.
            string comText = "INSERT INTO [S_SEO]([ShopID],[TypeID],[TagID],[H1],[Title],[KeyWord],[Description])VALUES(@ShopID,@TypeID,@TagID,@H1,@Title,@KeyWord,@Description);select @@IDENTITY";
            string SEOID = DA.ExecuteScalar(comText, CommandType.Text, GetDbParameter(values)).ToString();



            return SEOID;
        }

        public string Update(NameValueCollection values)
        {
            // ShopID is not in the SET list, so a record keeps the shop it was inserted with. The
            // trailing select echoes the SEOID that was supplied.
            string comText = "UPDATE [S_SEO] SET TypeID=@TypeID,TagID=@TagID,H1=@H1,Title=@Title,KeyWord=@KeyWord,Description=@Description WHERE [SEOID] = @SEOID;select @SEOID";
            return DA.ExecuteScalar(comText, GetDbParameter(values)).ToString();
        }
        /// <summary>
        /// Replaces all S_SEOTag links of one SEO record with the comma-separated subTagID list.
        /// The outcome is reported as a string: "True" on success, or a message otherwise.
        /// </summary>
        public string UpdateSubTag(string seoID,string subTagID)
        {
            // An empty seoID returns a message at once, without running any SQL.
            if (string.IsNullOrEmpty(seoID))
                return "seoID为空";
            try
            {
                ArrayList comList = new ArrayList();
                // The delete comes first so that the inserted links form the complete new set;
                // with an empty subTagID the record ends up with no links.
                comList.Add(string.Format("delete from [S_SEOTag] where seoID={0};", ToSqlLiteral(seoID)));
                if (!string.IsNullOrEmpty(subTagID))
                {

                    string[] subTagIDArr = subTagID.Split(',');
                    string comTextIns = "INSERT INTO [S_SEOTag]([seoID],[TagID])VALUES({0},{1});";
                    // One INSERT is added per list item, so a tag ID repeated in the list produces
                    // a repeated link row.
                    foreach (string stgi in subTagIDArr)
                    {
                        comList.Add(string.Format(comTextIns, ToSqlLiteral(seoID), ToSqlLiteral(stgi)));
                    }



                }
                // The delete and every insert are passed together in one list to
                // DA.ExecuteCommand, and a false result yields the failure message.
                if (DA.ExecuteCommand(comList))
                    return "True";
                else
                    return "更新 SEO Tag 失败";

            }
            catch (Exception exp)
            {
                // An exception thrown while building or running the commands is returned as its
                // message text rather than propagated.
                return exp.Message;
            }
        }
        /// <summary>
        /// Removes every S_SEOTag link of the record. DA.ExecuteCommand's result is discarded, so
        /// the caller gets no success indication.
        /// </summary>
        public void DeleteTag(string SeoID)
        {
            string sql = "delete from S_SEOTag where SEOID='" + (SeoID ?? "").Replace("'", "''") + "'";
            DA.ExecuteCommand(sql);

        }
        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            DbParameter[] cmdParms ={
									   DA.CreateParameter("@SEOID","", values["SEOID"]),
									   DA.CreateParameter("@ShopID","", values["ShopID"]),
									   DA.CreateParameter("@TypeID","", values["TypeID"]),
                                       DA.CreateParameter("@TagID","", values["TagID"]),
									   DA.CreateParameter("@Description","", values["Description"]),
                                       DA.CreateParameter("@H1","", values["H1"]),
									   DA.CreateParameter("@Title","", values["Title"]),
									   DA.CreateParameter("@KeyWord","", values["KeyWord"])
								};



            return cmdParms;
        }

        /// <summary>
        ///  读取信息
        /// </summary>
        /// <param name="SEOID">条件</param>
        /// <returns></returns>
        public DataTable Read(string SEOID)
        {
            // Unlike Delete, an empty SEOID is bound as given, with no "0" substitution.
            string comText = "select * from [S_SEO] where SEOID=@SEOID";
            DbParameter[] cmdParms ={
                                       DA.CreateParameter("@SEOID","", SEOID)
                                };
            return DA.GetDataTable(comText, cmdParms);
        }
        /// <summary>
        /// 【删除】操作.
        /// </summary>
        public Boolean Delete(string SEOID)
        {
            // An empty or null SEOID becomes "0" before the statements are built.
            if (string.IsNullOrEmpty(SEOID))
                SEOID = "0";
            ArrayList com = new ArrayList();
            // Links are deleted before the record itself, and both statements travel in one list.
            com.Add(string.Format("delete from [S_SEOTag] where SEOID={0};", ToSqlLiteral(SEOID)));
            com.Add(string.Format("delete from [S_SEO] where SEOID={0}", ToSqlLiteral(SEOID)));
            return DA.ExecuteCommand(com);
        }
        /// <summary>
        /// Null becomes empty and single quotes are doubled, so ab'c becomes 'ab''c'.
        /// </summary>
        private static string ToSqlLiteral(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }
        /// <summary>
        /// Splits on commas and quotes each item, so 3,5 becomes '3','5'.
        /// </summary>
        private static string ToSqlLiteralList(string list)
        {
            string[] items = list.Split(',');
            for (int i = 0; i < items.Length; i++)
                items[i] = ToSqlLiteral(items[i]);
            return string.Join(",", items);
        }
        #region 获取SEO类型表
        /// <summary>
        /// 获取SEO类型表
        /// </summary>
        /// <returns></returns>
        public DataTable TypeList()
        {
            string comText = "select * from [S_SEOType]";
            // string.Format with no arguments returns this brace-free text unchanged.
            comText = string.Format(comText);

            return DA.GetDataTable(comText);
        }
        #endregion

        #region Tag

        /// <summary>
        /// 读取某一SEOID的Tag列表
        /// </summary>
        /// <param name="seoid"></param>
        /// <returns></returns>
        public DataTable ListTag(string seoid)
        {
            // Joins the links with D_Tag so each row carries the tag name; seoid is placed in
            // quotes with its single quotes doubled.
            string comText = "select st.SEOID,st.TagID,t.tagname from [S_SEOTag] st,[D_Tag] t where st.tagID=t.tagID and seoid='" + (seoid ?? "").Replace("'", "''") + "'";

            comText = string.Format(comText);

            return DA.GetDataTable(comText);
        }
        #endregion
    }
}
