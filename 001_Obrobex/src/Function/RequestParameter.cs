/*
 * Reads request values from HttpContext.Current and treats null and empty alike, substituting the
 * default in both cases. Callers get null only if they pass null as the default.
 */
using System.Web;

namespace Obrobex.Function
{
    /// <summary>
    /// 读取请求参数，参数不存在时返回空串或指定的默认值（不返回null）
    /// </summary>
    public static class RequestParameter
    {
        public static string QueryString(string name)
        {
            return QueryString(name, "");
        }

        /// <summary>
        /// 地址栏参数，为空时返回 defaultValue
        /// </summary>
        public static string QueryString(string name, string defaultValue)
        {
            // Needs a current HTTP request. Outside one, HttpContext.Current is null and this line
            // throws.
            return Value(HttpContext.Current.Request.QueryString[name], defaultValue);
        }

        public static string Form(string name)
        {
            return Form(name, "");
        }

        /// <summary>
        /// 表单参数，为空时返回 defaultValue
        /// </summary>
        public static string Form(string name, string defaultValue)
        {
            return Value(HttpContext.Current.Request.Form[name], defaultValue);
        }

        public static string QueryStringForm(string name)
        {
            return QueryStringForm(name, "");
        }

        /// <summary>
        /// 先取地址栏参数，为空再取表单参数，都为空时返回 defaultValue
        /// </summary>
        public static string QueryStringForm(string name, string defaultValue)
        {
            // The form value is read first as the fallback, and a non-empty query-string value
            // overrides it. Example: ?id=5 with form id=7 gives "5", and an empty ?id= with form
            // id=7 gives "7".
            return QueryString(name, Form(name, defaultValue));
        }

        private static string Value(string value, string defaultValue)
        {
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}
