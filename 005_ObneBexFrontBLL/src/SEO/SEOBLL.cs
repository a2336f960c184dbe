/*
 * Looks up page SEO text for the current shop. GetSEO finds the first SEO type whose URLRule regex
 * matches the page URL and hands its TypeID to Read. Read loads H1, Title, KeyWord and Description
 * and replaces placeholders with the supplied parameters.
 */
using System.Collections.Specialized;
using System.Data;
using System.Text.RegularExpressions;
using Obrobex.DBUtility;

namespace ObneBex.Front.BLL.SEO
{
    /// <summary>
    /// 页面SEO(S_SEO,S_SEOType)
    /// </summary>
    public class SEOBLL : BaseBLL
    {
        public SEOBLL(ServiceBLL _serviceBLL)
            : base(_serviceBLL)
        {
            tbName = "S_SEO";
            pk = "SEOID";
        }

        /// <summary>
        /// 按页面地址匹配SEO类型(URLRule正则)，返回{H1,Title,KeyWord,Description}，没有匹配时返回null
        /// </summary>
        public string[] GetSEO(string url, string tagID, NameValueCollection parameters)
        {
            foreach (DataRow dr in serviceDAL.SEODAL.ListSEOType(ShopID).Rows)
            {
                string rule = ReadTableField.GetString(dr["URLRule"]);
                // Rows are tested in the order ListSEOType returns them and the first match wins.
                // An empty rule never matches, and types not flagged IsTag are read with tag "0".
                if (rule != "" && Regex.IsMatch(url ?? "", rule, RegexOptions.IgnoreCase))
                {
                    return Read(ReadTableField.GetString(dr["TypeID"]), ReadTableField.GetBoolean(dr["IsTag"]) ? tagID : "0", parameters);
                }
            }
            return null;
        }

        /// <summary>
        /// 某类型页面的SEO(标签优先)，占位符(如{当前Tag})用parameters替换，返回{H1,Title,KeyWord,Description}，没有时返回null
        /// </summary>
        public string[] Read(string typeID, string tagID, NameValueCollection parameters)
        {
            // A null or empty tagID is normalised to "0".
            DataTable dt = serviceDAL.SEODAL.Read(typeID, ShopID, string.IsNullOrEmpty(tagID) ? "0" : tagID);
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            string[] data = { ReadTableField.GetStringT1Row(dt, "H1"), ReadTableField.GetStringT1Row(dt, "Title"), ReadTableField.GetStringT1Row(dt, "KeyWord"), ReadTableField.GetStringT1Row(dt, "Description") };
            for (int i = 0; i < data.Length; i++)
            {
                foreach (string key in parameters.AllKeys)
                {
                    // Each key is replaced literally in all four strings, so key {当前Tag} with
                    // value Beach turns "Go {当前Tag}" into "Go Beach". A null parameters collection
                    // throws here once a row is found.
                    data[i] = data[i].Replace(key, parameters[key]);
                }
            }
            return data;
        }
    }
}
