/*
 * Reads region lookup data: all countries ordered by ShortName, all provinces ordered by id, and
 * cities or areas optionally limited to one parent through the father column.
 */
using System.Data;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Region
{
    /// <summary>
    /// 地区管理
    /// </summary>
    public class RegionDAL : BaseDAL
    {
        #region 国家&&省&&市管理
        /// <summary>
        /// 得到国家表数据
        /// </summary>
        public DataTable GetCountry()
        {
            DataTable dt = DA.GetDataTable("select CountryID,ShortName,CnName from [C_Country] order by ShortName");
            return dt;
        }

        /// <summary>
        /// 得到省份表数据
        /// </summary>
        public DataTable GetProvince()
        {
            return DA.GetDataTable("select provinceID,province from [C_Province] order by provinceID");
          
        }

        /// <summary>
        /// 得到市表数据
        /// </summary>
        public DataTable GetCity(string provinceID)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Data.Common.DbParameter[] prams = new System.Data.Common.DbParameter[0];
            // Ordering by father groups cities under their province when every city is listed.
            string strSql = @"select [cityID],[city],[father] from [c_City] where father=@father order by father";
            // With no provinceID, the empty parameter array is kept and every city is returned;
            // otherwise only cities whose father equals provinceID.
            if (string.IsNullOrEmpty(provinceID))
            {
                strSql = "select [cityID],[city],[father] from [c_City]  order by father";
            }
            else
            {
                prams = new System.Data.Common.DbParameter[] { DA.CreateParameter("@father", "", provinceID) };
            }
            DataTable dt = DA.GetDataTable(strSql, prams);
            return dt;
        }

        /// <summary>
        /// 得到区县表数据
        /// </summary>
        public DataTable GetArea(string CityID)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Data.Common.DbParameter[] prams = new System.Data.Common.DbParameter[0];
            // Same pattern as GetCity: an empty CityID lists every area, otherwise only that
            // city's areas.
            string strSql = @"select [areaID],[area],[father] from [c_Area] where father=@father order by father";
            if (string.IsNullOrEmpty(CityID))
            {
                strSql = "select [areaID],[area],[father] from [c_Area] order by father";
            }
            else
            {
                prams = new System.Data.Common.DbParameter[] { DA.CreateParameter("@father", "", CityID) };
            }
            DataTable dt = DA.GetDataTable(strSql, prams);
            return dt;
        }
        #endregion


    }
}
