// Stand-in for the third-party EncodeMy library (simplified/traditional Chinese conversion), written
// from its callers in this project (011 LineController). The conversion is handed on to Debian's
// libopencc (package libopencc1.1) with its t2s.json / s2t.json configurations.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace EncodeMy
{
    /// <summary>
    /// Script of a text.
    /// </summary>
    public enum ConvertType
    {
        Simplified,
        Traditional
    }

    /// <summary>
    /// Simplified/traditional Chinese conversion.
    /// </summary>
    public class EncodeRobert
    {
        private const string Lib = "libopencc.so.1.1";

        [DllImport(Lib)]
        private static extern IntPtr opencc_open(string configFileName);

        [DllImport(Lib)]
        private static extern IntPtr opencc_convert_utf8(IntPtr opencc, byte[] input, UIntPtr length);

        [DllImport(Lib)]
        private static extern void opencc_convert_utf8_free(IntPtr str);

        [DllImport(Lib)]
        private static extern int opencc_close(IntPtr opencc);

        /// <summary>
        /// Converts text from one script to the other; the same script returns the text unchanged.
        /// </summary>
        public string SCTCConvert(ConvertType from, ConvertType to, string text)
        {
            if (from == to || string.IsNullOrEmpty(text)) return text;
            IntPtr cc = opencc_open(from == ConvertType.Traditional ? "t2s.json" : "s2t.json");
            try
            {
                byte[] input = Encoding.UTF8.GetBytes(text);
                IntPtr output = opencc_convert_utf8(cc, input, (UIntPtr)input.Length);
                try
                {
                    int len = 0;
                    while (Marshal.ReadByte(output, len) != 0) len++;
                    byte[] bytes = new byte[len];
                    Marshal.Copy(output, bytes, 0, len);
                    return Encoding.UTF8.GetString(bytes);
                }
                finally
                {
                    opencc_convert_utf8_free(output);
                }
            }
            finally
            {
                opencc_close(cc);
            }
        }
    }
}
