/*
 * Turns region reference data (countries, provinces, cities and areas) from the region data layer
 * into HTML option lists and JSON strings. Each option builder reads a table, marks the row whose
 * ID equals the given selection, and returns the concatenated options. Each Json method serializes
 * a table through WebUI.ToJson. RegionOutJsn combines the four JSON lists into one object, so
 * every call to it runs four queries.
 */
using System.Text;
using System.Data;
using ObneBex.SYS.DAL;
using ObneBex.SYS.DAL.Region;
using Obrobex.DBUtility;
using ReadTableField = Obrobex.DBUtility.ReadTableField;
using Obrobex.Function;

namespace ObneBex.SYS.BLL.Region
{
    /// <summary>
    /// 区域行政
    /// </summary>
    public class RegionBLL : BaseBLL
    {
        private BaseDAL basedata = ClassFactory.GetBaseDAL();
        private RegionDAL regionDAL = ClassFactory.GetRegionDAL();

        #region Country

        /// <summary>
        /// 读出国家options菜单
        /// </summary>
        /// <param name="selectid"></param> 
        /// <returns></returns> 
        public string GetCountryOption(int selectid)
        {
            // The country selection compares integers, so a selectid of 0 marks nothing unless a
            // country has CountryID 0.
            StringBuilder strB = new StringBuilder();
            DataTable dt = GetCountry();

            int tiD = 0;
            string tiName = "";
            string enName = "";
            foreach (DataRow dr in dt.Rows)
            {
                tiD = ReadTableField.GetInt(dr["CountryID"]);
                // The option text is "ShortName-CnName", joined by a hyphen.
                tiName = ReadTableField.GetString(dr["ShortName"]);
                enName = ReadTableField.GetString(dr["CnName"]);
                if (tiD == selectid)
                    strB.Append(string.Format("<option value=\"{0}\" selected=\"selected\">{1}-{2}</option>",
                        tiD, tiName, enName));
                else
                    strB.Append(string.Format("<option value=\"{0}\">{1}-{2}</option>",
                        tiD, tiName, enName));
            }
            return strB.ToString();
        }

        /// <summary>
        /// 国家json
        /// </summary>
        /// <returns></returns>
        public string GetCountryJson()
        {
            return WebUI.ToJson(GetCountry());
        }

        /// <summary>
        /// Both country outputs read through this method, so the option list and the JSON come from
        /// the same query.
        /// </summary>
        public DataTable GetCountry()
        {
            return regionDAL.GetCountry();
        }
        #endregion

        #region province

        /// <summary>
        /// 读出省份options菜单
        /// </summary>
        /// <param name="selectid"></param> 
        /// <returns></returns> 
        public string GetProvinceOption(string selectid)
        {
            StringBuilder strB = new StringBuilder();
            DataTable dt = regionDAL.GetProvince();

            string tiD = "";
            string tiName = ""; 
            foreach (DataRow dr in dt.Rows)
            {
                tiD = ReadTableField.GetString(dr["provinceID"]);
                tiName = ReadTableField.GetString(dr["province"]); 
                // IDs are compared as strings, so "05" does not select a row whose provinceID
                // reads "5".
                if (tiD == selectid)
                    strB.Append(string.Format("<option value=\"{0}\" selected=\"selected\">{1}</option>",
                        tiD, tiName));
                else
                    strB.Append(string.Format("<option value=\"{0}\">{1}</option>",
                        tiD, tiName));
            }
            return strB.ToString();
        }

        /// <summary>
        /// 读出省份json
        /// </summary>
        /// <returns></returns> 
        public string GetProvinceJson()
        {
            DataTable dt = regionDAL.GetProvince();
            return WebUI.ToJson(dt);
        }

        #endregion

        #region city

        /// <summary>
        /// 读出城市options菜单
        /// </summary>
        /// <param name="selectid"></param> 
        /// <returns></returns> 
        public string GetCityOption(string provinceID, string selectid)
        {
            StringBuilder strB = new StringBuilder();
            // Only the cities of the given provinceID are listed, and the selection matches on the
            // cityID text.
            DataTable dt = regionDAL.GetCity(provinceID);

            string tiD = "";
            string tiName = "";
            foreach (DataRow dr in dt.Rows)
            {
                tiD = ReadTableField.GetString(dr["cityID"]);
                tiName = ReadTableField.GetString(dr["city"]);
                if (tiD == selectid)
                    strB.Append(string.Format("<option value=\"{0}\" selected=\"selected\">{1}</option>",
                        tiD, tiName));
                else
                    strB.Append(string.Format("<option value=\"{0}\">{1}</option>",
                        tiD, tiName));
            }
            return strB.ToString();
        }

        /// <summary>
        /// 城市json
        /// </summary>
        /// <returns></returns>
        public string GetCityJson()
        {
            // The cast binds the null to the string parameter, so GetCity receives no province
            // value.
            DataTable dt = regionDAL.GetCity((string)null);
            return WebUI.ToJson(dt);
        }
        #endregion

        #region area

        /// <summary>
        /// 读出区域options菜单
        /// </summary>
        /// <param name="selectid"></param> 
        /// <returns></returns> 
        public string GetAreaOption(string CityID, string selectid)
        {
            StringBuilder strB = new StringBuilder();
            // Only the areas of the given CityID are listed, and the selection matches on the
            // areaID text.
            DataTable dt = regionDAL.GetArea(CityID);
            string tiD = "";
            string tiName = ""; 
            foreach (DataRow dr in dt.Rows)
            {
                tiD = ReadTableField.GetString(dr["areaID"]);
                tiName = ReadTableField.GetString(dr["area"]); 
                if (tiD == selectid)
                    strB.Append(string.Format("<option value=\"{0}\" selected=\"selected\">{1}</option>",
                        tiD, tiName));
                else
                    strB.Append(string.Format("<option value=\"{0}\">{1}</option>",
                         tiD, tiName));
            }
            return strB.ToString();
        }

        /// <summary>
        /// 读出区域json
        /// </summary>
        /// <returns></returns> 
        public string GetAreaJson()
        {
            // As with cities, the cast passes a null string, so GetArea receives no city value.
            DataTable dt = regionDAL.GetArea((string)null);
            return WebUI.ToJson(dt);
        }
        #endregion
        /// <summary>
        /// 读出行政区域Json串
        /// </summary>
        /// <returns></returns>
        public string RegionOutJsn()
        {
            // The output shape is {"country":…,"province":…,"city":…,"area":…}. Each value is the
            // raw string from the matching Json method, with no extra quoting or escaping.
            StringBuilder strB = new StringBuilder();
            strB.Append("{");
            strB.Append("\"country\":");
            strB.Append(GetCountryJson());
            strB.Append(",\"province\":");
            strB.Append(GetProvinceJson());
            strB.Append(",\"city\":");
            strB.Append(GetCityJson());
            strB.Append(",\"area\":");
            strB.Append(GetAreaJson());
            strB.Append("}");
            return strB.ToString();
        }
    }
}
