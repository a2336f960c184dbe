/*
 * Represents an age choice for car queries and turns the "age" array of a status-"1" JSON response
 * into HTML option tags. Parsing and error logging go through
 * BaseEntity.GetJsonArrayCollectionByName, so a bad or failed response produces an empty string.
 */
using System;
using System.Net.Json;
using System.Text;

namespace ObneBex.Front.BLL.Car
{
    /// <summary>
    /// 周游车年龄
    /// </summary>
    public class Age : BaseEntity
    {
        /// <summary>
        /// 是否默认
        /// </summary>
        public int isDefault { get; set; }
        /// <summary>
        /// 年龄数
        /// </summary>
        public String sVal { get; set; }
        /// <summary>
        /// 年龄描述
        /// </summary>
        public String sTxt { get; set; }

        /// <summary>
        /// 根据标准输出json数据生成Option选项
        /// </summary>
        /// <param name="json">json数据</param>
        /// <param name="selectOption">被选中的编码</param>
        /// <returns>option字符串</returns>
        public static string GetOptionStr(string json, String selectOption = "")
        {
            var str = new StringBuilder();
            JsonArrayCollection cList = GetJsonArrayCollectionByName(json, "age");

            String optionStr = "<option value=\"{0}\" {2}>{1}</option>";
            String selectHTML = "selected=\"selected\"";
            foreach (JsonObjectCollection c in cList)
            {
                // With no selection given, the option whose isDefault reads "0" is marked
                // selected. Otherwise the one whose sVal equals selectOption is selected, e.g.
                // selectOption "25" selects only sVal "25".
                if (String.IsNullOrWhiteSpace(selectOption))
                {
                    str.AppendFormat(optionStr, c["sVal"].String(), c["sTxt"].String(), c["isDefault"].String() == "0" ? selectHTML : "");
                }
                else
                {
                    str.AppendFormat(optionStr, c["sVal"].String(), c["sTxt"].String(), c["sVal"].String() == selectOption ? selectHTML : "");
                }
            }
            return str.ToString();
        }

    }
}
