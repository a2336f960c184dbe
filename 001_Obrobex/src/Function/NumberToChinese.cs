/*
 * Turns numbers into Chinese numeral text in three ways. GetCNLower walks an int from its lowest
 * digit upward, putting each digit and its unit in front and then merging runs of 零. NumToCNUpper
 * parses a double and appends a financial digit for each digit character, with a unit chosen from
 * the size left after repeated division by 10. NumToChinese takes a digit string in groups of four
 * from the left, with 拾/佰/仟 inside a group and 万/亿/万亿 between groups.
 */
using System;
using System.Text.RegularExpressions;

namespace Obrobex.Function
{
    /// <summary>
    /// 数字转换，把数字转成中文，如一万二千三百四十五 代替12345
    /// </summary>
    public abstract class NumberToChinese
    {
        /// <summary>
        /// 小写中文数字
        /// </summary>
        public static string GetCNLower(int ni_intInput)
        {
            string rs = "";
            int nl_intMod;
            int li_intDigit;
            int li_intCursor = 0, li_intNumBegin = 0;
            string[] s = new string[10] { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };   //定义
            string[] t = new string[6] { "", "十", "百", "千", "万", "亿" };
            nl_intMod = ni_intInput;
            li_intNumBegin = 0;
            // For non-negative input this is simply nl_intMod > 0, so 0 and negative numbers
            // return "".
            while (nl_intMod / 10 > 0 || nl_intMod > 0)  //当数值除10整到只剩一位时，还需运行一次。
            {
                //nl_intMod为除10取余
                li_intDigit = nl_intMod % 10; //留下最后位数
                //到十万、亿、十亿位时，重新确定单位
                if (li_intNumBegin == 5)
                    { li_intCursor = 1; }
                else if (li_intNumBegin == 8)
                    { li_intCursor = 5; }
                else if (li_intNumBegin == 9)
                    { li_intCursor = 1; }
                //如果此位数值大于0
                if (li_intDigit > 0)
                {
                    // A trace of 10203: position 0 gives 三, position 1 gives 零, position 2 gives
                    // 二百, position 3 gives 零, and position 4 gives 一万. The result is 一万零二百零三.
                    rs = s[li_intDigit] + t[li_intCursor] + rs;  //汉字数字rs累加了t[li_intCursor] 十、百、千、万、亿
                }
                else if (li_intNumBegin == 4 && (nl_intMod / 10) % 1000 > 0)
                {
                    // A zero in the ten-thousands place still adds 万 when higher digits of that group are non-zero.
                    rs = t[4] + rs;
                }
                else
                {
                    // Other zero digits add 零 with no unit.
                    rs = s[li_intDigit] + rs;
                }
                li_intCursor++;  //下一位的单位
                nl_intMod /= 10;  //除以10
                li_intNumBegin++;
            }
            // The pattern matches any run of 零, and each run becomes a single 零.
            rs = Regex.Replace(rs, "零零*零*", "零"); //将所有多个连在一起的0替换成一个
            // A zero run that ends just below 万 must not leave 零 in front of 万.
            rs = Regex.Replace(rs, "零万", "万");
            return rs;
        }



