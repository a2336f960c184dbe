/*
 * Serves one or more JavaScript or CSS files named in the request URL as a single response, gzip-
 * or deflate-compressed when the browser accepts it. Init fixes the time, lowercased URL and HTTP
 * context that every later step shares. Compress then checks the URL characters and turns the URL
 * into files through ClearPath and GetServerFileInfo. It answers 304 when the browser's
 * If-Modified-Since text matches the newest file time. Otherwise GetDataBytes joins the files,
 * compresses them and keeps the bytes in the web cache under a key built from the encoding and
 * URL, reusing them while the stored time still matches.
 */
using System;
using System.Web;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections;
using System.IO.Compression;
using System.Text;

namespace Obrobex.Extension
{
    /// <summary>
    /// Each instance is bound to one request through the context captured at construction; all
    /// three constructors read HttpContext.Current, so they need a live request.
    /// </summary>
    public class CompressJsOrCss
    {

        #region 属性

        /// <summary>
        /// 当前时间
        /// </summary>
        private DateTime NowTime;
        /// <summary>
        /// 当前上下文
        /// </summary>
        private HttpContext CurrentContext;
        /// <summary>
        /// 完整URL地址
        /// </summary>
        private string Url;
        /// <summary>
        /// URL正则表达式验证器
        /// </summary>
        private static readonly Regex UrlReg = new Regex("^[-&,=:/?.\\w]+$", RegexOptions.IgnoreCase);
        /// <summary>
        /// 新的一行
        /// </summary>
        private static readonly byte[] newLine = Encoding.UTF8.GetBytes("\r\n");

        #endregion

        #region 构造

        /// <summary>
        /// 压缩JS或CSS
        /// </summary>
        public CompressJsOrCss()
        {
            // Uses the path plus query of the current request, for example
            // /js/a.js.aspx?/js/b.js.aspx, so the list of files travels in the URL itself.
            Init(DateTime.Now, HttpContext.Current.Request.Url.PathAndQuery, HttpContext.Current);
        }

        public CompressJsOrCss(DateTime nowTime)
        {
            Init(nowTime, HttpContext.Current.Request.Url.PathAndQuery, HttpContext.Current);
        }

