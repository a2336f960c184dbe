/*
 * Looks up article states through the ArticleDAL from ClassFactory. It returns either a state's
 * name or the option string that WebUI.GetOption builds from the state table's StateID and
 * StateName columns.
 */
using System.Data;
using Obrobex.Function;
using Obrobex.DBUtility;
using ObneBex.SYS.DAL.Article;

namespace ObneBex.SYS.BLL.Article
{
    /// <summary>
    /// 文章状态业务逻辑
    /// </summary>
    public class StateBLL : BaseBLL 
    {
        /// <summary>
        /// 获得状态名
        /// </summary>
        public string GetStateName(string stateID)
        {
            if (string.IsNullOrEmpty(stateID))
            {
                return "";
            }
            return articleDAL.State.GetStateName(stateID);
        }

        /// <summary>
        /// 状态下拉菜单
        /// </summary>
        public string GetStateOption(string selectedID)
        {
            // A missing selection becomes "0", so the option builder always has a value to compare
            // each StateID with.
            if (string.IsNullOrEmpty(selectedID))
            {
                selectedID = "0";
            }
            return Obrobex.Function.WebUI.GetOption(selectedID, "StateID", "StateName", articleDAL.State.List().Select());
        }

        private ObneBex.SYS.DAL.Article.ArticleDAL articleDAL = ClassFactory.GetArticleDAL();
    }
}
