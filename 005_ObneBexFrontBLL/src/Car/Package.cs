/*
 * Turns the "package" array of a JSON document into package data for pages. The output can be
 * option elements for a select, an HTML table comparing features across packages, or a sorted list
 * of Package objects. Every static method fetches the array through
 * BaseEntity.GetJsonArrayCollectionByName and reads the same keys from each element. The table and
 * list paths parse sSort, dfDays and sMin with int.Parse, so a non-numeric value there throws.
 * PackageArray fixes the feature columns and the names matched against each package's
 * pipe-separated contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Obrobex;
using System.Net.Json;

namespace ObneBex.Front.BLL.Car
{
    public class Package : BaseEntity
    {
        /// <summary>
        /// Feature names in table column order. GetPackageExplain marks a column when, after
        /// splitting on '|', one of a package's contents entries equals the name exactly.
        /// </summary>
        public static string[] PackageArray = new string[] { "不限里程", "碰撞损害豁免险", "延伸保险", "个人交通意外险/个人损失险", "路边救援服务", "中文GPS导航", "额外赠送一箱燃油", "税金，一般附加费", "额外4名驾驶员" };
        public int dfDays { get; set; }

        /// <summary>
        /// 套餐名称描述
        /// </summary>
        public string contents { get; set; }

        /// <summary>
        /// 套餐类型
        /// </summary>
        public string sVal { get; set; }

        /// <summary>
        /// 所属国家
        /// </summary>
        public string sCountry { get; set; }

        /// <summary>
        /// 套餐含义
        /// </summary>
        public string sTxt { get; set; }

        /// <summary>
        /// 所需线下费用
        /// </summary>
        public int sMin { get; set; }
        /// <summary>
        /// Writes one option per array element in source order, with no filtering or
        /// de-duplication. sTxt serves as both the value and the visible text, and the other keys
        /// become attributes. When selectOption is non-blank, every element whose sTxt equals it
        /// gets the selected attribute.
        /// </summary>
        public static string GetALLOptionStr(string json, string selectOption = "")
        {
            StringBuilder builder = new StringBuilder();
            JsonArrayCollection jsonArray = BaseEntity.GetJsonArrayCollectionByName(json, "package");
            string str = "<option value=\"{0}\" sVal=\"{1}\" sCountry=\"{2}\" dfDays=\"{3}\" sMin=\"{4}\" contents=\"{5}\" {6}>{0}</option>";
            string str2 = "selected=\"selected\"";
            foreach (JsonObjectCollection jsonObj in jsonArray)
            {
                if (string.IsNullOrWhiteSpace(selectOption))
                {
                    builder.AppendFormat(str,
                        jsonObj["sTxt"].String(), jsonObj["sVal"].String(),
                        jsonObj["sCountry"].String(), jsonObj["dfDays"].String(),
                        jsonObj["sMin"].String(), jsonObj["contents"].String(),
                        "");
                }
                else
                {
                    builder.AppendFormat(str,
                        jsonObj["sTxt"].String(), jsonObj["sVal"].String(),
                        jsonObj["sCountry"].String(), jsonObj["dfDays"].String(),
                        jsonObj["sMin"].String(), jsonObj["contents"].String(),
                        jsonObj["sTxt"].String() == selectOption ? str2 : "");
                }
            }
            return builder.ToString();
        }

        public static string GetOptionByCountry(string json, string sCountry, string selectOption = "")
        {
            StringBuilder builder = new StringBuilder();
            List<string> list = new List<string>();
            string str = "<option value=\"{0}\" sVal=\"{1}\" sCountry=\"{2}\" dfDays=\"{3}\" sMin=\"{4}\" contents=\"{5}\" {6}>{0}</option>";
            string str2 = "selected=\"selected\"";
            JsonArrayCollection jsonArray = BaseEntity.GetJsonArrayCollectionByName(json, "package");
            foreach (JsonObjectCollection jsonObj in jsonArray)
            {
                // Keeps only elements of the requested country. The list of names already seen
                // keeps just the first element for each sTxt, so two entries named A for the same
                // country produce one option, taken from the earlier entry.
                if (sCountry == jsonObj["sCountry"].String())
                {
                    if (!list.Contains(jsonObj["sTxt"].String()))
                    {
                        list.Add(jsonObj["sTxt"].String());
                        if (string.IsNullOrWhiteSpace(selectOption))
                        {
                            builder.AppendFormat(str,
                                jsonObj["sTxt"].String(), jsonObj["sVal"].String(),
                                jsonObj["sCountry"].String(), jsonObj["dfDays"].String(),
                                jsonObj["sMin"].String(), jsonObj["contents"].String(),
                                "");
                        }
                        else
                        {
                            builder.AppendFormat(str,
                                jsonObj["sTxt"].String(), jsonObj["sVal"].String(),
                                jsonObj["sCountry"].String(), jsonObj["dfDays"].String(),
                                jsonObj["sMin"].String(), jsonObj["contents"].String(),
                                jsonObj["sTxt"].String() == selectOption ? str2 : "");
                        }
                    }
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// A blank typeName falls back to the default. Only elements whose sVal equals the type and
        /// whose sCountry matches become table rows.
        /// </summary>
        public static string GetPackageExplain(string json, string sCountry, string typeName = "预付")
        {
            if (string.IsNullOrWhiteSpace(typeName))
            {
                typeName = "预付";
            }
            StringBuilder builder = new StringBuilder();
            List<Package> list = new List<Package>();
            JsonArrayCollection jsonArray = BaseEntity.GetJsonArrayCollectionByName(json, "package");
            Package item = null;
            foreach (JsonObjectCollection jsonObj in jsonArray)
            {
                if ((sCountry == jsonObj["sCountry"].String()) && (typeName == jsonObj["sVal"].String()))
                {
                    item = new Package();
                    // int.Parse throws FormatException when sSort, dfDays or sMin is not an
                    // integer string, which aborts the whole table.
                    item.sSort = int.Parse(jsonObj["sSort"].String());
                    item.dfDays = int.Parse(jsonObj["dfDays"].String());
                    item.contents = jsonObj["contents"].String();
                    item.sVal = jsonObj["sVal"].String();
                    item.sCountry = jsonObj["sCountry"].String();
                    item.sTxt = jsonObj["sTxt"].String();
                    item.sMin = int.Parse(jsonObj["sMin"].String());
                    list.Add(item);
                }
            }
            // Sorts with the default comparer for Package, so row order comes from the comparison
            // that the type provides.
            list.Sort();
            builder.Append("<table>");

            // The header row has a name column followed by one column for each PackageArray entry.
            builder.Append("<tr>");
            builder.Append("<th>套餐名称</th>");
            for (int i = 0; i < PackageArray.Length; i++)
            {
                builder.Append("<th>" + PackageArray[i] + "</th>");
            }
            builder.Append("</tr>");

            foreach (Package pg in list)
            {
                builder.Append("<tr>");
                builder.Append("<td><span class=\"black\">" + pg.sTxt + "</span></td>");
                // The numeral 四 is replaced by the digit 4 so that an entry written with the
                // Chinese numeral matches the last PackageArray name. Matching uses whole entries,
                // so "不限里程|路边救援服务" marks only the first and fifth feature columns, and an entry
                // with extra spaces matches nothing.
                string[] strArray = pg.contents.Replace("四", "4").Split(new char[] { '|' });
                for (int i = 0; i < PackageArray.Length; i++)
                {
                    if (strArray.Contains(PackageArray[i]))
                    {
                        builder.Append("<td>Y</td>");
                    }
                    else
                    {
                        builder.Append("<td></td>");
                    }
                }
                builder.Append("</tr>");
            }
            builder.Append("</table>");
            return builder.ToString();
        }

        /// <summary>
        /// Parses the same way as GetPackageExplain but without the country or type filter,
        /// returning every element after sorting.
        /// </summary>
        public static List<Package> GetALLEntityArray(string json)
        {
            List<Package> list = new List<Package>();
            JsonArrayCollection jsonArray = BaseEntity.GetJsonArrayCollectionByName(json, "package");
            Package item = null;
            foreach (JsonObjectCollection jsonObj in jsonArray)
            {
                item = new Package();
                item.sSort = int.Parse(jsonObj["sSort"].String());
                item.dfDays = int.Parse(jsonObj["dfDays"].String());
                item.contents = jsonObj["contents"].String();
                item.sVal = jsonObj["sVal"].String();
                item.sCountry = jsonObj["sCountry"].String();
                item.sTxt = jsonObj["sTxt"].String();
                item.sMin = int.Parse(jsonObj["sMin"].String());
                list.Add(item);
            }
            list.Sort();
            return list;
        }
    }
}
