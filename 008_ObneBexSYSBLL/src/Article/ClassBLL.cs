/*
 * Builds article-category data for the current shop on top of the article data layer. It looks up
 * category names, lists and reads categories, renders the category tree as indented HTML option
 * elements, and deletes or saves categories. Every call goes through the one articleDAL created
 * with the object, and most lists are scoped by the ShopID inherited from BaseBLL. Save clears the
 * cached "A_Class" static table after each insert or update so that later reads see the change.
 * Delete and Save return status strings, where "True" means success and anything else is a message
 * to show.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Specialized;
using Obrobex.DBUtility;
using ObneBex.SYS.Config;

namespace ObneBex.SYS.BLL.Article
{
    //文章分类
    public class ClassBLL : BaseBLL
    {
        private ObneBex.SYS.DAL.Article.ArticleDAL articleDAL = ClassFactory.GetArticleDAL();

        /// <summary>
        /// 取相应的文章classID名称
        /// </summary>
        /// <param name="classID"></param>
        /// <returns></returns>
        public string GetCName(string classID)
        {
            // A null or empty ID returns an empty name without a data-layer call.
            if (string.IsNullOrEmpty(classID))
            {
                return "";
            }
            return articleDAL.Class.GetCName(classID);
        }

        /// <summary>
        /// 分类选项-作为select选项进行读出
        /// </summary>
        /// <param name="selectedID"></param>
        /// <returns></returns>
        public string GetClassOption(string selectedID)
        {
            // Starts the tree walk at parent "0" with depth 0, so the whole shop tree is rendered.
            return GetClassOption("0", 0, selectedID);
        }

        /// <summary>
        /// 分类选项-作为select选项进行读出
        /// </summary>
        /// <param name="topClassID">上级ID</param>
        /// <param name="Layer">共级层</param>
        /// <param name="selectedID">选中的ID</param>
        /// <returns></returns>
        public string GetClassOption(string topClassID, int Layer, string selectedID)
        {
            // Children of topClassID are queried once per visited node, so a tree of N categories
            // costs N+1 queries.
            DataRow[] dr = articleDAL.Class.ListChild(ShopID, topClassID).Select();
            StringBuilder optionBuilder = new StringBuilder();
            // A call entered with Layer 11 emits nothing, so at most eleven levels (Layer 0
            // through 10 on entry) are rendered.
            if (dr.Length > 0 && Layer <= 10)
            {
                // Layer is raised before the loop, so each row is indented by Layer-1 full-width
                // spaces: rows from the first call (entered at 0) get none, and their children get
                // one.
                Layer++;
                string strempt;
                string cID;
                int n;
                foreach (DataRow mydr in dr)
                {
                    strempt = string.Empty;
                    cID = ReadTableField.GetString(mydr["ClassID"]);
                    for (n = 1; n < Layer; n++)
                    {
                        strempt += "　";
                    }
                    if (selectedID == cID)//'如果列表当前行的ID等于被选中的ID
                    {
                        optionBuilder.AppendFormat("<option value=\"{0}\" selected=\"selected\">{1}┗ {2}</option>", cID, strempt, mydr["CName"]);
                    }
                    else
                    {
                        optionBuilder.AppendFormat("<option value=\"{0}\">{1}┗ {2}</option>", cID, strempt, mydr["CName"]);
                    }

                    // The subtree is appended right after its parent's option, which gives
                    // depth-first order in the dropdown.
                    optionBuilder.Append(GetClassOption(ReadTableField.GetString(mydr["ClassID"]), Layer, selectedID));
                }
            }
            return optionBuilder.ToString();
        }

        /// <summary>
        /// 返回topClassID下的子类,按orderid倒序
        /// </summary>
        /// <param name="topClassID"></param>
        /// <returns></returns>
        public DataTable ListChild(string topClassID)
        {
            return articleDAL.Class.ListChild(ShopID, topClassID, "orderid desc");
        }

        /// <summary>
        /// 通过ClassID读出属性
        /// </summary>
        /// <param name="classID"></param>
        /// <returns></returns>
        public DataTable Read(string classID)
        {
            return articleDAL.Class.Read(classID);
        }

        /// <summary>
        /// 读出列表
        /// </summary>
        /// <returns></returns>
        public DataTable List()
        {
            return articleDAL.Class.List(ShopID);
        }

        /// <summary>
        /// 读出列表
        /// </summary>
        /// <returns></returns>
        public DataTable MainList()
        {
            // Passes the fixed shop ID "1" rather than this instance's ShopID.
            return articleDAL.Class.List("1");//占时取默认商家。
        }

        /// <summary>
        /// 删除一个文章分类
        /// </summary>
        /// <param name="classID"></param>
        /// <returns></returns>
        public string Delete(string classID)
        {
            if (string.IsNullOrEmpty(classID))
            {
                return "文章classID不能为空";
            }
            try
            {
                // Zero deleted rows is reported as a message rather than an error, and data-layer
                // exceptions come back as their message text.
                if (articleDAL.Class.Delete(classID) > 0)
                {
                    return "True";
                }
                else
                {
                    return "删除0条记录";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 更新及创建
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string Save(ref string classID, NameValueCollection values)
        {
            // ClassID and CName must both be present, and the message echoes the values received.
            if (string.IsNullOrEmpty(values["ClassID"]) || string.IsNullOrEmpty(values["CName"]))
            {
                return "classID/CName参数不能为 classID=" + values["ClassID"] + " CName=" + values["CName"];
            }

            // The work is done on a copy, so the OrderID default and ShopID added below do not
            // change the caller's collection.
            NameValueCollection nv = new NameValueCollection(values);
            classID = nv["classID"];

            //OrderID...
            nv["OrderID"] = string.IsNullOrEmpty(values["OrderID"]) ? "0" : values["OrderID"];
            // "0" marks a new category, and the ID from Insert or Update is handed back through
            // the ref parameter. Neither call is wrapped in a try, so their exceptions reach the
            // caller.
            if ("0" == classID)
            {
                //新建
                nv["ShopID"] = this.ShopID;
                classID = articleDAL.Class.Insert(nv);
            }
            else
            {
                //更新
                classID = articleDAL.Class.Update(nv);
            }

            //清除缓存
            ServiceBLL.ItemBLL.ClearStaticTable("A_Class");
            return "True";
        }


    }//@
}