        /// <summary>
        /// 大写中文数字
        /// </summary>
        /// <param name="var">阿拉伯数字</param> 
        /// <returns>返回大转中转换结果</returns>
        public static string NumToCNUpper(string var)
        {
            string rs = "";
            bool _NotDig1AreNum;    //判断是否是数字
            double _NumValue;       //数字大小
            // double.Parse throws on text that is not a number. Zero and negative values skip the
            // loop and return "零".
            _NumValue = double.Parse(var);
            if (_NumValue > 0)      //如果数字大于0那么就开始从低位到高位循环
            {
                // Characters that are not digits, such as '.', fall to the default branch and get
                // no unit.
                char[] Chars = _NumValue.ToString().ToCharArray();  //返回转成压缩字符串 Unicode

                foreach (char item in Chars)
                {
                    _NotDig1AreNum = false;
                    switch (item)
                    {
                        case '1':
                            rs += "壹";
                            break;
                        case '2':
                            rs += "贰";
                            break;
                        case '3':
                            rs += "叁";
                            break;
                        case '4':
                            rs += "肆";
                            break;
                        case '5':
                            rs += "伍";
                            break;
                        case '6':
                            rs += "陆";
                            break;
                        case '7':
                            rs += "柒";
                            break;
                        case '8':
                            rs += "捌";
                            break;
                        case '9':
                            rs += "玖";
                            break;
                        case '0':
                            rs += "零";
                            break;
                        default:
                            _NotDig1AreNum = true;
                            break;
                    }
                    if (_NotDig1AreNum == false)    //是数字，那么就可以分区间加分，角等等
                    {
                        // Dividing before the range checks picks the unit for the current digit.
                        // Trace of 12.5: '1' gives 1.25, so 拾; '2' gives 0.125, so 元; '.' is
                        // skipped; '5' gives 0.0125, so 角. The result is 壹拾贰元伍角.
                        _NumValue = _NumValue / (double)10;
                        if (_NumValue >= 0.001 && _NumValue < 0.009999999999)
                        {
                            rs += "分";
                        }
                        else if (_NumValue >= 0.01 && _NumValue < 0.099999999999)
                        {
                            rs += "角";
                        }
                        else if (_NumValue >= 0.1 && _NumValue < 0.999999999999)
                        {
                            rs += "元";
                        }
                        else if (_NumValue >= 1 && _NumValue < 9.999999999999)
                        {
                            rs += "拾";
                        }
                        else if (_NumValue >= 10 && _NumValue < 99.999999999999)
                        {
                            rs += "佰";
                        }
                        else if (_NumValue >= 100 && _NumValue < 999.999999999999)
                        {
                            rs += "仟";
                        }
                        else if (_NumValue >= 1000 && _NumValue < 9999.999999999998)
                        {
                            rs += "万";
                        }
                        else if (_NumValue >= 10000 && _NumValue < 100000)
                        {
                            rs += "拾";
                        }
                        else if (_NumValue >= 100000 && _NumValue < 1000000)
                        {
                            rs += "佰";
                        }
                        else if (_NumValue >= 1000000 && _NumValue < 10000000)
                        {
                            rs += "仟";
                        }
                        else if (_NumValue >= 10000000 && _NumValue < 100000000)
                        {
                            rs += "亿";
                        }
                    }
                }
            }
            else
                rs = "零";

            return rs;
        }


        //把大额数字转汉子 
        public static string NumToChinese(string x)
        {
            string[] units = new string[10] { "零", "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖" };
            string[] digits = new string[4] { "", "拾", "佰", "仟" };
            string[] denominations = new string[4] { "", "万", "亿", "万亿" };
            string result = "";
            int zero_count = 0;
            int x_len = x.Length;
            // The leftmost group holds the leftover digits. "123456789" has 9 digits, giving
            // groups "1", "2345" and "6789" (segment_len 3).
            int quotient = x_len % 4;
            int segment_len = quotient > 0 ? x_len / 4 + 1 : x_len / 4;
            for (int i = segment_len; i > 0; i--)
            {
                int p_len = 4;
                // Only the first, leftmost group can be shorter than four digits.
                if (i == segment_len && quotient != 0)
                {
                    p_len = quotient;
                }
                string s = x.Substring(zero_count, p_len);
                int s_len = s.Length;
                for (int j = 0; j < s_len; j++)
                {
                    // Every character must be a digit, or Convert.ToInt32 throws.
                    int d = Convert.ToInt32(s.Substring(j, 1));
                    // A zero adds 零 only when the next digit in the same group is non-zero and the
                    // result does not already end in 零. Zeros at the end of a group add nothing.
                    if (d == 0)
                    {
                        if (j < s_len - 1)
                        {
                            if (Convert.ToInt32(s.Substring(j + 1, 1)) > 0)
                            {
                                if (!result.EndsWith(units[d]))
                                    result += units[d];
                            }
                        }
                    }
                    else
                    {
                        // Since && binds more loosely than |, this means (ends with 零 or result is
                        // empty) and d is 1 in the tens place. So "12" becomes 拾贰 rather than 壹拾贰.
                        if (result.EndsWith(units[0]) | result.Length == 0 && d == 1 && j == s_len - 2)
                        {
                        }
                        else
                        {
                            result += units[d];
                        }
                        result += digits[s_len - j - 1];
                    }
                }
                zero_count += p_len;
                // i counts down from segment_len, so the leftmost of three groups gets
                // denominations[2] = 亿. Only four groups have names, so input longer than 16
                // digits runs past the array.
                if (i < segment_len)
                {
                    //如果这一段至于为0，就不加上亿/万
                    if (Convert.ToInt32(s) != 0)
                        result += denominations[i - 1];
                }
                else
                {
                    // The leftmost group always gets its name. "123456789" becomes
                    // 壹亿贰仟叁佰肆拾伍万陆仟柒佰捌拾玖.
                    result += denominations[i - 1];
                }
            }
            return result;
        }

    }
}