        /// <summary>
        /// Lets a caller supply the URL to serve instead of the one requested; nowTime is still the
        /// fallback client time and the timestamp in log entries.
        /// </summary>
        public CompressJsOrCss(DateTime nowTime, string url)
        {
            Init(nowTime, url, HttpContext.Current);
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="nowTime"></param>
        /// <param name="url"></param>
        /// <param name="currentContext"></param>
        private void Init(DateTime nowTime, string url, HttpContext currentContext)
        {
            this.NowTime = nowTime;
            // Lowercasing here puts the regex check, the .css/.js suffix tests and the cache key
            // on one case, so A.JS and a.js share one cache entry.
            this.Url = url.ToLower();
            this.CurrentContext = currentContext;
        }

        #endregion

        #region 压缩文件

        /// <summary>
        /// 压缩文件
        /// </summary>
        public void Compress()
        {
            //验证URL地址的合法性
            if (!UrlReg.IsMatch(Url))
            {
                // Any character outside letters, digits, underscore and - & , = : / ? . fails the
                // check, for example a space or %, and the request ends with 404 before any file
                // is touched.
                CurrentContext.Response.StatusCode = 404;
                CurrentContext.Response.Write("非法URL地址");
                CurrentContext.Response.Flush();
                CurrentContext.Response.End();
                return;
            }
            
            //获取文件信息
            DateTime serverLastModified;
            string errMsg;
            // Comes back null with errMsg set when any listed path is not a .css/.js file or does
            // not exist; otherwise serverLastModified is the newest write time among the files.
            FileInfo[] fis = GetServerFileInfo(Url, out serverLastModified, out errMsg);
            if (fis == null)
            {
                CurrentContext.Response.StatusCode = 404;
                CurrentContext.Response.Write(errMsg);
                CurrentContext.Response.Flush();
                CurrentContext.Response.End();
                return;
            }
            
            //获取数据
            serverLastModified = serverLastModified > DateTime.Now ? DateTime.MinValue : serverLastModified;//不能大于当前时间
            // Falls back to NowTime when the header is missing or unparsable, which normally
            // differs from every file time and so leads to a full response.
            DateTime cientModified = GetClientLastModified();
            if (serverLastModified.ToString() == cientModified.ToString())//浏览器的最后修改时间和服务器的最后修改时间比较（故意用String值做比较，防止DateTime值的秒和毫秒之间的轻微差异导致的Bug）
            {
                // The 304 carries no body and returns without ending the response, unlike the
                // other exits.
                CurrentContext.Response.CacheControl = "public";
                CurrentContext.Response.StatusCode = 304;
                return;
            }

            //从服务器获取新数据，采用编码压缩
            string opContentEncoding = string.Empty;
            // opContentEncoding comes back as gzip, deflate or empty and always describes how
            // opData was encoded, since it becomes the Content-encoding header below.
            byte[] opData = GetDataBytes(fis, serverLastModified, out opContentEncoding);

            //设置浏览器缓存
            CurrentContext.Response.CacheControl = "public";//指示响应被所有的Cache接收；
            // Sends the newest file time as Last-Modified; a browser echoing it back in
            // If-Modified-Since is what later produces the 304.
            CurrentContext.Response.Cache.SetLastModified(serverLastModified);

            //设置ContentType
            if (Url.Contains(".css."))
            {
                // The test looks for .css. or .js. inside the URL, which holds for names like
                // a.css.aspx; a URL such as /a.css?x gets no ContentType set here.
                CurrentContext.Response.ContentType = "text/css";
            }
            else if (Url.Contains(".js."))
            {
                CurrentContext.Response.ContentType = "application/x-javascript";
            }

            //添加Content-Encoding和 Content-Length
            if (!string.IsNullOrEmpty(opContentEncoding))
            {
                CurrentContext.Response.AppendHeader("Content-encoding", opContentEncoding);
            }
            // Content-Length is the size of the bytes actually written, which is the compressed
            // size whenever an encoding is set.
            CurrentContext.Response.AppendHeader("Content-Length", opData.Length.ToString());
            //写入数据
            CurrentContext.Response.BinaryWrite(opData);
            CurrentContext.Response.Flush();
            // Ending the response stops the rest of the ASP.NET pipeline from adding output after
            // the file data.
            CurrentContext.Response.End();
        }

        #endregion

        #region 获取文件的压缩数据（最核心的代码）

        /// <summary>
        /// 获取文件的数据（压缩过）
        /// </summary>
        /// <param name="fis"></param>
        /// <param name="serverLastModified"></param>
        /// <param name="contentEncoding"></param>
        /// <returns></returns>
        private byte[] GetDataBytes(FileInfo[] fis, DateTime serverLastModified, out string contentEncoding)
        {
            //初始化参数
            byte[] datas = null;
            string acceptEncoding = CurrentContext.Request.Headers["Accept-Encoding"];
            // Upper-casing makes the checks below case-insensitive; gzip wins when both are
            // listed, and an absent header means no compression.
            acceptEncoding = string.IsNullOrEmpty(acceptEncoding) ? "" : acceptEncoding.ToUpperInvariant();
            contentEncoding = string.Empty;
            if (acceptEncoding.Contains("GZIP"))
            {
                contentEncoding = "gzip";
            }
            else if (acceptEncoding.Contains("DEFLATE"))
            {
                contentEncoding = "deflate";
            }

            //从缓存中获取数据
            string cacheKey = CreateCacheKey(Url, contentEncoding);
            // The key starts with the encoding name, so gzip, deflate and plain versions of the
            // same URL are stored apart and a hit always has the encoding the client asked for.
            Object opData = Obrobex.CacheCls.WebCache.GetCache(cacheKey);
            if (opData != null)
            {
                CacheData cacheData = opData as CacheData;
                DateTime lastModified = cacheData.ModifiedDate;
                // A cached entry is used only when its stored time prints the same as the current
                // newest file time; editing any of the files changes that time and forces a
                // rebuild.
                if (lastModified.ToString() == serverLastModified.ToString())
                {
                    datas = cacheData.Content;
                }
                else
                {
                    opData = null;
                }
            }

            //从源文件获取数据
            if (datas == null)
            {
                MemoryStream ms = new MemoryStream();
                if (string.IsNullOrEmpty(contentEncoding))
                {
                    // Each file is read as text, re-encoded as UTF-8 and followed by CRLF, so a.js
                    // and b.js give a.js, CRLF, b.js, CRLF; the break keeps the last line of one
                    // file from joining the first line of the next.
                    for (int i = 0; i < fis.Length; i++)
                    {
                        byte[] data = Encoding.UTF8.GetBytes(File.ReadAllText(fis[i].FullName));
                        ms.Write(data, 0, data.Length);
                        ms.Write(newLine, 0, newLine.Length);
                    }
                }
                else
                {
                    Stream zip = null;
                    if (contentEncoding == "gzip")
                    {
                        zip = new GZipStream(ms, CompressionMode.Compress);
                    }
                    else if (contentEncoding == "deflate")
                    {
                        zip = new DeflateStream(ms, CompressionMode.Compress);
                    }
                    // Same joining as the plain branch, written through the compression stream so
                    // only compressed bytes reach ms.
                    for (int i = 0; i < fis.Length; i++)
                    {
                        byte[] data = Encoding.UTF8.GetBytes(File.ReadAllText(fis[i].FullName));
                        zip.Write(data, 0, data.Length);
                        zip.Write(newLine, 0, newLine.Length);
                    }
                    //注：如果不关闭zip流，将导致解压后的数据缺失。关闭后，则解压数据完整。
                    zip.Close();
                    zip.Dispose();
                }
                ms.Close();
                ms.Dispose();
                // MemoryStream.ToArray still returns the written bytes after Close and Dispose;
                // the zip stream has to be closed first so its final block is already in ms.
                datas = ms.ToArray();

                //重新加入缓存
                CacheData cacheData = new CacheData();
                cacheData.ModifiedDate = serverLastModified;
                cacheData.Content = datas;
                // The new entry replaces any stale one under the same key, and each rebuild is
                // logged under App_Data/CompressJsOrCss.
                Obrobex.CacheCls.WebCache.SetCache(cacheKey, cacheData);
                Obrobex.Function.FilesOP.WriteErrLog(NowTime.ToString("yyyy-MM-dd HH:mm:ss.fff") + "创建压缩缓存：" + cacheData.ModifiedDate.ToString("yyyy-MM-dd HH:mm:ss.fff") + "," + cacheKey, CurrentContext.Server.MapPath("~/App_Data/CompressJsOrCss/"), false, true);
            }
            return datas;
        }

        #region 压缩缓存类

        /// <summary>
        /// 压缩缓存类
        /// </summary>
        private class CacheData
        {
            /// <summary>
            /// The final bytes, already compressed for the encoding named in the cache key.
            /// </summary>
            public byte[] Content { get; set; }
            /// <summary>
            /// The newest file time the bytes were built from, compared as text against the current
            /// one before reuse.
            /// </summary>
            public DateTime ModifiedDate { get; set; }
        }

        #endregion


        #region 创建缓存KEY

        /// <summary>
        /// 创建缓存KEY
        /// </summary>
        /// <param name="url"></param>
        /// <param name="contentEncoding"></param>
        /// <returns></returns>
        private string CreateCacheKey(string url, string contentEncoding)
        {
            // Separators and punctuation become underscores and the encoding is prefixed: gzip
            // with /js/a.js,/js/b.js gives gzip_js_a_js__js_b_js, and with no encoding the key
            // begins with the underscore from the leading slash.
            string ret = url.Trim();
            ret = ret.Replace("/", "_");
            ret = ret.Replace(".", "_");
            ret = ret.Replace("?", "_");
            ret = ret.Replace(",", "_");
            ret = ret.Replace("=", "_");
            ret = ret.Replace("\\", "_");
            ret = ret.Replace(":", "_");
            ret = ret.Replace(",", "_");
            ret = contentEncoding + ret;
            return ret;
        }
        #endregion

        #endregion

        #region 获取浏览器上最后修改时间

        /// <summary>
        /// 获取浏览器上最后修改时间，客户端服务器的最后修改时间 
        /// </summary>
        /// <returns></returns>
        private DateTime GetClientLastModified()
        {
            DateTime clientLastModified = NowTime;
            string clientModifiedSince = CurrentContext.Request.Headers["If-Modified-Since"];
            if (!string.IsNullOrEmpty(clientModifiedSince))
            {
                try
                {
                    // Only the text before the first semicolon is parsed, so a value with trailing
                    // parameters still converts; Convert.ToDateTime reads it with the current
                    // culture.
                    clientLastModified = Convert.ToDateTime(clientModifiedSince.Split(';')[0]);
                }
                catch(Exception e)
                {
                    // A malformed date is logged and treated as if the header were absent, rather
                    // than failing the request.
                    Obrobex.Function.FilesOP.WriteErrLog(e.ToString(), CurrentContext.Server.MapPath("~/App_Data/CompressJsOrCss/"), true, true);
                    clientLastModified = NowTime;
                }
            }
            return clientLastModified;
        }
        #endregion

        #region 获取服务器上的文件的最近更新时间

        /// <summary>
        /// 获取服务器上的文件的最近更新时间
        /// </summary>
        /// <param name="url"></param>
        /// <param name="serverLastModified"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        private FileInfo[] GetServerFileInfo(string url, out DateTime serverLastModified, out string errMsg)
        {
            string[] filePaths = ClearPath(url);
            FileInfo fi=null;
            ArrayList fiAry = new ArrayList();
            // Rises to the newest LastWriteTime seen: files written at 10:00 and 10:05 give 10:05.
            serverLastModified = DateTime.MinValue;
            errMsg = string.Empty;
            for (int i = 0; i < filePaths.Length; i++)
            {
                // Each path is made app-relative for MapPath: /js/a.js and js/a.js both become
                // ~/js/a.js, while ~/js/a.js is kept as is.
                if (filePaths[i].StartsWith("/"))
                {
                    filePaths[i] = "~" + filePaths[i];
                }
                else if (!filePaths[i].StartsWith("~/"))
                {
                    filePaths[i] = "~/" + filePaths[i];
                }
                //验证合法性（只能是JS或CSS文件）
                if (filePaths[i].EndsWith(".css")||filePaths[i].EndsWith(".js"))
                {
                    //判断文件是否存在
                    fi = new FileInfo(CurrentContext.Server.MapPath(filePaths[i]));
                    // The first missing file stops the scan and returns null, so one bad entry
                    // fails the whole request.
                    if (!fi.Exists)
                    {
                        errMsg = "“"+url+"”的文件不存在：“"+filePaths[i]+"”";
                        return null;
                    }
                    fiAry.Add(fi);
                    if (fi.LastWriteTime > serverLastModified)
                    {
                        serverLastModified = fi.LastWriteTime;
                    }
                }
                else
                {
                    //添加验证信息
                    errMsg = "非法URL地址“"+url+"”的文件不存在：“"+filePaths[i]+"”";
                    // A path without a .css or .js ending also fails everything; an empty entry,
                    // such as one after a trailing comma, becomes ~/ and lands here.
                    return null;
                }
            }
            // The array keeps the order of the URL, which is the order the files are joined in.
            FileInfo[] fis = (FileInfo[])fiAry.ToArray(typeof(FileInfo));
            return fis;
        }

        /// <summary>
        /// 去除URL中的多余字符
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private string[] ClearPath(string url)
        {
            // Example: /js/a.js.aspx?/js/b.js.aspx&v=1 becomes /js/a.js?/js/b.js&v=1 after the
            // regex, /js/a.js?/js/b.js after cutting at the last &, and then splits on ? into
            // /js/a.js and /js/b.js.
            string[] ret = null;
            //去掉 ".css.aspx" | ".js.aspx" 中的.aspx
            url = Obrobex.Function.StringOP.ExecuteRegReplace(url, @"\.(css|js)\.aspx(,|$|\?|&)", ".$1$2");
            //去掉最后一个&及其之后的附加参数
            int pos = url.LastIndexOf('&');
            // Only the text from the last & onward is dropped; any earlier & stays inside a path
            // segment.
            if (pos >= 0)
            {
                url = url.Substring(0, pos);
            }
            //整理字符路径
            if (url.Contains("?"))
            {
                // ? takes priority as separator; commas split the URL only when it has no ?, as in
                // /js/a.js,/js/b.js.
                ret = url.Split('?');
            }
            else {
                ret = url.Split(',');
            }
            return ret;
        }
        #endregion
    }
}
