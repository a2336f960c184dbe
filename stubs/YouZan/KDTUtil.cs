// Stand-in for the YouZan (kdt) SDK helper KDTUtil, written from its callers in
// 008_ObneBexSYSBLL/src/YouZan/YouZanBLL.cs (FileParameter) and the KDTApiKit stand-in beside it.
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ObneBex.SYS.BLL.YouZan
{
    public static class KDTUtil
    {
        /// <summary>
        /// 上传的文件
        /// </summary>
        public class FileParameter
        {
            public byte[] File;
            public string FileName;
            public string ContentType;

            public FileParameter(byte[] file, string fileName, string contentType)
            {
                File = file;
                FileName = fileName;
                ContentType = contentType;
            }
        }

        internal static string Md5(string s)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(s)))
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        internal static void WritePart(Stream rs, string boundary, string head, byte[] body)
        {
            byte[] h = Encoding.UTF8.GetBytes("--" + boundary + "\r\n" + head);
            rs.Write(h, 0, h.Length);
            rs.Write(body, 0, body.Length);
            rs.Write(new byte[] { 13, 10 }, 0, 2);
        }
    }
}
