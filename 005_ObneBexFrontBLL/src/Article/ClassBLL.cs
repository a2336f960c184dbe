/*
 * Gives front-end access to article classes, scoped to the current shop through BaseBLL's ShopID
 * and serviceDAL.
 */
using System.Data;

namespace ObneBex.Front.BLL.Article
{
    /// <summary>
    /// 文章分类
    /// </summary>
    public class ClassBLL : BaseBLL
    {
        public ClassBLL(ServiceBLL _serviceBLL)
            : base(_serviceBLL)
        {
            tbName = "A_Class";
            pk = "ClassID";
        }

        public DataTable Read(string classID)
        {
            return serviceDAL.ArticleDAL.Class.Read(classID);
        }

        /// <summary>
        /// 按拼音取本站点的分类
        /// </summary>
        public DataRow[] ReadByPinYin(string pinYin)
        {
            // Null becomes empty and single quotes are doubled so the value stays one
            // DataTable.Select string literal; no match returns an empty array.
            return serviceDAL.ArticleDAL.Class.List(ShopID).Select("PinYin='" + (pinYin ?? "").Replace("'", "''") + "'");
        }
    }
}
