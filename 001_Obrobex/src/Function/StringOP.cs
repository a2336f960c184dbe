/*
 * Static string helpers in an abstract class: length-based truncation, substring counting, thin
 * Regex wrappers, removal of listed SQL words, a time-based query id, MD5 hex digests, %u escaping
 * and % unescaping. The methods share no state except the querySeq counter behind CreateQueryID.
 * ExecuteRegReplace is the one CompressJsOrCss.ClearPath calls, and it matches case-insensitively.
 * Number-to-Chinese conversion and birthday extraction from an ID card are passed on to
 * NumberToChinese and IdCard.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Cryptography;

namespace Obrobex.Function
{
    /// <summary>
    /// 字符串处理
    /// </summary>
    public abstract class StringOP
    {
        /// <summary>
        /// 截取字符串
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="lenth">截取长度</param>
        /// <param name="showStyle">截取后的后缀如："...",为空表示没有</param>
        /// <returns></returns>
        public static string SubstringMy(string str, int lenth, string showStyle)
        {
            // Null or empty gives an empty string; a lenth of zero or less leaves the text whole,
            // and the suffix is added only when something was cut: ("abcdef", 3, "...") gives
            // abc..., while ("abc", 3, "...") gives abc.
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            if (lenth > 0)
            {
                str = str.Length > lenth ? str.Substring(0, lenth) + showStyle : str;
            }
            return str;
        }

        /// <summary>
        /// 英文截取
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="lenth">截取长度</param>
        /// <param name="showStyle">截取后的后缀如："...",为空表示没有</param>
        /// <returns></returns>
        public static string SubstringEnglish(string str, int lenth, string showStyle)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            // Text shorter than lenth is returned untouched, without the suffix.
            if (str.Length < lenth)
            {
                return str;
            }
            // Searches backward from index lenth for a space so the cut falls between words:
            // ("hello big world", 8, "...") finds the space at 5 and returns hello ...; with no
            // space, or only one at index 0, the whole string comes back uncut.
            int subp = str.LastIndexOf(" ", lenth);
            if (subp > 0)
            {
                return str.Substring(0, subp) + " " + showStyle;
            }
            return str;
        }

        /// <summary>
        /// 字符串计数器
        /// </summary>
        /// <param name="str1">字符串</param>
        /// <param name="str2">子字符串</param>
        /// <returns></returns>
        public static int SubstringCount(string str1, string str2)
        {
            // Counts by deleting every occurrence and dividing the lost length by the substring
            // length: abcabc and bc lose 4 characters, giving 2; occurrences do not overlap, so
            // aaaa and aa gives 2, not 3.
            if (String.IsNullOrEmpty(str1) || String.IsNullOrEmpty(str2))
            {
                return 0;
            }
            int totalLenth = str1.Length;
            str1 = str1.Replace(str2, "");
            totalLenth = totalLenth - str1.Length;
            return totalLenth / str2.Length;
        }

        /// <summary>
        /// 字符串截取
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="length">长度</param>
        /// <param name="fma">F：截取最前面的，M截取中间的(如果字符串长度小于等于length则截取全部)，A截取最后的</param>
        /// <returns></returns>
        public static string SubstringFMA(string str, int length, char fma)
        {
            // Null, empty, or text no longer than length comes back unchanged, as does any fma
            // other than F, M or A, and those letters are matched case-sensitively.
            if (string.IsNullOrEmpty(str)) { return str; }
            if (str.Length <= length) { return str; }
            if (fma == 'F') { return str.Substring(0, length); }// 截取最前面的
            if (fma == 'M')// 截取中间的
            {
                // startIndex is the slack: with 30 characters and length 10 it is 20, above 10, so
                // the start is random in 0..19; with 20 characters and length 15 it is 5 and the
                // window starts at 2, near the centre.
                int startIndex = str.Length - length;
                if (startIndex > 10)//随机截取
                {
                    Random random = new Random();
                    startIndex = random.Next(startIndex);
                }
                else
                {
                    startIndex = startIndex / 2;
                }
                return str.Substring(startIndex, length);
            }
            if (fma == 'A') { return str.Substring(str.Length - length); }// 截取最后的
            return str;
        }

        /// <summary>
        /// 将字符串替换成指定的格式
        /// </summary>
        /// <param name="str"></param>
        /// <param name="template"> 例：<a href='{0}'></a></param>
        /// <returns></returns>
        public static string FormatString(string str, string template)
        {
            // Null or empty input gives an empty string without applying the template; otherwise
            // str fills {0}, and a template with stray braces or higher placeholders throws
            // FormatException.
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            return string.Format(template, str);
        }

        /// <summary>
        /// 过滤包含：
        /// 1.SQL注入危险字符 {"'", "\"", " or ", "*", "select", "insert", "delete", "count(", "drop table", "update", "truncate", "asc(", "mid(", "char(", "xp_cmdshell", "exec master", "net localgroup administrators", " and ", "net user"}
        /// 2.后台数据库保留字段、转义序列‘\u0000’ '\r', '\n'
        /// 2.XSS危险效率表达
        /// </summary>
        /// <param name="input"></param>
        /// <param name="index">0:SQL注入危险字符 1：后台数据库保留字段/转义序列  2：XSS危险效率表达</param>
        /// <returns></returns>
        public static string ReplaceBad(string input, int index)
        {
            // index picks one of three '|'-separated lists, 0 being the SQL words shown; an index
            // outside 0 to 2 throws IndexOutOfRangeException.
            string[] invalidCharList = new string[] { "'|\"| or |*|select|insert|delete|count(|drop table|update|truncate|asc(|mid(|char(|xp_cmdshell|exec master|net localgroup administrators| and |net user", "|", "|" }[index].Split("|".ToCharArray());
            try
            {
                string previous;
                // Passes repeat until a whole pass changes nothing, so removals that join into a
                // new word are caught: selselectect loses select in the first pass, leaving
                // select, which the second pass removes.
                do
                {
                    previous = input;
                    for (int i = 0; i < invalidCharList.Length; i++)
                    {
                        string pattern = invalidCharList[i].Replace("*", "\\*");
                        pattern = pattern.Replace("(", "\\(");
                        pattern = pattern.Replace(")", "\\)");
                        pattern = pattern.Replace(".", "\\.");
                        // Entries are literal words, so the regex characters they can contain are
                        // escaped first; matching ignores case, so SELECT and Select are removed
                        // as well.
                        Regex re = new Regex(pattern, RegexOptions.IgnoreCase);
                        input = re.Replace(input, "");
                    }
                } while (input != previous);
            }
            catch
            {
                throw;
            }
            return input;
        }

        /// <summary>
        /// 查询Id的序号
        /// </summary>
        private static int querySeq = 0;

        /// <summary>
        /// 创建查询唯一Id
        /// </summary>
        /// <returns></returns>
        public static string CreateQueryID()
        {
            // The id is 14 digits of local time plus two digits from 10 to 99 taken in turn, so ids
            // made in the same second repeat only past 90 of them.
            string id = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            // Interlocked.Increment gives concurrent callers distinct steps, and the uint cast
            // keeps the remainder non-negative after the counter wraps past int.MaxValue, so the
            // suffix always has two digits.
            id = id + ((uint)System.Threading.Interlocked.Increment(ref querySeq) % 90 + 10).ToString();
            return id;
        }

        #region 正则表达式（IsMatch,Replace)

        /// <summary>
        /// 正则验证
        /// </summary>
        /// <param name="opStr">操作字符</param>
        /// <param name="pattern">正则表达式字符,内不区分大小写</param>
        /// <returns></returns>
        public static bool ExecuteRegIsMatch(string opStr, string pattern)
        {
            // An empty opStr returns false without running the pattern, even one that matches
            // empty text; a null opStr throws on Length.
            if (opStr.Length >= 1)
            {
                Regex rxs = new Regex(pattern, RegexOptions.IgnoreCase);
                //正则匹配1次
                return rxs.IsMatch(opStr);
            }
            return false;
        }

        /// <summary>
        /// 正则验证
        /// </summary>
        /// <param name="opStr">操作字符</param>
        /// <param name="pattern">正则表达式字符</param>
        /// <param name="options">设置正则表达式的选项</param>
        /// <returns></returns>

        public static bool ExecuteRegIsMatch(string opStr, string pattern, RegexOptions options)
        {
            // Behaves like the overload above but with the caller's options, so case is ignored
            // only if IgnoreCase is passed.
            if (opStr.Length >= 1)
            {
                Regex rxs = new Regex(pattern, options);
                //正则匹配1次
                return rxs.IsMatch(opStr);
            }
            return false;
        }

        /// <summary>
        /// 执行正则分割
        /// </summary>
        /// <param name="opStr">操作字符</param>
        /// <param name="pattern">正则表达式字符</param>
        /// <returns></returns>
        public static string[] ExecuteRegSplit(string opStr, string pattern)
        {
            // Unlike the match helpers, empty input throws instead of returning a default, and the
            // pattern is case-sensitive.
            if (opStr.Length >= 1)
            {
                Regex rxs = new Regex(pattern);
                string[] strs = null;
                try
                {
                    strs = rxs.Split(opStr);
                }
                catch
                {
                    throw;
                }
                return strs;
            }
            else
            {
                throw new Exception("opStr操作字符长度不能小于1");
            }
        }

        /// <summary>
        /// 使用正则表达式替换
        /// </summary>
        /// <param name="input">输入文本</param>
        /// <param name="pattern">要搜索的正则表达式模式</param>
        /// <param name="newStr">用于替换的字符串</param>
        /// <returns></returns>
        public static string ExecuteRegReplace(string input, string pattern, string newStr)
        {

            try
            {
                // Replacement ignores case, and newStr may use $1-style group references, which is
                // how ClearPath keeps the extension and the separator after it.
                Regex rxs = new Regex(pattern, RegexOptions.IgnoreCase);
                input = rxs.Replace(input, newStr);
            }
            catch
            {
                throw;
            }
            return input;
        }



        #endregion

        #region 正则表达式（Macth)
        /// <summary>
        /// 匹配第一个字符
        /// </summary>
        /// <param name="RegexString"></param>
        /// <param name="srceStr"></param>
        /// <returns></returns>
        public static string GetRegValue(string RegexString, string srceStr)
        {
            // A null groupnum makes the full overload return the whole first match.
            return GetRegValue(RegexString, srceStr, null);
        }

        /// <summary>
        /// 获取匹配的值
        /// </summary>
        /// <param name="RegexString"></param>
        /// <param name="srceStr"></param>
        /// <param name="groupnum"></param>
        /// <returns></returns>
        public static string GetRegValue(string RegexString, string srceStr, string groupnum)
        {
            return GetRegValue(RegexString, srceStr, groupnum, RegexOptions.None);
        }

        /// <summary>
        /// 获取第一个匹配结果
        /// </summary>
        /// <param name="RegexString"></param>
        /// <param name="srceStr"></param>
        /// <param name="groupnum"></param>
        /// <returns></returns>
        public static string GetRegValue(string RegexString, string srceStr, string groupnum, RegexOptions option)
        {
            // groupnum is a number in text: with pattern (\d+)-(\d+), input a 12-34 and groupnum 2
            // the result is 34; no match or a group number past the last gives an empty string,
            // and non-numeric text throws FormatException.
            string rs = "";
            Regex reg = new Regex(RegexString,option);
            Match ma = reg.Match(srceStr);
            if (ma.Success)
            {
                if (string.IsNullOrEmpty(groupnum))
                {
                    rs = ma.Value;
                }
                else
                {
                    int gnum = Convert.ToInt32(groupnum);
                    if (gnum < ma.Groups.Count)
                    {
                        rs = ma.Groups[gnum].Value;
                    }
                    else
                    {
                        rs = "";//无匹配
                    }
                }
            }
            return rs;
        }

        /// <summary>
        /// 获取集合
        /// </summary>
        /// <param name="RegexString"></param>
        /// <param name="srceStr"></param>
        /// <returns></returns>
        public static MatchCollection GetRegValues(string RegexString, string srceStr)
        {

            // Case-sensitive, unlike ExecuteRegReplace; the returned collection runs the search
            // lazily as it is read.
            Regex reg = new Regex(RegexString);
            MatchCollection mc = reg.Matches(srceStr);
            return mc;
        }

        /// <summary>
        /// 获取指定行列Match值
        /// </summary>
        /// <param name="ms"></param>
        /// <param name="rowIndex">行索引，从0开始</param>
        /// <param name="columnIndex">列索引，从0开始</param>
        /// <returns></returns>
        public static string ReadMatchCollection(MatchCollection ms, int rowIndex, int columnIndex)
        {
            string msg = "";
            // Rows are matches and columns are groups, column 0 being the whole match; an index
            // past the end on either axis gives an empty string.
            if (rowIndex < ms.Count && columnIndex < ms[rowIndex].Groups.Count)
            {
                msg = ms[rowIndex].Groups[columnIndex].Value;
            }
            return msg;

        }
        #endregion

        #region 字符串加密解密

        /// <summary>
        /// 获取MD5密文16位或32位
        /// </summary>
        /// <param name="str"></param>
        /// <param name="bitN"></param>
        /// <returns></returns>
        public static string GetMD5(string str, int bitN)
        {
            // Encoding.Default is the machine's ANSI code page, so the same non-ASCII text can
            // hash differently on machines with other code pages.
            byte[] b = System.Text.Encoding.Default.GetBytes(str);

            MD5 md5 = new MD5CryptoServiceProvider();
            if (bitN == 16)
            {
                // The 16-character form is bytes 4 to 11 of the hash, the middle of the
                // 32-character form; any bitN other than 16 gives all 32 upper-case hex digits.
                string s = BitConverter.ToString(md5.ComputeHash(b), 4, 8);
                return s.Replace("-", "");
            }
            string returnStr = BitConverter.ToString(md5.ComputeHash(b));
            return returnStr.Replace("-", "");
        }

        /// <summary>
        /// 转换为对应的Unicode
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string Escape(string s)
        {
            StringBuilder sBuilder = new StringBuilder();
            // Each UTF-16 code unit becomes %u plus four hex digits, high byte first because
            // Encoding.Unicode is little-endian: A gives bytes 41 00 and so %u0041; letters are
            // escaped too, and a character outside the BMP becomes two %u groups.
            byte[] bytes = System.Text.Encoding.Unicode.GetBytes(s);
            for (int i = 0; i < bytes.Length; i += 2)
            {
                sBuilder.Append("%u");
                sBuilder.Append(bytes[i + 1].ToString("X2"));
                sBuilder.Append(bytes[i].ToString("X2"));
            }
            return sBuilder.ToString();
        }

        /// <summary>
        /// 反转义为Unicode
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string UnEscape(string str)
        {
            // Null input gives an empty string instead of throwing.
            if (str == null)
                return string.Empty;
            StringBuilder retBuilder = new StringBuilder();
            int len = str.Length;
            int i = 0;
            while (i != len)
            {
                // Uri.IsHexEncoding accepts only % followed by two hex digits; HexUnescape turns
                // that into one character with that code and moves i past all three, so a%20b
                // gives a b, and any other character is copied as is.
                if (Uri.IsHexEncoding(str, i))
                {
                    retBuilder.Append(Uri.HexUnescape(str, ref i));
                }
                else
                {
                    retBuilder.Append(str[i++]);
                }
            }
            return retBuilder.ToString();

        }
        #endregion

        #region 将阿拉伯数字转换成中文字符串

        /// <summary>
        /// 将阿拉伯数字转换成中文数字
        /// </summary>
        /// <param name="ni_intInput"></param>
        /// <returns></returns>
        public static string GetCNLower(int ni_intInput)
        {
            return NumberToChinese.GetCNLower(ni_intInput);
        }

        #endregion

        #region 从身份证中获取生日，格式为1980-01-01(年-月-日)

        /// <summary>
        /// 从身份证中获取生日
        /// </summary>
        /// <param name="cardTxt">身份证</param>
        /// <returns></returns>
        public static string GetBirthdayFromID(string cardTxt)
        {
            // Passes a null format, leaving the output form to IdCard.GetBirthdayFromID.
            return GetBirthdayFromID(cardTxt, null);
        }
        /// <summary>
        /// 从身份证中获取生日
        /// </summary>
        /// <param name="cardTxt">身份证</param>
        /// <param name="format">默认为yyyy-MM-dd,如果为空，则返回yyyyMMdd</param>
        /// <returns></returns>
        public static string GetBirthdayFromID(string cardTxt, string format)
        {
            return IdCard.GetBirthdayFromID(cardTxt, format);
        }
        #endregion
    }
}
