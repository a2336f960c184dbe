/*
 * Business logic for electronic maps attached to tags: a paged list built from a join of the map
 * and tag tables, plus read, save and delete through a MapDAL from ClassFactory. A map row is
 * keyed by the tag's own TagID, so adding a map first checks whether one already exists for that
 * tag.
 */
using Obrobex.Function;
using System;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using ObneBex.SYS.DAL;
using ObneBex.SYS.DAL.Map;

namespace ObneBex.SYS.BLL.Map
{
    public class MapBLL : BaseBLL
    {
        private MapDAL mapDAL = ClassFactory.GetMapDAL();

        #region 电子地图
        /// <summary>
        /// 地图列表
        /// </summary>
        /// <param name="pageSize">每页显示记录数</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="keyWord">关键词</param>
        /// <param name="tagID">地图ID</param>
        /// <returns></returns>
        public DataSet List(string pageSize, string pageIndex, string keyWord, string tagID)
        {
            // Describes the paged query: the table join is expressed in the where clause, and
            // results are sorted by TagID in descending order.
            PaginationSqlParameterModel table = new PaginationSqlParameterModel();
            table.TableName = "[D_Tag_Map] m,[D_Tag] t";
            table.PrimaryKeyField = "";
            table.ReturnFieldLists = "m.[TagID],m.[Longitude],m.[WeiDegree],m.[Zoom],t.[tagName]";
            table.SortFieldLists = "m.[TagID] desc";

            table.PageSize = pageSize;
            table.PageIndex = pageIndex;
            table.IsTotalPage = "";
            StringBuilder strWhere = new StringBuilder();
            strWhere.Append("(m.tagID=t.tagID)");
            if (!string.IsNullOrEmpty(keyWord))
            {
                // Single quotes are removed and whitespace is trimmed because the keyword is
                // placed inside quoted SQL text.
                keyWord = keyWord.Replace("'", "").Trim();
                // An all-digit keyword matches a TagID exactly, while anything else searches tag
                // names. For example, "12" gives m.[TagID]='12' and "lake" gives t.[tagName] like
                // '%lake%'.
                if (StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))
                {
                    strWhere.AppendFormat(" and (m.[TagID] ='{0}')", keyWord);
                }
                else
                {
                    strWhere.AppendFormat(" and (t.[tagName] like '%{0}%')", keyWord);
                }
            }
            table.WhereClause = strWhere.ToString();
            return this.mapDAL.PaginationReadTable(table);
        }

        /// <summary>
        ///  删除指定的地图操作
        /// </summary>
        /// <param name="tagID"></param>
        public string Delete(string tagID)
        {
            if (string.IsNullOrEmpty(tagID))
            {
                return "电子地图tagID不能为空";
            }
            try
            {
                if (this.mapDAL.Delete(tagID))
                {
                    return "True";
                }
                return "删除电子地图失败";
            }
            catch (Exception err) { return err.Message; }
        }

        /// <summary>
        /// 保存地图
        /// </summary>
        /// <param name="tagID"></param>
        /// <param name="action"></param>
        /// <param name="values"></param>
        public string Save(ref string tagID, string action, NameValueCollection values)
        {
            if (string.IsNullOrEmpty(values["TagID"]))
            {
                return "TagID参数不能为";
            }
            try
            {
                // Only "update" and "add" write anything; any other action writes nothing and
                // still returns "True".
                if (action == "update")
                {
                    tagID = this.mapDAL.Update(values);
                }
                else if (action == "add")
                {
                    // Adding refuses a TagID that already has a map row and returns a duplicate
                    // message instead.
                    if (mapDAL.Count(values["TagID"]) > 0)
                    {
                        return "重复录入";
                    }
                    tagID = this.mapDAL.Insert(values);
                }
                return "True";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        /// <summary>
        /// 对指定地图进行详细获取
        /// </summary>
        /// <param name="tagID"></param>
        public DataTable Read(string tagID)
        {
            return mapDAL.Read(tagID);
        }
        #endregion
    }
}
