/*
 * Visa country lookups that forward to serviceDAL.VisaDAL.Country: a name by ID, tags, reads by
 * ID, pinyin, name or tag set, and plain or paged lists. Unlike the shop classes, it sets no
 * tbName or pk and passes no ShopID, so results are not limited to the current shop.
 * VisaBLL.Country creates one instance on first use and reuses it.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Obrobex.DBUtility;

namespace ObneBex.Front.BLL.Visa
{
    public class CountryBLL : BaseBLL
    {
        public CountryBLL(ServiceBLL serviceBLL) : base(serviceBLL) { }

        /// <summary>
        /// 签证_国家_返回签证的国家名
        /// </summary>
        /// <param name="countryID">国家ID</param>
        /// <returns>返回签证的国家名</returns>
        public string GetCountryName(string countryID)
        {
            // A null or empty ID returns an empty name without a query; a whitespace-only ID still
            // goes to the DAL.
            if (string.IsNullOrEmpty(countryID))
            {
                return "";
            }
            return serviceDAL.VisaDAL.Country.GetCountryName(countryID);
        }

        /// <summary>
        /// 签证_国家_标签列表
        /// </summary>
        /// <param name="countryID">国家ID</param>
        /// <returns>标签列表</returns>
        public DataTable ListTag(string countryID)
        {
            return serviceDAL.VisaDAL.Country.ListTag(countryID);
        }

        /// <summary>
        /// 签证_国家_读取
        /// </summary>
        /// <param name="CountryID">国家ID</param>
        /// <returns>实体表</returns>
        public DataTable Read(string CountryID)
        {
            return serviceDAL.VisaDAL.Country.Read(CountryID);
        }

        /// <summary>
        /// 签证_国家_根据国家拼音读取
        /// </summary>
        /// <param name="PinYin">拼音</param>
        /// <returns>实体表</returns>
        public DataTable ReadByPinYin(string PinYin)
        {
            return serviceDAL.VisaDAL.Country.ReadByPinYin(PinYin);
        }

        /// <summary>
        /// 签证_国家_根据国家名读取
        /// </summary>
        /// <param name="CountryName">国家名</param>
        /// <returns>实体表</returns>
        public DataTable ReadByName(string CountryName)
        {
            return serviceDAL.VisaDAL.Country.ReadByName(CountryName);
        }

        /// <summary>
        /// 获取国家含有的tag标签
        /// </summary>
        /// <param name="CountryID">国家ID</param>
        /// <returns>国家含有tag标签的所有信息</returns>
        public DataTable GetCountryTag(String CountryID)
        {
            // A blank ID is replaced by "0", so the DAL always receives some text.
            if (string.IsNullOrWhiteSpace(CountryID))
            {
                CountryID = "0";
            }
            return serviceDAL.VisaDAL.Country.GetCountryTag(CountryID);
        }

        /// <summary>
        /// 根据一组国家的sID读取
        /// </summary>
        /// <param name="tagIDs">"1,2,3"格式的类型ID</param>
        public DataTable ReadByTag(string tagIDs)
        {
            // Same rule for the comma list: blank input becomes "0", while a list such as "1,2,3"
            // passes through unchanged.
            if (string.IsNullOrWhiteSpace(tagIDs))
            {
                tagIDs = "0";
            }
            return serviceDAL.VisaDAL.Country.ReadByTag(tagIDs);
        }

        /// <summary>
        /// 签证_国家_列表
        /// </summary>
        /// <param name="AreaID">地区ID</param>
        /// <param name="keyWord">关键字</param>
        public DataTable List(string AreaID, string keyWord)
        {
            // AreaID and keyWord pass through as given, with no blank check.
            return serviceDAL.VisaDAL.Country.List(AreaID, keyWord);
        }

        /// <summary>
        /// 签证_国家_列表分页
        /// </summary>
        /// <param name="pageSize">分页大小</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="AreaID">地区ID</param>
        /// <param name="keyWord">关键字</param>
        public DataSet ListPage(string pageSize, string pageIndex, string AreaID, string keyWord)
        {
            // Paging values are forwarded as strings, unchecked.
            return serviceDAL.VisaDAL.Country.ListPage(pageSize, pageIndex, AreaID, keyWord);
        }

    }
}
