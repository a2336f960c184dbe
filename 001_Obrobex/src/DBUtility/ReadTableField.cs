/*
 * Converts loosely typed cell values (object, null or DBNull) to strings, numbers, booleans and
 * dates without throwing, falling back to a default value. Most converters go through GetString
 * first, so null, DBNull and empty text share one path. The T1Row helpers apply the same
 * conversions to a named field of the first row of a table or row array, and return the type's
 * default when there are no rows. Two further helpers build a filtered, sorted copy of a table and
 * a one-row table from a name-value collection. The extension class exposes GetInt and GetString
 * on any object.
 */
using System;
using System.Collections.Specialized;
using System.Data;

namespace Obrobex.DBUtility
{
    /// <summary>
    /// 读取表字段值：空值(null/DBNull)或无法转换时返回默认值，不抛异常
    /// </summary>
    public class ReadTableField
    {
        public static string GetString(object o)
        {
            return GetString(o, "");
        }

        /// <summary>
        /// 为空(null/DBNull/空串)时返回 defaultValue
        /// </summary>
        public static string GetString(object o, string defaultValue)
        {
            // Comparing with == against DBNull.Value works because DBNull has a single instance. A
            // string made only of whitespace is not treated as empty.
            string s = o == null || o == DBNull.Value ? "" : o.ToString();
            return s == "" ? defaultValue : s;
        }

        public static int GetInt(object o)
        {
            return GetInt(o, 0);
        }

        /// <summary>
        /// 数字、枚举、布尔和数字字符串（含小数，四舍五入）转为整数，否则返回 defaultValue
        /// </summary>
        public static int GetInt(object o, int defaultValue)
        {
            decimal d;
            try
            {
                // Strings are parsed as decimal and then rounded by Convert.ToInt32, which rounds
                // halves to the even neighbour: "2.5" gives 2, "3.5" gives 4 and "2.6" gives 3.
                // Values outside the Int32 range throw OverflowException and return defaultValue
                // through the catch.
                if (o is string) return decimal.TryParse((string)o, out d) ? Convert.ToInt32(d) : defaultValue;
                // Non-string values go through Convert.ToInt32: a double 2.5 also gives 2 and true
                // gives 1. A DateTime or Guid throws, and defaultValue is returned.
                return o == null || o == DBNull.Value ? defaultValue : Convert.ToInt32(o);
            }
            catch { return defaultValue; }
        }

        public static double GetDouble(object o)
        {
            double d;
            // Text is parsed with the current culture's number format. Null, DBNull and unparsable
            // text all give 0.
            return double.TryParse(GetString(o), out d) ? d : 0;
        }

        public static decimal GetDecimal(object o)
        {
            decimal d;
            return decimal.TryParse(GetString(o), out d) ? d : 0;
        }

        /// <summary>
        /// true/1 为真（不区分大小写）
        /// </summary>
        public static bool GetBoolean(object o)
        {
            // ToLower uses the current culture. Any other value, such as "yes", " 1" with a space,
            // or null, gives false.
            string s = GetString(o).ToLower();
            return s == "true" || s == "1";
        }

        /// <summary>
        /// 无法转换时返回 DateTime.MinValue
        /// </summary>
        public static DateTime GetDateTime(object o)
        {
            DateTime d;
            // A boxed DateTime is returned as it is. Any other value is parsed from its string
            // form.
            if (o is DateTime) return (DateTime)o;
            return DateTime.TryParse(GetString(o), out d) ? d : DateTime.MinValue;
        }

        /// <summary>
        /// 按格式输出日期，空值返回空串
        /// </summary>
        public static string GetDateTimeAsString(object o, string format)
        {
            // Empty input gives "" without formatting. Non-empty text that cannot be parsed is
            // formatted as DateTime.MinValue instead.
            return GetString(o) == "" ? "" : GetDateTime(o).ToString(format);
        }

