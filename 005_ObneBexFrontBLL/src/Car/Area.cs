/*
 * Represents an area within a country and reads the "area" array of a status-"1" JSON response in
 * two forms. One form is HTML option tags that carry the country code in an sCountry attribute.
 * The other is a list of Area objects sorted by sSort through BaseEntity.CompareTo. Parsing and
 * error logging are handled by GetJsonArrayCollectionByName.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Json;

namespace ObneBex.Front.BLL.Car
{
    /// <summary>
    /// 地区
    /// </summary>
    public class Area : BaseEntity
    {
        /// <summary>
        /// 默认地区 1是默认
        /// </summary>
        public int isDefault { get; set; }

        /// <summary>
        /// 地区代码
        /// </summary>
        public String sVal { get; set; }

        /// <summary>
        /// 国家代码
        /// </summary>
        public String sCountry { get; set; }
        
        /// <summary>
        /// 地区文本，如：悉尼，北京
        /// </summary>
        public String sTxt { get; set; }

        /// <summary>
        /// 根据标准输出json数据生成Option选项
        /// </summary>
        /// <param name="json">地区的json数据</param>
        /// <param name="selectOption">被选中的地区sval</param>
        /// <returns>option字符串</returns>
        public static string GetOptionStr(string json, String selectOption = "")
        {
            var str = new StringBuilder();
            JsonArrayCollection countryList = GetJsonArrayCollectionByName(json, "area");

            // Placeholders: 0 sVal, 1 sTxt, 2 sCountry, 3 the selected attribute or nothing.
            String optionStr = "<option value=\"{0}\" sCountry=\"{2}\" {3}>{1}</option>";
            String selectHTML = "selected=\"selected\"";
            foreach (JsonObjectCollection country in countryList)
            {
                // Without selectOption, the entry whose isDefault text is "0" is selected; with
                // it, the entry whose sVal matches exactly.
                if (String.IsNullOrWhiteSpace(selectOption))
                {
                    str.AppendFormat(optionStr, country["sVal"].String(), country["sTxt"].String(), country["sCountry"].String(), country["isDefault"].String() == "0" ? selectHTML : "");
                }
                else
                {
                    str.AppendFormat(optionStr, country["sVal"].String(), country["sTxt"].String(), country["sCountry"].String(), country["sVal"].String() == selectOption ? selectHTML : "");
                }
            }
            return str.ToString();

        }

        /// <summary>
        /// 根据标准输出json数据生成实体
        /// </summary>
        /// <param name="json">地区的json数据</param>
        /// <returns>实体集合</returns>
        public static List<Area> GetEntityArray(string json)
        {
            var areas = new List<Area>();
            JsonArrayCollection areaList = GetJsonArrayCollectionByName(json, "area");
            Area area2 = null;
            foreach (JsonObjectCollection area in areaList)
            {
                area2 = new Area();
                // int.Parse throws on a value that is not an integer, including the empty string
                // the String extension gives for a null value, and nothing here catches it.
                area2.sSort = int.Parse(area["sSort"].String());
                area2.isDefault = int.Parse(area["isDefault"].String());
                area2.sVal = area["sVal"].String();
                area2.sCountry = area["sCountry"].String();
                area2.sTxt = area["sTxt"].String();
                areas.Add(area2);
            }
            // Sorts ascending by sSort: entries with sSort 3, 1, 2 come out as 1, 2, 3.
            areas.Sort();
            return areas;
        }
    }
}
