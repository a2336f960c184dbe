/*
 * Produces and checks MD5-based signatures. The key is appended to the string to sign, the text is
 * encoded with the named charset and hashed, and the hash is written as 32 lowercase hex
 * characters. Verify recomputes the signature through Sign and compares it with the supplied one.
 */
using System.Web;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Com.AliPayCyberBank
{
    /// <summary>
    /// 类名：AlipayMD5
    /// 功能：MD5加密类
    /// 详细：MD5加密类
    /// </summary>
    public sealed class AlipayMD5
    {
        #region 构造函数
        /// <summary>
        /// AlipayMD5构造函数
        /// </summary>
        public AlipayMD5()
        {
        }
        #endregion

        #region 生成签名结果
        /// <summary>
        /// 生成签名结果
        /// </summary>
        /// <param name="prestr">要签名的字符串</param>
        /// <param name="key">安全校验码</param>
        /// <param name="_input_charset">编码格式</param>
        /// <returns>签名结果</returns>
        public static string Sign(string prestr, string key, string _input_charset)
        {
            StringBuilder sb = new StringBuilder(32);
            // The key goes after the signed text, so the hash covers "prestr" followed by "key"
            // with no separator.
            prestr = prestr + key;
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] t = md5.ComputeHash(Encoding.GetEncoding(_input_charset).GetBytes(prestr));
            for (int i = 0; i < t.Length; i++)
            {
                // Format "x" drops the leading zero for bytes below 16; for example, 0x0a gives
                // "a" and PadLeft makes it "0a". The 16 hash bytes therefore always give 32
                // characters.
                sb.Append(t[i].ToString("x").PadLeft(2, '0'));
            }
            return sb.ToString();
        }
        #endregion

        #region 验证签名
        /// <summary>
        /// 验证签名
        /// </summary>
        /// <param name="prestr">要签名的字符串</param>
        /// <param name="sign">签名结果</param>
        /// <param name="key">安全校验码</param>
        /// <param name="_input_charset">编码格式</param>
        /// <returns>签名结果</returns>
        public static bool Verify(string prestr, string sign, string key, string _input_charset)
        {
            string mysign = Sign(prestr, key, _input_charset);
            // This is an exact, case-sensitive string comparison, so a signature sent in uppercase
            // hex does not match.
            if (mysign == sign)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
