/*
 * Visa lookups that forward to serviceDAL.VisaDAL, with a CountryBLL created on first use for
 * country queries. The three name lookups skip the DAL and return an empty string when the ID is
 * null, empty or whitespace. List and ListTop share one DAL List call: List passes "10000" where
 * ListTop passes its topNum, and leaves the tag, area and state filters null. No method here
 * passes ShopID.
 */
using System.Data;
using System.Collections.Generic;
using Obrobex.DBUtility;

namespace ObneBex.Front.BLL.Visa
{
    public class VisaBLL : BaseBLL
    {
        /// <summary>
        /// Created on first access to Country and then reused for the life of this VisaBLL.
        /// </summary>
        CountryBLL _country = null;
        public VisaBLL(ServiceBLL serviceBLL) : base(serviceBLL) { }

        public CountryBLL Country
        {
            get 
            {
                if (_country == null)
                {
                    // Built from this instance's serviceBLL, so it sees the same shop entity and
                    // DAL set.
                    _country = new CountryBLL(serviceBLL);
                }
                return _country;
            }
        }

        /// <summary>
        /// 签证_分页
        /// </summary>
        /// <param name="pageSize">分页大小</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="CountryID">国家ID</param>
        /// <param name="TypeID">类型ID</param>
        /// <param name="keyWord">关键字</param>
        /// <param name="orderBy">排序字段，如"column DESC,column2 ASC"</param>
        public DataSet ListPage(string pageSize, string pageIndex, string CountryID, string TypeID, string keyWord, string orderBy)
        {
            // All six arguments go to the DAL in the same order; none is checked for blank values
            // here.
            return serviceDAL.VisaDAL.ListPage(pageSize, pageIndex, CountryID, TypeID, keyWord, orderBy);
        }

        /// <summary>
        /// 签证_读取
        /// </summary>
        /// <param name="VisaID">签证ID</param>
        /// <returns>实体表</returns>
        public DataTable Read(string VisaID)
        {
            return serviceDAL.VisaDAL.Read(VisaID);
        }

        /// <summary>
        /// 签证_根据国家和类型拼音读取
        /// </summary>
        /// <param name="CountryPinYin">国家拼音</param>
        /// <param name="TypePinYin">类型拼音</param>
        /// <returns>实体表</returns>
        public DataTable ReadByPinYin(string CountryPinYin, string TypePinYin)
        {
            return serviceDAL.VisaDAL.ReadByPinYin(CountryPinYin, TypePinYin);
        }

        /// <summary>
        /// 签证_地区列表
        /// </summary>
        /// <returns>地区列表</returns>
        public DataTable AreaList()
        {
            return serviceDAL.VisaDAL.AreaList();
        }

        /// <summary>
        /// 签证_类型列表
        /// </summary>
        /// <returns>类型列表</returns>
        public DataTable TypeList()
        {
            return serviceDAL.VisaDAL.TypeList();
        }

        /// <summary>
        /// 签证对象列表
        /// </summary>
        /// <param name="VisaID">签证ID</param>
        /// <returns>签证对象列表 的数据表</returns>
        public DataTable IdentityList(string VisaID)
        {
            return serviceDAL.VisaDAL.IdentityList(VisaID);
        }

        /// <summary>
        /// 签证_类型名
        /// </summary>
        /// <param name="typeID">签证类型ID</param>
        /// <returns>返回签证类型名</returns>
        public string GetTypeName(string typeID)
        {
            // Whitespace-only IDs count as missing here, whereas CountryBLL.GetCountryName checks
            // only for null or empty.
            if (!string.IsNullOrWhiteSpace(typeID))
            {
                return serviceDAL.VisaDAL.GetTypeName(typeID); 
            }
            return "";
        }

        /// <summary>
        /// 签证_地区_返回签证的地区名
        /// </summary>
        /// <param name="AreaID">地区ID</param>
        /// <returns>返回签证的地区名</returns>
        public string GetAreaName(string AreaID)
        {
            if (!string.IsNullOrWhiteSpace(AreaID))
            {
                return serviceDAL.VisaDAL.GetAreaName(AreaID);
            }
            return "";
        }

        /// <summary>
        /// 签证_签发地_返回签证的签发地名
        /// </summary>
        /// <param name="AuditionID">签发地ID</param>
        /// <returns>返回签证的签发地名</returns>
        public string GetAuditionName(string AuditionID)
        {
            if (!string.IsNullOrWhiteSpace(AuditionID))
            {
                return serviceDAL.VisaDAL.GetAuditionName(AuditionID); 
            }
            return "";
        }

        /// <summary>
        /// 国家类型签证列表
        /// </summary>
        /// <param name="CountryID">国家ID</param>
        /// <param name="TypeID">类型ID</param>
        /// <returns>国家类型签证列表</returns>
        public DataTable List(string CountryID, string TypeID)
        {
            // Same DAL call as ListTop, with "10000" in the topNum position and no tag, area or
            // state filter.
            return serviceDAL.VisaDAL.List("10000", CountryID, TypeID, null, null, null);
        }

        /// <summary>
        /// Top签证列表
        /// </summary>
        /// <param name="topNum">前几条</param>
        /// <param name="CountryID">国家ID</param>
        /// <param name="TypeID">类型ID</param>
        /// <returns>Top签证列表</returns>
        public DataTable ListTop(string topNum, string CountryID, string TypeID, string tagID = null, string areaID = null, string stateID = null)
        {
            // The optional filters default to null, so ListTop("5", c, t) passes "5" as the top
            // count with only country and type set.
            return serviceDAL.VisaDAL.List(topNum, CountryID, TypeID, tagID, areaID, stateID);
        }


    }
}
