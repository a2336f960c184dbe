/*
 * Passes analysis requests for the current shop straight to AnalysisDAL, adding only small input
 * defaults. List and Save scope their work by the inherited ShopID. The search-keyword paging
 * methods take their filters from the caller, and ListPageSearch takes the shop explicitly. Other
 * business classes call Save to record activity, as GuestBookBLL does after deleting a message.
 */
using System.Data;
using System.Collections.Specialized;
using ObneBex.SYS.DAL.Analysis;
namespace ObneBex.SYS.BLL.Analysis
{
    public class AnalysisBLL : BaseBLL
    {
        ObneBex.SYS.DAL.Analysis.AnalysisDAL analysisDAL = new ObneBex.SYS.DAL.Analysis.AnalysisDAL();

        /// <summary>
        /// Sets the table name and key field used by the base class, and keeps the given ServiceBLL
        /// so this instance shares the caller's service graph.
        /// </summary>
        public AnalysisBLL(ServiceBLL serviceBLL)
        {
            this.tbName = "AS_Analysis";
            this.pk = "SiteID";
            this.ServiceBLL = serviceBLL;
        }

        /// <summary>
        /// 读列表
        /// </summary>
        public DataTable List(string startDate, string endDate)
        {
            return analysisDAL.List(this.ShopID, startDate, endDate);
        }

        /// <summary>
        /// 栏目列表
        /// </summary>
        public DataTable CategoryList()
        {
            return analysisDAL.CategoryList();
        }
        /// <summary>
        /// 类型列表
        /// </summary>
        public DataTable TypeList()
        {
            return analysisDAL.TypeList();
        }
        /// <summary>
        /// 统计保存 新增或更新方法
        /// </summary>
        public int Save(string typeCode, string CategoryCode)
        {
            // Records one statistic under the current shop. The DAL decides whether to insert or
            // update, and its int result is passed back unchanged.
            return analysisDAL.Save(this.ShopID, typeCode, CategoryCode);
        }

        /// <summary>
        /// 分页查询 搜索词汇统计
        /// </summary>
        public DataSet ListPageSearchNum(string pageSize, string pageIndex, string keyWord)
        {
            return analysisDAL.ListPageSearchNum(pageSize, pageIndex, keyWord);
        }
        /// <summary>
        /// 删除搜索词汇统计
        /// </summary>
        public string DeleteSearchNum(string SearchKeyID)
        {
            // A blank or whitespace id becomes "0", so the DAL receives a numeric string instead
            // of null or empty.
            if (string.IsNullOrWhiteSpace(SearchKeyID))
            {
                SearchKeyID = "0";
            }
            return analysisDAL.DeleteSearchNum(SearchKeyID);
        }
        public string UpdateSearchGoToUrl(NameValueCollection values)
        {
            // Both keys are read from the posted collection. GoToUrl is passed on as given, even
            // when it is missing.
            string SearchKeyID = values["SearchKeyID"];
            string GoToUrl = values["GoToUrl"];
            if (string.IsNullOrWhiteSpace(SearchKeyID))
            {
                SearchKeyID = "0";
            }
            return analysisDAL.UpdateSearchGoToUrl(SearchKeyID, GoToUrl);
        }

        public DataSet ListPageSearch(string pageSize, string pageIndex, string shopID, string SearchKey, string keyWord)
        {
            return analysisDAL.ListPageSearch(pageSize, pageIndex, shopID, SearchKey, keyWord);
        }

        /// <summary>
        /// 分页查询 搜索词汇统计
        /// </summary>
        public DataSet ListPageSearchNumDate(string pageSize, string pageIndex, string keyWord, string goDate, string toDate, string IsTag)
        {
            return analysisDAL.ListPageSearchNumDate(pageSize, pageIndex, keyWord, goDate, toDate, IsTag);
        }
    }
}
