/*
 * Data access for the A_Class category table. It reads single rows, lists a shop's classes or the
 * children of a parent class, and walks up the parent chain through the f_a_ClassFather function.
 * It also looks up a display name and inserts, updates and deletes rows. Every listing goes
 * through the private List, which adds a parameterized predicate for each non-empty filter. List
 * accepts a caller's ORDER BY only when IsOrderByList approves it. Insert and Update share the
 * parameters GetDbParameter builds from a NameValueCollection keyed by column name.
 */
using System.Data;
using System.Collections.Generic;
using System.Collections.Specialized;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Article
{
    public class ClassDAL : BaseDAL
    {
        /// <summary>
        /// 获取父级列表，返回的列表，越靠近上级越在前
        /// </summary>
        /// <param name="classID"></param>
        /// <returns></returns>
        public DataTable ListParents(string classID)
        {
            // An empty id is replaced with -1 so the function call always receives a value.
            if (string.IsNullOrEmpty(classID))
            {
                classID = "-1";
            }
            string strSql = "select * from f_a_ClassFather(@ClassID,8)";
            System.Data.Common.DbParameter[] prams ={
                DA.CreateParameter("@ClassID", "", classID)
            };
            DataTable dt=DA.GetDataTable(strSql, prams);
            return dt;
        }

        /// <summary>
        /// 得到分类表
        /// </summary>
        public DataTable Read(string classID)
        {

            string strSql = "select * from A_Class where classid=@ClassID";
            System.Data.Common.DbParameter[] prams ={
                DA.CreateParameter("@ClassID", "", classID)
            };

            DataTable dt = DA.GetDataTable(strSql, prams);

            return dt;
        }

        /// <summary>
        /// 得到控制类下一级列表
        /// </summary>
        public DataTable ListChild(string shopID,string topClassID)
        {
            // A null orderBy falls through to List's default order.
            return ListChild(shopID,topClassID, null);
        }

        /// <summary>
        /// 得到次级分类列表
        /// </summary>
        /// <param name="shopID"></param>
        /// <param name="topClassID"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataTable ListChild(string shopID, string topClassID, string orderBy)
        {
            // A null classID leaves only the shop and parent filters, so the result is the direct
            // children of topClassID.
            return List(shopID,null,topClassID,orderBy);
        }

        /// <summary>
        /// 得到分类列表
        /// </summary>
        private DataTable List(string shopID,string classID,string topClassID,string orderBy)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            List<System.Data.Common.DbParameter> prams = new List<System.Data.Common.DbParameter>();
            // 1=1 lets each optional clause start with " and "; with every filter empty, all rows
            // of A_Class are returned.
            sb.Append(" select * from A_Class "); 
            sb.Append("where 1=1");
            if (!string.IsNullOrEmpty(shopID))
            {
                sb.Append(" and ([shopID]=@shopID)");
                prams.Add(DA.CreateParameter("@shopID", "", shopID));
            }
            if (!string.IsNullOrEmpty(classID))
            {
                sb.Append(" and ([ClassID]=@ClassID)");
                prams.Add(DA.CreateParameter("@ClassID", "", classID));
            }
            if (!string.IsNullOrEmpty(topClassID))
            {
                sb.Append(" and ([topClassID]=@topClassID)");
                prams.Add(DA.CreateParameter("@topClassID", "", topClassID));
            }
            // orderBy is inserted into the SQL text, so it is used only when IsOrderByList accepts
            // it. Anything else, blank included, falls back to orderID descending, then classID.
            if (!string.IsNullOrWhiteSpace(orderBy) && IsOrderByList(orderBy))
            {
                sb.AppendFormat(" order by {0}",orderBy);
            }
            else
            {
                sb.AppendFormat(" order by orderID desc,classID");
            }
            DataTable dt = DA.GetDataTable(sb.ToString(), prams.ToArray());
            return dt;
        }

        /// <summary>
        /// 判断排序串是否仅由列名及asc/desc组成
        /// </summary>
        private static bool IsOrderByList(string orderBy)
        {
            // One sort item is an optional name-and-dot prefix, a column of word characters
            // (optionally in brackets) and an optional asc or desc. The full pattern allows only a
            // comma-separated list of such items, so "a.OrderID desc, [CName]" passes while
            // "len(CName)" fails on the parentheses.
            const string column = @"(\[?\w+\]?\.)?\[?\w+\]?(\s+(asc|desc))?";
            return System.Text.RegularExpressions.Regex.IsMatch(orderBy,
                @"^\s*" + column + @"(\s*,\s*" + column + @")*\s*$",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 得到分类列表
        /// </summary>
        public DataTable List(string shopID)
        {
            // Empty classID, topClassID and orderBy skip those filters and use the default order.
            return List(shopID,"","","");
        }

        /// <summary>
        /// 获取类名称
        /// </summary>
        public string GetCName(string classID)
        {
            if (string.IsNullOrEmpty(classID))
            {
                return "";
            }
            // Reads from the table returned by StaticTables.GetSTable instead of querying A_Class.
            // classID is compared unquoted in the DataTable.Select expression, so a numeric id is
            // expected.
            DataRow[] dr = StaticTables.GetSTable("A_Class").Select(string.Format("classID={0}", classID));
            return ReadTableField.GetStringT1Row(dr, "CName");
        }

        /// <summary>
        /// 插入一个分类
        /// </summary>
        public string Insert(NameValueCollection values)
        {
            // The trailing select @@IDENTITY returns the identity value created by the insert,
            // handed back as text.
            string strSql=@"INSERT INTO [A_Class]([PinYin],[CName],[keywords],[description],[TopClassID],[OrderID],[title],[ClassTemplate],[ContentTemplate],[ShopID],[MainClassID])VALUES(@PinYin,@CName,@keywords,@description,@TopClassID,@OrderID,@title,@ClassTemplate,@ContentTemplate,@ShopID,@MainClassID);select @@IDENTITY";

            
            string id =DA.ExecuteScalar(strSql,GetDbParameter(values)).ToString();
            return id;
        }

        /// <summary>
        /// 更新一个分类
        /// </summary>
        public string Update(NameValueCollection values)
        {
            // The trailing select @ClassID echoes the caller's id, so Update returns an id just as
            // Insert does. ShopID is not among the SET columns, so an update leaves a class's shop
            // unchanged.
            string strSql = @"UPDATE [A_Class] SET [PinYin] = @PinYin,[CName] = @CName,[keywords] = @keywords,[description] = @description,[TopClassID] = @TopClassID,[OrderID] = @OrderID,[title] = @title,[ClassTemplate] = @ClassTemplate,[ContentTemplate] =@ContentTemplate,[MainClassID] = @MainClassID WHERE [ClassID] = @ClassID;select @ClassID";

            return DA.ExecuteScalar(strSql, GetDbParameter(values)).ToString();
        }
        /// <summary>
        /// 返回参数Model
        /// </summary>
        private System.Data.Common.DbParameter[] GetDbParameter(NameValueCollection values)
        {
            // One array serves both statements, so it holds every key either one uses, including
            // ClassID, which only Update references. A key missing from values is passed to
            // CreateParameter as null.
            System.Data.Common.DbParameter[] parameters = {
                    DA.CreateParameter("@ClassID", "", values["ClassID"]),
                    DA.CreateParameter("@PinYin", "", values["PinYin"]),
                    DA.CreateParameter("@CName", "", values["CName"]),
                    DA.CreateParameter("@keywords", "", values["keywords"]),
                    DA.CreateParameter("@description", "", values["description"]),
                    DA.CreateParameter("@TopClassID", "", values["TopClassID"]),
                    DA.CreateParameter("@OrderID", "", values["OrderID"]),
                    DA.CreateParameter("@title", "", values["title"]),
                    DA.CreateParameter("@ClassTemplate", "", values["ClassTemplate"]),
                    DA.CreateParameter("@ContentTemplate", "", values["ContentTemplate"]),
                    DA.CreateParameter("@ShopID", "", values["ShopID"]),
                    DA.CreateParameter("@MainClassID", "", values["MainClassID"]),
                    DA.CreateParameter("@SimHash", "", values["SimHash"]),
                    DA.CreateParameter("@Similarity", "", values["Similarity"])
                    };
            return parameters;
        }
        /// <summary>
        /// 删除分类表中的一行
        /// </summary>
        public int Delete(string classID)
        {
            // Removes only this A_Class row; classes whose TopClassID points at it are not touched
            // by this statement.
            string strSql = "delete from [A_Class] where classID=@ClassID";
            System.Data.Common.DbParameter[] prams ={
                DA.CreateParameter("@ClassID", "", classID)
            };
            return DA.ExecuteCommand(strSql, prams);
        }
    }
}
