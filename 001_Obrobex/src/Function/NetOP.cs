/*
 * Downloads the raw bytes of a URL with WebClient and decodes them only with the caller's
 * encoding, ignoring any charset the response declares. A WebException gives an empty string.
 */
using System.Net;
using System.Text;

namespace Obrobex.Function
{
    /// <summary>
    /// 网络操作
    /// </summary>
    public static class NetOP
    {
        /// <summary>
        /// 以 GET 取得网址的内容，按 encoding 解码；出错时返回空串
        /// </summary>
        public static string AubOrgCnGetUrltoHtml(string url, Encoding encoding)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    return encoding.GetString(wc.DownloadData(url));
                }
            }
            catch (WebException)
            {
                return "";
            }
        }
    }
}
