/*
 * Represents a country for car queries and reads the "country" array of a status-"1" JSON response
 * in three ways. It can build HTML option tags that carry desc in a desc attribute, look up a name
 * by sVal, or build a list of Country objects sorted by sSort. All three go through
 * GetJsonArrayCollectionByName, so bad input gives no options, an empty name or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Json;

namespace ObneBex.Front.BLL.Car
{
    /// <summary>
    /// 国家
    /// </summary>
    public class Country : BaseEntity
    {
        /// <summary>
        /// 描述，国家代码，区号，电话位数,如：US，1，11，选项文档说明
        /// </summary>
        public String desc { get; set; }
        /// <summary>
        /// 是否默认
        /// </summary>
        public int isDefault { get; set; }
        /// <summary>
        /// 国家编号，如：AU，BR，ES
        /// </summary>
        public String sVal { get; set; }
        /// <summary>
        /// 国家文本，如：英国，澳大利亚
        /// </summary>
        public String sTxt { get; set; }

        /// <summary>
        /// 根据标准输出json数据生成Option选项
        /// </summary>
        /// <param name="json">国家的json数据</param>
        /// <param name="selectOption">被选中的国家sval</param>
        /// <returns>option字符串</returns>
        public static string GetOptionStr(string json, String selectOption = "")
        {
            var str = new StringBuilder();
            JsonArrayCollection countryList = GetJsonArrayCollectionByName(json, "country");

            // Placeholders: 0 sVal, 1 sTxt, 2 desc, 3 the selected attribute or nothing; e.g. a
            // selected sVal "AU" renders value="AU" followed by its desc and selected="selected".
            String optionStr = "<option value=\"{0}\" desc=\"{2}\" {3}>{1}</option>";
            String selectHTML = "selected=\"selected\"";
            foreach (JsonObjectCollection country in countryList)
            {
                // Without selectOption, the entry whose isDefault reads "0" is selected; with it,
                // the entry whose sVal matches exactly, letter case included.
                if (String.IsNullOrWhiteSpace(selectOption))
                {
                    str.AppendFormat(optionStr, country["sVal"].String(), country["sTxt"].String(), country["desc"].String(), country["isDefault"].String() == "0" ? selectHTML : "");
                }
                else
                {
                    str.AppendFormat(optionStr, country["sVal"].String(), country["sTxt"].String(), country["desc"].String(), country["sVal"].String() == selectOption ? selectHTML : "");
                }
            }
            return str.ToString();

        }

        /// <summary>
        /// 根据sVal获取sTxt
        /// </summary>
        /// <param name="json">国家的json数据</param>
        /// <param name="sVal">sVal</param>
        /// <returns>sTxt</returns>
        public static string GetsValToTxt(String json, String sVal)
        {
            JsonArrayCollection countryList = GetJsonArrayCollectionByName(json, "country");
            foreach (JsonObjectCollection country in countryList)
            {
                // The first exact match wins; if nothing matches, the result is an empty string.
                if (sVal == country["sVal"].String())
                {
                    return country["sTxt"].String();
                }
            }
            return "";
        }

        /// <summary>
        /// 根据标准输出json数据获取实体集合
        /// </summary>
        /// <param name="json">国家的json数据</param>
        /// <returns>实体集合</returns>
        public static List<Country> GetEntityArray(String json)
        {
            var countrys = new List<Country>();
            JsonArrayCollection countryList = GetJsonArrayCollectionByName(json, "country");
            Country country2 = null;
            foreach (JsonObjectCollection country in countryList)
            {
                country2 = new Country();
                // int.Parse throws on a non-numeric sSort or isDefault, including the empty string
                // returned for a null value; nothing here catches it.
                country2.sSort = int.Parse(country["sSort"].String());
                country2.desc = country["desc"].String();
                country2.isDefault = int.Parse(country["isDefault"].String());
                country2.sVal = country["sVal"].String();
                country2.sTxt = country["sTxt"].String();
                countrys.Add(country2);
            }
            // Uses BaseEntity.CompareTo, so the list comes out in ascending sSort order.
            countrys.Sort();
            return countrys;
        }
    }
}
