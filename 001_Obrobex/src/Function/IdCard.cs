/*
 * Validates Chinese resident ID numbers of 18 or 15 characters and reads the birth date and sex
 * from them. Check trims the input and chooses a method by length. Check18 and Check15 test the
 * digits, a two-digit province prefix and the embedded date, and Check18 also tests the final
 * check character. Check18 and Check15 do not trim, and the extraction methods match the format
 * with their own regexes without calling Check.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Obrobex.Function
{
    /// <summary>
    /// 身份证验证类
    /// </summary>
    public class IdCard
    {
        /// <summary>
        /// 验证Id;18位,15位,出生地,出生日期,验证码等
        /// </summary>
        public static bool Check(string Id)
        {
            // Only Check trims, so padded input passed straight to Check18 or Check15 fails on
            // length or parsing.
            if (string.IsNullOrEmpty(Id)) return false;
            Id = Id.Trim();
            //18位
            if (Id.Length == 18)
            {
                return Check18(Id);
            }

            //15位
            else if (Id.Length == 15)
            {
                return Check15(Id);
            }

            return false;
        }

        /// <summary>
        /// 针对18位身份证进行验证
        /// </summary>
        public static bool Check18(string Id)
        {
            // The first 17 characters must be digits with a non-zero first digit (at least 10^16).
            // With x or X changed to 0, the whole string must still parse.
            long n = 0;

            long a = 0;

            //首先它不能是0，其次，他只能包含数字和x(X)，而且只能在最后出现。 
            if (long.TryParse(Id.Remove(17), out n) == false || n < Math.Pow(10, 16) ||
              long.TryParse(Id.Replace('x', '0').Replace('X', '0'), out a) == false)
            {
                return false;//数字验证 
            }

            // The codes are separated by 'x', so a two-digit match can only be a complete code and
            // never spans two neighbouring codes.
            string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
            //这个是系统的省代码：把身份证中前置的省代码去掉 
            if (address.IndexOf(Id.Remove(2)) == -1)
            {
                return false;
            }
            //地区验证 
            string birth = Id.Substring(6, 8).Insert(6, "-").Insert(4, "-");

            // The date is taken from characters 7 to 14. "19900307" becomes "199003-07" and then
            // "1990-03-07"; the later insertion point comes first so index 4 stays valid.
            // Impossible dates such as Feb 30 fail TryParse.
            DateTime Time = new DateTime();
            if (DateTime.TryParse(birth, out Time) == false)
            {
                return false;//日期验证 
            }

            // The check characters are indexed by the weighted sum mod 11, and remainder 2 maps to
            // "x".
            string[] arrVarifyCode = ("1,0,x,9,8,7,6,5,4,3,2").Split(',');

            // The 17 weights apply to the first 17 digits in order.
            string[] Wi = ("7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2").Split(',');

            char[] ai = Id.Remove(17).ToCharArray();

            int sum = 0;

            for (int i = 0; i < 17; i++)
            {
                //校验码是根据把身份证的十七位数字和系数相乘的结果，相加后模上11，对应可能出现的11个数字， 
                sum += int.Parse(Wi[i]) * int.Parse(ai[i].ToString());
            }

            // y receives sum mod 11. For example, a sum of 189 gives 189 − 187 = 2, which expects
            // "x". The last character is lowercased, so "X" also passes.
            int y = -1;

            //最后用Sum除11,TryParse完结果的余数就是第18位数字 
            Math.DivRem(sum, 11, out y);
            //判断最后一位验证码是否正确 
            if (arrVarifyCode[y] != Id.Substring(17, 1).ToLower())
            {
                return false;
            }
            return true;
        }
 

        /// <summary>
        /// 针对15位的身份证进行验证
        /// </summary>
        public static bool Check15(string Id)
        {
            long n = 0;
            // All 15 characters must be digits, and the first must not be zero.
            if (long.TryParse(Id, out n) == false || n < Math.Pow(10, 14))
            {
                return false;//数字验证 
            }

            string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
            //这个是系统的省代码 
            if (address.IndexOf(Id.Remove(2)) == -1)
            {
                return false;
            }
            //地区验证 

            string birth = Id.Substring(6, 6).Insert(4, "-").Insert(2, "-");
            // "900307" becomes "90-03-07", which is parsed as a two-digit year under the current
            // culture's rules. There is no check digit in this format.
            DateTime Time = new DateTime();
            if (DateTime.TryParse(birth, out Time) == false)
            {
                return false;//日期验证 
            }

            return true;
        }

        /// <summary>
        /// 从身份证中获取出生日期
        /// </summary>
        /// <param name="cardTxt">身份证号</param>
        /// <returns>生日日期</returns>
        public static string GetBirthdayFromID(string cardTxt)
        {
            return GetBirthdayFromID(cardTxt, null);
        }

        /// <summary>
        /// 从身份证中获取出生日期
        /// </summary>
        /// <param name="cardTxt">身份证号</param>
        /// <returns>生日日期,格式 yyyy-mm-dd</returns>
        public static string GetBirthdayFromID(string cardTxt, string format)
        {
            if (string.IsNullOrEmpty(cardTxt)) return "";
            string birthday = "";

            //18位身份证，出生日期 yyyyMMdd格式
            Regex reg = new Regex(@"^(([\d]{18})|([\d]{17}x))$", RegexOptions.IgnoreCase);
            // The 18-character pattern accepts a trailing x in either case. 15-digit numbers get
            // "19" put in front, so 15-digit codes are always read as 19xx years.
            if (reg.IsMatch(cardTxt))
            {
                birthday = cardTxt.Substring(6, 8);
            }
            else
            {
                //15身份证，出生日期 yyMMdd格式
                reg = new Regex(@"^[\d]{15}$");
                if (reg.IsMatch(cardTxt))
                {
                    birthday = cardTxt.Substring(6, 6);
                    birthday = "19" + birthday;
                }
            }

            if (!string.IsNullOrEmpty(birthday))
            {

                // "19900307" becomes "1990/03/07" and, with the default format, "1990-3-07". A
                // date that does not parse, or input that matches neither pattern, gives "".
                format = string.IsNullOrEmpty(format) ? "yyyy-M-dd" : format;

                birthday = birthday.Insert(6, "/");
                birthday = birthday.Insert(4, "/");

                try
                {
                    birthday = Convert.ToDateTime(birthday).ToString(format);
                }
                catch
                {
                    birthday = "";
                }

            }

            return birthday;
        }

        /// <summary>
        /// 从身份证中获取出性别  1:男   2：女  0：未知
        /// </summary>
        /// <param name="cardTxt">身份证号</param>
        /// <returns>1:男   2：女  0：未知</returns>
        public static string GetSexFromID(string cardTxt)
        {
            if (string.IsNullOrEmpty(cardTxt)) return "0";
            string sex = string.Empty;

            //18位身份证，第17位表示性别  偶数为女性 奇数为男性
            Regex reg = new Regex(@"^(([\d]{18})|([\d]{17}x))$", RegexOptions.IgnoreCase);
            if (reg.IsMatch(cardTxt))
            {
                sex = cardTxt.Substring(16, 1);
            }
            else
            {
                //15身份证，第15位表示性别  偶数为女性 奇数为男性
                reg = new Regex(@"^[\d]{15}$");
                if (reg.IsMatch(cardTxt))
                {
                    sex = cardTxt.Substring(14, 1);
                }
                else
                {
                    return "0";
                }
            }

            // Odd digits give "1" and even digits give "2". Characters of any other form gave "0"
            // above. For example, an 18-character code with '3' at index 16 gives "1".
            return Convert.ToInt32(sex) % 2 == 0 ? "2" : "1";
        }
    }
}
