/*
 * Converts a string to pinyin one character at a time: each character is mapped to a code, the
 * code is looked up as an index, and a found index becomes pinyin text while other characters pass
 * through unchanged.
 */
using System.Text;



namespace Obrobex.Function
{
    /// <summary>
    /// 中文转换成拼音
    /// </summary>
    public partial class ChsToPingYing
    {
        static ChsToPingYing _default;

        string[] pys = null;



        /// <summary>
        /// 默认静态对象
        /// </summary>
        public static ChsToPingYing Default
        {
            get
            {
                // The shared instance is created on the first read of Default, and that same
                // object is returned afterwards.
                if (_default == null)
                {
                    _default = new ChsToPingYing();
                }
                return _default;
            }
        }

        /// <summary>
        /// 得到汉字的拼音
        /// </summary>
        /// <param name="str">汉字字符串</param>
        /// <param name="contentType">返回拼音内容类型</param>
        /// <param name="style">转换后的大小写类型</param>
        /// <returns>拼音</returns>
        public string GetPinYin(string str, PyContentType contentType, PyStyle style)
        {
            // Treats the input as not BIG5 encoded.
            return GetPinYin(str, contentType, style, false);
        }

        /// <summary>
        /// 得到汉字的拼音
        /// </summary>
        /// <param name="str">汉字字符串</param>
        /// <param name="contentType">返回拼音内容类型</param>
        /// <param name="style">转换后的大小写类型</param>
        /// <param name="fromBig5">是否是 BIG5编码</param>
        /// <returns>拼音</returns>
        public string GetPinYin(string str, PyContentType contentType, PyStyle style, bool fromBig5)
        {
            StringBuilder sb = new StringBuilder();

            // str must not be null, since foreach over null throws; an empty string gives an empty
            // result.
            foreach (char c in str)
            {
                int idx = GetIdxInPys(GetGBCode(c.ToString(), fromBig5));
                // A negative index means no entry was found, so the character itself is appended
                // in place of pinyin.
                if (idx >= 0)
                {
                    sb.Append(GetCharPy(idx, contentType, style));
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }


    }
}
