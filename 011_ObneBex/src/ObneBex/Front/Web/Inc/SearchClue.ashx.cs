/*
 * Answers keyword-suggestion requests by filtering the in-memory tag table with the query-string
 * keyword and writing the matching rows as text. The body is compressed with gzip or deflate when
 * the client accepts either. The keyword is escaped before it is placed in the filter expression,
 * and the compression filter is installed before the single write, so it covers the whole body.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Runtime.Serialization.Json;
using System.IO.Compression;
using System.Text;
using Obrobex.DBUtility;
using Obrobex.Function;

namespace ObneBex.Front.Web.Inc
{
    /// <summary>
    /// 首页的搜索关键词提示
    /// </summary>
    public class SearchClue : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string re = context.Request.QueryString["keyword"];
            string str = "";
            // A missing or empty keyword ends the request with an empty body, before any filtering
            // or compression.
            if (string.IsNullOrEmpty(re)) { context.Response.Write(""); return; }
            string kw = EscapeFilterValue(re);
            // Matches tags whose name contains the keyword or whose pinyin or ABC index starts
            // with it. Rows must have orderID 0 or above and a TFID other than 12, and results are
            // sorted by ABCIndex.
            DataRow[] drs = ObneBex.Front.COM.Config.TagDT.Select("(tagName like '%" + kw + "%' or PinYin like '" + kw + "%' or ABCIndex like '" + kw + "%') and orderID>=0 and TFID not in(12)", "ABCIndex");
            str = drs.ToJson("pinyin","tagname","TFID");

            #region 用GZIP 或DEFLATE 压缩

            // Any exception while setting up compression is ignored, and the text is still written
            // below.
            try
            {
                System.Web.HttpRequest request = context.Request;
                string acceptEncoding = request.Headers["Accept-Encoding"];
                if (!String.IsNullOrEmpty(acceptEncoding))
                {
                    acceptEncoding = acceptEncoding.ToUpperInvariant();
                    System.Web.HttpResponse response = context.Response;
                    // GZIP is checked first, so a header listing both encodings gets gzip. The
                    // header was upper-cased, so the match ignores case.
                    if (acceptEncoding.Contains("GZIP"))
                    {
                        response.Filter = new GZipStream(response.Filter,
                          CompressionMode.Compress);
                        response.AppendHeader("Content-encoding", "gzip");
                    }
                    else if (acceptEncoding.Contains("DEFLATE"))
                    {
                        response.Filter = new DeflateStream(response.Filter,
                          CompressionMode.Compress);
                        response.AppendHeader("Content-encoding", "deflate");
                    }
                }
            }
            catch (Exception)
            {
            }
            #endregion
            context.Response.Write(str);
        }

        /// <summary>
        /// 转义筛选表达式中的引号和通配符
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                // Wildcards and brackets are wrapped in brackets so LIKE matches them literally,
                // and a single quote is doubled so the string literal stays closed. For example,
                // 50% becomes 50[%] and O'Neil becomes O''Neil.
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    sb.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    sb.Append("''");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        public bool IsReusable
        {
            get
            {
                // False makes ASP.NET create a new handler for each request instead of reusing
                // this one.
                return false;
            }
        }

    }
}