        #region 取第一行
        /// <summary>
        /// A null table or a table with no rows yields null, and each T1Row getter maps null to its
        /// type's default.
        /// </summary>
        private static DataRow T1Row(DataTable dt)
        {
            return dt != null && dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        private static DataRow T1Row(DataRow[] drs)
        {
            return drs != null && drs.Length > 0 ? drs[0] : null;
        }

        public static string GetStringT1Row(DataTable dt, string field)
        {
            return GetStringT1Row(dt, field, "");
        }

        public static string GetStringT1Row(DataTable dt, string field, string defaultValue)
        {
            DataRow dr = T1Row(dt);
            // With no row, defaultValue is returned directly. With a row, defaultValue also
            // replaces an empty field.
            return dr == null ? defaultValue : GetString(dr[field], defaultValue);
        }

        public static string GetStringT1Row(DataRow[] drs, string field)
        {
            DataRow dr = T1Row(drs);
            return dr == null ? "" : GetString(dr[field]);
        }

        public static int GetIntT1Row(DataTable dt, string field)
        {
            DataRow dr = T1Row(dt);
            // The dr[field] indexer throws ArgumentException for an unknown column name, although
            // a missing row is tolerated.
            return dr == null ? 0 : GetInt(dr[field]);
        }

        public static int GetIntT1Row(DataRow[] drs, string field)
        {
            DataRow dr = T1Row(drs);
            return dr == null ? 0 : GetInt(dr[field]);
        }

        public static bool GetBooleanT1Row(DataTable dt, string field)
        {
            DataRow dr = T1Row(dt);
            return dr != null && GetBoolean(dr[field]);
        }

        public static bool GetBooleanT1Row(DataRow[] drs, string field)
        {
            DataRow dr = T1Row(drs);
            return dr != null && GetBoolean(dr[field]);
        }

        public static decimal GetDecimalT1Row(DataTable dt, string field)
        {
            DataRow dr = T1Row(dt);
            return dr == null ? 0 : GetDecimal(dr[field]);
        }

        /// <summary>
        /// 无行或值不是日期时返回 defaultValue
        /// </summary>
        public static DateTime GetDateTimeT1Row(DataTable dt, string field, DateTime defaultValue)
        {
            DataRow dr = T1Row(dt);
            DateTime d = dr == null ? DateTime.MinValue : GetDateTime(dr[field]);
            // A stored value that is exactly DateTime.MinValue cannot be told apart from a missing
            // date, so it also returns defaultValue.
            return d == DateTime.MinValue ? defaultValue : d;
        }
        #endregion

        /// <summary>
        /// 按条件和排序从表中取出新表（表结构相同）
        /// </summary>
        public static DataTable GetNewDataTable(DataTable dt, string filter, string sort)
        {
            // CurrentRows leaves out deleted rows and shows the current values of modified rows.
            // filter and sort use DataView expression syntax, and an empty string applies no
            // filter or sort.
            return new DataView(dt, filter, sort, DataViewRowState.CurrentRows).ToTable();
        }

        /// <summary>
        /// 名值集合转成一行的表，每个名称一列
        /// </summary>
        public static DataTable NameValueToTable(NameValueCollection nv)
        {
            DataTable dt = new DataTable();
            foreach (string key in nv.AllKeys)
            {
                // AllKeys can hold a null key (values added under null), which cannot be a column
                // name and is skipped. Columns added by name alone are string-typed.
                if (key != null) dt.Columns.Add(key);
            }
            DataRow dr = dt.NewRow();
            foreach (DataColumn col in dt.Columns)
            {
                // The indexer joins several values under one key with commas, so one cell may hold
                // "a,b".
                dr[col] = nv[col.ColumnName];
            }
            dt.Rows.Add(dr);
            return dt;
        }
    }

    /// <summary>
    /// ReadTableField 的扩展方法写法，如 shopID.GetInt()
    /// </summary>
    public static class ReadTableFieldExtension
    {
        /// <summary>
        /// A null receiver is allowed and returns 0, because an extension method runs even on a
        /// null object.
        /// </summary>
        public static int GetInt(this object o)
        {
            return ReadTableField.GetInt(o);
        }

        public static string GetString(this object o)
        {
            return ReadTableField.GetString(o);
        }
    }
}
