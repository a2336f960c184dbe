/*
 * Encrypts and decrypts UTF-8 text with the framework's Rijndael class, fixing the key and IV
 * bytes at construction. Each call creates its own transform, so one instance can be reused.
 * Decrypto turns any exception into an empty string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Obrobex.Safe
{
    /// <summary>
    /// Rijndael(AES) 加解密，CBC/PKCS7，密文为 Base64。
    /// 密钥与向量为任意字符串：取其 UTF-8 字节，密钥补零或截断为32字节，向量为16字节。
    /// </summary>
    public class Rijndael
    {
        private readonly byte[] key;
        private readonly byte[] iv;

        public Rijndael(string key, string iv)
        {
            this.key = Bytes(key, 32);
            this.iv = Bytes(iv, 16);
        }

        private static byte[] Bytes(string s, int length)
        {
            byte[] b = Encoding.UTF8.GetBytes(s ?? "");
            // Array.Resize pads with zero bytes or cuts off the tail. Example: a 10-byte key
            // string gets 22 zero bytes, and two key strings that differ only after byte 32 act
            // the same.
            Array.Resize(ref b, length);
            return b;
        }

        /// <summary>
        /// 加密，返回 Base64
        /// </summary>
        public string Encrypto(string source)
        {
            byte[] data = Encoding.UTF8.GetBytes(source ?? "");
            // The 32-byte key selects a 256-bit key. The block size stays at the default 128 bits,
            // which matches the 16-byte IV.
            using (RijndaelManaged r = new RijndaelManaged())
            using (ICryptoTransform t = r.CreateEncryptor(key, iv))
            {
                return Convert.ToBase64String(t.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// 解密 Base64 密文；密文无效（如被篡改的Cookie）时返回空串
        /// </summary>
        public string Decrypto(string source)
        {
            try
            {
                byte[] data = Convert.FromBase64String(source);
                using (RijndaelManaged r = new RijndaelManaged())
                using (ICryptoTransform t = r.CreateDecryptor(key, iv))
                {
                    // Padding is checked inside TransformFinalBlock, so a wrong key usually throws
                    // and yields "". Bytes that are not valid UTF-8 do not throw and come out as
                    // replacement characters.
                    return Encoding.UTF8.GetString(t.TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
