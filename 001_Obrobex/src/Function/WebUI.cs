/*
 * Builds HTML and JSON fragments for pages from data tables and row arrays. Table JSON collects
 * the column names and delegates to the row-array overload. That overload maps each row to a
 * dictionary and serializes the list with JavaScriptSerializer. Option lists, newline conversion,
 * script wrapping, escaping for javascript: links, and a pager with first, previous, numbered,
 * next and last links are all plain string assembly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web.Script.Serialization;

namespace Obrobex.Function
{
    /// <summary>
    /// 页面输出辅助：Json、下拉选项、分页、脚本
    /// </summary>
    public static class WebUI
    {
        /// <summary>
        /// 表转成Json数组，如 [{"ID":1,"Name":"a"}]；日期为 yyyy-MM-dd HH:mm:ss，空值为空串
        /// </summary>
        public static string ToJson(this DataTable dt)
        {
            string[] fields = new string[dt.Columns.Count];
            for (int i = 0; i < fields.Length; i++) fields[i] = dt.Columns[i].ColumnName;
            DataRow[] drs = new DataRow[dt.Rows.Count];
            dt.Rows.CopyTo(drs, 0);
            return drs.ToJson(fields);
        }

        /// <summary>
        /// 行集合的指定字段转成Json数组，键名用 fields 中的写法
        /// </summary>
        public static string ToJson(this DataRow[] drs, params string[] fields)
        {
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
            foreach (DataRow dr in drs)
            {
                Dictionary<string, object> item = new Dictionary<string, object>();
                foreach (string f in fields)
                {
                    object v = dr[f];
                    // DBNull becomes "" and dates become formatted strings. Other values keep
                    // their type, so an int column is serialized without quotes.
                    item[f] = v == DBNull.Value ? "" : v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss") : v;
                }
                list.Add(item);
            }
            // Raising MaxJsonLength lifts the serializer's default size limit, so large tables are
            // serialized instead of throwing.
            return new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Serialize(list);
        }

        /// <summary>
        /// 生成下拉选项，如 &lt;option value="1" &gt;内容&lt;/option&gt;，值等于 selectedID 的为选中项
        /// </summary>
        public static string GetOption(string selectedID, string valueField, string textField, DataTable dt)
        {
            return GetOption(selectedID, valueField, textField, dt.Select());
        }

        public static string GetOption(string selectedID, string valueField, string textField, DataRow[] drs)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataRow dr in drs)
            {
                string v = dr[valueField].ToString();
                // Selection compares the string form of the value field exactly, so "1" does not
                // match "01". A DBNull value becomes "".
                sb.AppendFormat("<option value=\"{0}\" {1}>{2}</option>", v, v == selectedID ? "selected=\"selected\"" : "", dr[textField]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 文本转成Html：换行变为 &lt;br /&gt;
        /// </summary>
        public static string ForamtHtml(string text)
        {
            // Windows and old Mac line endings are turned into \n first, so "a\r\nb" yields one
            // <br /> rather than two. Null gives "".
            return (text ?? "").Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "<br />");
        }

        /// <summary>
        /// 包成 script 标签输出
        /// </summary>
        public static string JsOutPrint(string js)
        {
            return "<script type=\"text/javascript\">" + js + "</script>";
        }

        /// <summary>
        /// 转义为可放入 javascript: 链接中单引号字符串的参数
        /// </summary>
        public static string JsArg(string value)
        {
            return System.Web.HttpUtility.JavaScriptStringEncode(value).Replace("\\\"", "\\u0022").Replace("%", "\\u0025");
        }

        /// <summary>
        /// 分页链接。url 中的 {0} 换成页码，如 "javascript:shop.List('{0}')"；showNum 为显示的页码个数
        /// </summary>
        public static string ShowPage_ReURL(string url, int pageIndex, int pageSize, int total, int showNum)
        {
            // pageMax is a ceiling division with a floor of 1. Example: total 95 with pageSize 10
            // gives (95+9)/10 = 10, and total 0 still gives one page. pageSize 0 throws
            // DivideByZeroException.
            int pageMax = Math.Max(1, (total + pageSize - 1) / pageSize);
            // The window tries to centre pageIndex, but it is pulled back so it never runs past
            // pageMax or starts below 1. Example: pageMax 10, showNum 5 and pageIndex 9 give
            // min(9-2, 10-5+1) = 6, so pages 6 to 10 are shown.
            int start = Math.Max(1, Math.Min(pageIndex - showNum / 2, pageMax - showNum + 1));
            int end = Math.Min(pageMax, start + showNum - 1);
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<div class=\"showpage\"><span class=\"total\">共{0}条 第{1}/{2}页</span>", total, pageIndex, pageMax);
            sb.Append(PageLink(url, 1, "首页", pageIndex > 1));
            sb.Append(PageLink(url, pageIndex - 1, "上一页", pageIndex > 1));
            for (int i = start; i <= end; i++)
            {
                sb.Append(i == pageIndex ? "<span class=\"on\">" + i + "</span>" : PageLink(url, i, i.ToString(), true));
            }
            sb.Append(PageLink(url, pageIndex + 1, "下一页", pageIndex < pageMax));
            sb.Append(PageLink(url, pageMax, "尾页", pageIndex < pageMax));
            return sb.Append("</div>").ToString();
        }

        private static string PageLink(string url, int page, string text, bool enabled)
        {
            // Replace is used rather than string.Format, so other braces in url, as in JavaScript,
            // are left alone.
            return enabled ? "<a href=\"" + url.Replace("{0}", page.ToString()) + "\">" + text + "</a>" : "<span class=\"off\">" + text + "</span>";
        }
    }
}
