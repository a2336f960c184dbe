using System.Data;

using Obrobex.Function;
using Obrobex.DBUtility;

using ObneBex.Front.DAL;
using ObneBex.Front.DAL.Pic;

namespace ObneBex.Front.BLL.Pic
{
    /// <summary>
    /// PicBLL 的摘要说明
    /// </summary>
    public class PicBLL : BaseBLL
    {
        public PicBLL(ServiceBLL _serviceBLL)
            : base(_serviceBLL)
        {
            // The base class uses these as this class's table and key names.
            tbName = "P_GPic";
            pk = "GPID";
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="stateID"></param>
        /// <param name="keyWord"></param>
        /// <param name="sightsID"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string stateID,
            string keyWord, string sightsID,string orderBy)
        {
            // ShopID is added here, so results are limited to the current shop.
            return serviceDAL.PicDAL.ListPage(pageSize, pageIndex, stateID, keyWord, sightsID, ShopID,orderBy);
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="stateID"></param>
        /// <param name="keyWord"></param>
        /// <param name="sightsID"></param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string stateID,
            string keyWord, string sightsID)
        {
            // A null orderBy is passed through as is. The data layer decides the default order.
            return ListPage(pageSize, pageIndex, stateID, keyWord, sightsID,null);      
        }

        /// <summary>
        /// 图片列表
        /// </summary>
        /// <param name="topNum"></param>
        /// <returns></returns>
        public DataTable ListGTop(string topNum)
        { 
            return serviceDAL.PicDAL.ListGTop(ShopID, topNum);
        }

        /// <summary>
        /// 读取具体图片
        /// </summary>
        /// <param name="gpID"></param>
        /// <returns></returns>
        public DataTable ReadGPic(string gpID)
        {
            return serviceDAL.PicDAL.ReadGPic(gpID);
        }

        /// <summary>
        /// 图片列表
        /// </summary>
        /// <param name="gpID"></param>
        /// <returns></returns>
        public DataTable ListGPic(string gpID)
        {
            return serviceDAL.PicDAL.ListGPic(gpID);
        }


        /// <summary>
        /// 据标签ID列出图片
        /// </summary>
        /// <param name="tagID"></param>
        /// <param name="topNum"></param>
        /// <returns></returns>
        public DataTable ListTagPic(string tagID, string topNum)
        {
            return serviceDAL.PicDAL.ListTagPic(tagID, topNum);
        }
    }
}
