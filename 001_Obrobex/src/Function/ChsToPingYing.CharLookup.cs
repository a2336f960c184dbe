/*
 * Turns a Chinese character into pinyin. GetGBCode gets the character's GB-encoded bytes, and how
 * it handles Big5 input depends on the system default code page. GetIdxInPys maps the two-byte
 * code to an index into the pys table. GetCharPy builds pys through InitPys on first use and
 * formats the entry as a first letter, as pinyin, or as pinyin with a tone digit, in one of three
 * letter cases. InitPys fills every double-byte GBK position by calling ICU's Han-Latin
 * transliterator through P/Invoke.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Obrobex.Function
{
    /// <summary>
    ///  通过汉字生成汉字拼音首字母(支持简体 繁体)
    /// </summary>
    public partial class ChsToPingYing
    {
        /// <summary>
        /// 获取汉字的GB2312Bit
        /// </summary>
        /// <param name="char1">汉字</param>
        /// <param name="fromBig5">true:传入的是Big5字 false:传入的是GB2312字</param>
        private byte[] GetGBCode(string char1,bool fromBig5)
        {
            // Code page 950 is the system default here, so its bytes are Big5: Big5 input takes the
            // GB18030 encoder and GB2312 input the GB2312 encoder to get GB bytes.
            if (Encoding.Default == Encoding.GetEncoding(950))
            {
                if (fromBig5) return Encoding.GetEncoding(54936).GetBytes(char1);
                return Encoding.GetEncoding(936).GetBytes(char1);
            }

            // Under any other default code page, the input is encoded with the default encoding
            // and its bytes are converted from code page 950 to GB18030 (54936).
            if (fromBig5)
            {
                byte[] bs = Encoding.Default.GetBytes(char1);
                return Encoding.Convert(Encoding.GetEncoding(950), Encoding.GetEncoding(54936), bs);
            }
            
            // Non-Big5 input is encoded directly with GBK (936) on every code page.
            return Encoding.GetEncoding(936).GetBytes(char1);
        }

        /// <summary>
        /// 获取汉字索引
        /// </summary>
        private int GetIdxInPys(byte[] bits)
        {
            // A null array, a single byte, or a first byte of 128 or less (ASCII) has no table
            // entry and gives -1.
            if (bits == null) return -1;
            if (bits.Length < 2) return -1;
            if (bits[0] <= (byte)128) return -1;
            // 24832 = 192 × 0x81 + 0x40, so this equals (b0 − 0x81) × 192 + (b1 − 0x40), the
            // layout InitPys uses. For example, bytes 0xB0 0xA1 give 47 × 192 + 97 = 9121.
            int ret = 192 * bits[0] + bits[1] - 24832;
            if (ret < 0) return -1;
            return ret;
        }

        public enum PyContentType
        {
            FirstLetter=0,
            PinYin=1,
            PinYinAndTone=2
        }

        public enum PyStyle
        {
            FirstCapital = 0,
            Upper=1,
            Lower=2
        }

        /// <summary>
        /// 获取汉字的拼音
        /// </summary>
        /// <param name="idx">汉字索引</param>
        /// <param name="contentType">拼音内容</param>
        /// <param name="style">拼音风格</param>
        private string GetCharPy(int idx, PyContentType contentType, PyStyle style)
        {
            // The table is built on first use.
            if (pys == null) InitPys();
            // This also catches the -1 from GetIdxInPys. The table has 126 × 192 = 24192 entries.
            if (idx < 0 || idx >= pys.Length) return "";
            if (pys[idx] == "") return "";
            string outs;
            switch(contentType)
            {
                case PyContentType.PinYinAndTone:
                    outs = pys[idx];
                    break;
                case PyContentType.PinYin:
                    // Dropping the last character removes the tone digit: "zhong1" becomes
                    // "zhong".
                    outs = StrHelper.SubLeft(pys[idx], pys[idx].Length - 1);
                    break;
                default:
                    // Takes the first character of the entry (the right end is the tone mark).
                    outs = StrHelper.SubLeft(pys[idx], 1);
                    break;
            }
            switch (style)
            {
                case PyStyle.Lower:
                    return outs;
                case PyStyle.Upper:
                    return outs.ToUpper();
                default:
                    // FirstCapital uppercases only the first character: "zhong" becomes "Zhong".
                    // For a one-letter result, SubRight(outs, 0) is empty, so "z" becomes "Z".
                    return StrHelper.SubLeft(outs, 1).ToUpper() + StrHelper.SubRight(outs, outs.Length - 1);
            }
        }

        /// <summary>
        /// These entry points carry ICU's version suffix, so libicui18n.so.72 with exactly that
        /// major version must be loadable at run time.
        /// </summary>
        [DllImport("libicui18n.so.72", EntryPoint = "utrans_openU_72", CharSet = CharSet.Unicode)]
        private static extern IntPtr utrans_openU(string id, int idLength, int dir, IntPtr rules, int rulesLength, IntPtr parseError, ref int status);

        [DllImport("libicui18n.so.72", EntryPoint = "utrans_transUChars_72", CharSet = CharSet.Unicode)]
        private static extern void utrans_transUChars(IntPtr trans, StringBuilder text, ref int textLength, int textCapacity, int start, ref int limit, ref int status);

        [DllImport("libicui18n.so.72", EntryPoint = "utrans_close_72")]
        private static extern void utrans_close(IntPtr trans);

        /// <summary>
        /// 生成拼音数据：下标即 GetIdxInPys 的GBK编码位置（首字节0x81起，每首字节192格），
        /// 每个汉字用 ICU 的 Han-Latin 转写，声调写成末尾数字（轻声为5，ü 写作 v），如 "zhong1"；非汉字为空串
        /// </summary>
        private void InitPys()
        {
            Encoding gbk = Encoding.GetEncoding(936);
            // There are 126 lead bytes (0x81–0xFE) times 192 trail slots (0x40–0xFF), the same
            // grid GetIdxInPys indexes.
            string[] table = new string[126 * 192];
            int status = 0;
            // "Han-Latin" is opened in the forward direction. An id length of -1 means the id
            // string is null-terminated.
            IntPtr trans = utrans_openU("Han-Latin", -1, 0, IntPtr.Zero, 0, IntPtr.Zero, ref status);
            for (int i = 0; i < table.Length; i++)
            {
                string c = gbk.GetString(new byte[] { (byte)(0x81 + i / 192), (byte)(0x40 + i % 192) });
                // The buffer is given 32 UTF-16 units of room. length and limit go in as the input
                // length and come back as the transliterated length.
                StringBuilder sb = new StringBuilder(c, 32);
                int length = c.Length, limit = c.Length;
                status = 0;
                utrans_transUChars(trans, sb, ref length, 32, 0, ref limit, ref status);
                // FormD splits each tone mark off as a separate combining character so the checks
                // below can find it. For example, "zhōng" becomes "zho" + U+0304 + "ng".
                string py = sb.ToString(0, length).Normalize(NormalizationForm.FormD);
                // Macron gives 1, acute 2, caron 3, grave 4, and no mark 5.
                string tone = py.Contains("\u0304") ? "1" : py.Contains("\u0301") ? "2" : py.Contains("\u030C") ? "3" : py.Contains("\u0300") ? "4" : "5";
                // This has to run before the mark stripping below, or the diaeresis would be
                // removed and ü would turn into a plain u.
                py = py.Replace("u\u0308", "v");
                py = System.Text.RegularExpressions.Regex.Replace(py, "[\u0300-\u036F]", "");
                // Any result that is not only ASCII lowercase letters is stored as empty. This
                // covers punctuation, symbols and Latin letters in the grid.
                table[i] = System.Text.RegularExpressions.Regex.IsMatch(py, "^[a-z]+$") ? py + tone : "";
            }
            utrans_close(trans);
            // pys is assigned only after the whole table has been filled.
            pys = table;
        }


        private class StrHelper
        {
            public static string Mid(string str, int start, int length)
            {
                // The arguments are clamped instead of throwing: a negative start or length
                // becomes 0, a start past the end gives "", and the length is cut to fit. For
                // example, Mid("zhong", 3, 10) returns "ng".
                if (str == "") return "";
                if (start < 0) start = 0;
                if (length < 0) length = 0;
                if (start >= str.Length)
                {
                    start = 0;
                    length = 0;
                }
                if ((start + length) > str.Length) length = str.Length - start;
                return str.Substring(start, length);
            }
            public static string SubLeft(string str, int length)
            {
                return Mid(str, 0, length);
            }
            public static string SubRight(string str, int length)
            {
                // If length is larger than the string, start goes negative and is clamped to 0, so
                // SubRight("ab", 5) returns "ab".
                return Mid(str, str.Length - length, length);
            }
        }

    }
}
