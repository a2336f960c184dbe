/*
 * An MVC action filter that, before the action runs, wraps the response output in a GZip or
 * Deflate compressing stream based on the request's Accept-Encoding. It adds a matching
 * Content-encoding header. Gzip is chosen when both encodings are listed.
 */
using System.IO.Compression;
using System.Web;
using System.Web.Mvc;

namespace ObneBex
{
    /// <summary>
    /// 压缩输出：浏览器接受 gzip 或 deflate 时，按其压缩动作的响应内容
    /// </summary>
    public class CompressFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            HttpRequestBase request = filterContext.HttpContext.Request;
            HttpResponseBase response = filterContext.HttpContext.Response;
            // A missing header becomes "" and gets no compression. Lowercasing lets "GZIP" match
            // too.
            string acceptEncoding = (request.Headers["Accept-Encoding"] ?? "").ToLower();
            if (acceptEncoding.Contains("gzip"))
            {
                response.AppendHeader("Content-encoding", "gzip");
                // The compressor wraps the current Filter, so output is compressed first and then
                // passes through any filter already set.
                response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);
            }
            else if (acceptEncoding.Contains("deflate"))
            {
                response.AppendHeader("Content-encoding", "deflate");
                response.Filter = new DeflateStream(response.Filter, CompressionMode.Compress);
            }
        }
    }
}
