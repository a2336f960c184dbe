/*
 * Sends one GET or POST through HttpWebRequest and collects the raw bytes, decoded text, headers,
 * status and cookies into an HttpResult. Parameters from HttpParameter.GetParameter are
 * URL-encoded into one query string. For GET it is appended to the URL; for POST it is written as
 * a form body. The same encoding that encodes the parameters also decodes the response.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace ObneBex.Front.BLL.HttpUtil
{
    /// <summary>
    /// Http请求(HttpWebRequest)
    /// </summary>
    public class HttpHelper
    {
        /// <summary>
        /// 发出请求并读取返回内容;服务器返回错误状态时也读取其内容
        /// </summary>
        public HttpResult GetHtml(HttpParameter item)
        {
            Encoding encoding = item.Encoding ?? Encoding.UTF8;
            // Any other method, compared case-insensitively and including null, is sent as GET.
            bool isPost = "POST".Equals(item.Method, System.StringComparison.OrdinalIgnoreCase);
            StringBuilder query = new StringBuilder();
            if (item.GetParameter != null)
            {
                foreach (var p in item.GetParameter)
                {
                    // Keys and values are URL-encoded with the chosen encoding and joined with &,
                    // so {a:"x y", b:null} gives a=x+y&b=.
                    query.Append(query.Length > 0 ? "&" : "").Append(HttpUtility.UrlEncode(p.Key, encoding)).Append('=').Append(HttpUtility.UrlEncode(p.Value ?? "", encoding));
                }
            }
            string url = item.URL;
            if (!isPost && query.Length > 0)
            {
                // Uses & when the URL already carries a query, so p?x=1 plus a=2 becomes
                // p?x=1&a=2.
                url += (url.Contains("?") ? "&" : "?") + query;
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = isPost ? "POST" : "GET";
            // A new empty container per call sends no cookies, but it is what lets
            // response.Cookies be filled.
            request.CookieContainer = new CookieContainer();
            if (isPost)
            {
                byte[] body = encoding.GetBytes(query.ToString());
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = body.Length;
                using (Stream s = request.GetRequestStream())
                {
                    s.Write(body, 0, body.Length);
                }
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                // Failures that carry no response, such as name resolution or timeouts, are
                // rethrown. HTTP error statuses are read like successes, so the caller sees their
                // body and StatusCode.
                if (ex.Response == null)
                {
                    throw;
                }
                response = (HttpWebResponse)ex.Response;
            }
            HttpResult result = new HttpResult();
            using (response)
            using (MemoryStream ms = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(ms);
                result.ResultByte = ms.ToArray();
                result.Html = encoding.GetString(result.ResultByte);
                result.Header = response.Headers;
                result.StatusCode = response.StatusCode;
                result.StatusDescription = response.StatusDescription;
                result.Cookie = response.Headers[HttpResponseHeader.SetCookie];
                result.CookieCollection = response.Cookies;
            }
            return result;
        }
    }
}
