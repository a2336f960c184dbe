/*
 * Reads article classes from A_Class with parameterized queries: one class by ID, all classes of a
 * shop, or a class's ancestors through the database function f_a_ClassFather filtered to the shop.
 */
using System.Data;

namespace ObneBex.Front.DAL.Article
{
    /// <summary>
    /// 文章分类(A_Class)
    /// </summary>
    public class ClassDAL : BaseDAL
    {
        /// <summary>
        /// 获取父级列表(本站点的)，越靠近上级越在前
        /// </summary>
        public DataTable ListParents(string classID, string shopID)
        {
            if (string.IsNullOrEmpty(classID))
            {
                // A null or empty ID becomes -1 so the function still receives a value; the rows
                // returned are whatever f_a_ClassFather yields for -1 within the shop.
                classID = "-1";
            }
            string strSql = "select * from f_a_ClassFather(@ClassID,8) where ShopID=@ShopID";
            return DA.GetDataTable(strSql, DA.CreateParameter("@ClassID", "", classID), DA.CreateParameter("@ShopID", "", shopID));
        }

        /// <summary>
        /// 得到分类
        /// </summary>
        public DataTable Read(string classID)
        {
            return DA.GetDataTable("select * from A_Class where ClassID=@ClassID", DA.CreateParameter("@ClassID", "", classID));
        }

        /// <summary>
        /// 站点的全部分类
        /// </summary>
        public DataTable List(string shopID)
        {
            return DA.GetDataTable("select * from A_Class where ShopID=@ShopID order by OrderID desc,ClassID", DA.CreateParameter("@ShopID", "", shopID));
        }
    }
}
