/*
 * Reads picture groups (P_GPic) and their pictures (P_Pic) for the front end by building SQL text
 * and running it through DA.GetDataTable. ListPage instead fills a PaginationParameter and hands
 * it to PaginationReadTable. Numeric inputs pass through SafeNumber before being placed in the
 * SQL, so a non-numeric ID becomes 0. ListPage builds its WHERE clause from optional filters,
 * starting from (1=1) so each later filter can begin with and.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace ObneBex.Front.DAL.Pic
{
    /// <summary>
    /// PicDAL操作图片的基类
    /// </summary>
    public class PicDAL : BaseDAL
    {
        /// <summary>
        /// 将传入值转换为安全的数字字符串，无法转换时返回0
        /// </summary>
        private static string SafeNumber(string value)
        {
            // Trim and the null-to-empty swap come first, so null fails to parse. Formatting the
            // parsed long again means " 42 " gives "42", "-5" gives "-5", and "12abc" or a value
            // beyond long's range gives "0".
            long number;
            return long.TryParse((value ?? "").Trim(), out number) ? number.ToString() : "0";
        }

        /// <summary>
        /// 判断排序串是否由列名（可带表别名）及可选的asc/desc组成
        /// </summary>
        private static bool IsSortFieldList(string value)
        {
            // One item is an optional alias such as p., then a bare or bracketed column, then an
            // optional asc or desc. The anchored pattern takes one item plus any comma-separated
            // items, so "p.[GPID] desc, AddTime" matches. Text containing parentheses, quotes or
            // semicolons does not match.
            const string item = @"\s*(\w+\.)?(\[\w+\]|\w+)(\s+(asc|desc))?\s*";
            return Regex.IsMatch(value, "^" + item + "(," + item + ")*$", RegexOptions.IgnoreCase);
        }

        #region 得到图片组的数据
        /// <summary>
        /// 得到图片组的数据
        /// </summary>
        /// <param name="gpID"></param>
        /// <returns></returns>
        public DataTable ReadGPic(string gpID)
        {
            if (string.IsNullOrEmpty(gpID))
            {
                gpID = "0";
            }
            string strSql = "SELECT [GPID],[SightsID],[GPName],[title],[keywords],[description],[PicUrl],[Hits],[AddTime],[UpdateTime],[InfoFrom],[Editor],[Author],[StateID],[UserName] FROM [P_GPic] where [GPID]={0}";
            strSql = string.Format(strSql, SafeNumber(gpID));
            return DA.GetDataTable(strSql);
        }
        #endregion
        #region 得到图片组内列表
        /// <summary>
        /// 得到图片组内列表
        /// </summary>
        /// <param name="gpID"></param>
        /// <returns></returns>
        public DataTable ListGPic(string gpID)
        {
            if (string.IsNullOrEmpty(gpID))
            {
                gpID = "0";
            }
            // Pictures come back in OrderID order within the one group.
            string strSql = "SELECT [GPID],[OrderID],[PName],[Pdescription],[Url] FROM [P_Pic] where [GPID]={0} order by [OrderID],GPID";
            strSql = string.Format(strSql, SafeNumber(gpID));
            return DA.GetDataTable(strSql);
        }
        #endregion
        #region 图片组列表，根据topNum和siteID决定显示个数
        /// <summary>
        /// 图片组列表，根据topNum和siteID决定显示个数
        /// </summary>
        public DataTable ListGTop(string siteID, string topNum)
        {
            // A topNum that does not parse becomes 0, and TOP 0 returns no rows. Only groups with
            // StateID 1 are listed, highest GPID first.
            string strSql = "SELECT top " + SafeNumber(topNum) + " [GPID],[SightsID],[GPName],[title],[PicUrl],[AddTime],[UpdateTime] FROM [P_GPic] where StateID=1 and SiteID="+SafeNumber(siteID)+" order by  [GPID] desc";
            return DA.GetDataTable(strSql);
        }
        #endregion
        #region 图片分页列表
        /// <summary>
        /// 图片分页列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="stateID"></param>
        /// <param name="keyWord"></param>
        /// <param name="sightsID"></param>
        /// <param name="siteID"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, String stateID, string keyWord, string sightsID, string siteID, string orderBy)
        {
            PaginationParameter pParam = new PaginationParameter();
            pParam.TableName = "[P_GPic] p";
            pParam.PrimaryKeyField = "";
            pParam.ReturnFieldLists = "p.[GPID],p.[SightsID],p.[GPName],p.[title],p.[keywords],p.[description],p.[PicUrl],p.[Hits],p.[AddTime],p.[UpdateTime],p.[InfoFrom],p.[Editor],p.[Author],p.[StateID],p.[UserName]";
            pParam.SortFieldLists = "p.[GPID] desc";
            pParam.PageSize = pageSize;
            pParam.PageIndex = pageIndex;
            pParam.IsTotalPage = "";

            StringBuilder strWhere = new StringBuilder();
            strWhere.Append("(1=1)");
            // An explicit stateID keeps only that state; without one, every state except 2 is
            // kept.
            if (!string.IsNullOrEmpty(stateID))
            {
                strWhere.AppendFormat(" and (p.[StateID]={0})", SafeNumber(stateID));
            }
            else
            {
                strWhere.Append(" and (p.[StateID]<>2)");
            }
            if (!string.IsNullOrEmpty(keyWord))
            {
                // The literal keyword notag selects groups whose TagID is null or empty.
                if (keyWord == "notag")
                {
                    strWhere.Append(" and (TagID is null or TagID='')");
                }
                else
                {
                    // Single quotes are stripped because the keyword is placed inside quoted LIKE
                    // text. A keyword made only of digits, such as 123, becomes an exact GPID
                    // match.
                    keyWord = keyWord.Replace("'", "");
                    if (Obrobex.Function.StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))
                    {
                        strWhere.AppendFormat(" and (p.[GPID]={0})", keyWord);
                    }
                    else
                    {
                        // "a|b" is split on the bar, and each part adds five LIKE tests joined by
                        // or inside one pair of parentheses. An empty part, as in "a|", yields
                        // '%%', which matches any non-null column.
                        string[] keyArry = keyWord.Split('|');
                        strWhere.Append("and (");
                        for (int i = 0; i < keyArry.Length; i++)
                        {
                            keyWord = keyArry[i];
                            if (i > 0)
                            {
                                strWhere.Append(" or ");
                            }
                            strWhere.AppendFormat(
                                "p.[GPName] like '%{0}%' or p.[title] like '%{0}%' or p.[keywords] like '%{0}%' or p.[description] like '%{0}%' or p.[Editor] like '%{0}%'",
                                keyWord);
                        }
                        strWhere.Append(")");
                    }
                }
            }
            // A sightsID of 0 means no filter. A list such as "3,x,5" has each entry passed
            // through SafeNumber, which gives in(3,0,5).
            if (!string.IsNullOrEmpty(sightsID) && sightsID != "0")
            {
                if (Obrobex.Function.StringOP.ExecuteRegIsMatch(sightsID, @"^\d+$"))
                {
                    strWhere.AppendFormat("and p.sightsID={0}", sightsID);
                }
                else
                {
                    strWhere.AppendFormat(" and (p.[sightsID] in({0}))", string.Join(",", Array.ConvertAll(sightsID.Split(','), SafeNumber)));
                }
            }
            if (!string.IsNullOrWhiteSpace(siteID))
            {
                strWhere.AppendFormat(" and siteID={0}",SafeNumber(siteID));
            }

            pParam.WhereClause = strWhere.ToString();

            //专门列计算用
            if (pageSize == "999999")
            {
                pParam.ReturnFieldLists = "p.[GPID]";
            }
            //自定义排序列
            if (!string.IsNullOrEmpty(orderBy) && IsSortFieldList(orderBy))
            {
                pParam.SortFieldLists = orderBy;
            }
           

            return this.PaginationReadTable(pParam);
        }
        #endregion

        #region 获取带标签图片列表
        /// <summary>
        /// 获取带标签图片列表
        /// </summary>
        public DataTable ListTagPic(string tagID, string topNum)
        {
            // Lists every picture of each published group that carries the tag. The group's cover
            // PicUrl is repeated on each row, and rows are ordered by highest OrderID first.
            string strSql = "select g.GPID,g.TagID,g.PicUrl,p.PicID,p.PName,p.Url,p.OrderID,p.picwidth from P_GPic g,P_Pic p where g.GPID=p.GPID and g.TagID="+ SafeNumber(tagID) +" and g.StateID=1 order by p.OrderID desc";
            return DA.GetDataTable(strSql);
        }
        #endregion

    }
}
