/*
 * Holds the outcome of one HTTP call as plain settable properties. These are the body as text and
 * as bytes, the cookies as a header string and as a collection, the response headers, and the
 * status code with its description. The class does no work itself; Address.GetLocList, for
 * example, reads only Html from the result of HttpHelper.GetHtml.
 */
using System.Net;

namespace ObneBex.Front.BLL.HttpUtil
{
    /// <summary> 
    /// Http返回参数类 
    /// </summary> 
    public class HttpResult
    {
        /// <summary> 
        /// Http请求返回的Cookie 
        /// </summary> 
       private string _Cookie;

        /// <summary> 
        /// Cookie对象集合 
        /// </summary> 
        private CookieCollection _CookieCollection;

        /// <summary>
        /// Cookie holds the raw header string and CookieCollection the parsed cookies; nothing here
        /// keeps the two in step.
        /// </summary>
        public string Cookie
        {
            get { return _Cookie; }
            set { _Cookie = value; }
        }

        public CookieCollection CookieCollection
        {
            get { return _CookieCollection; }
            set { _CookieCollection = value; }
        }
    
    

        /// <summary> 
        /// 返回的String类型数据 
        /// </summary> 
       private string _Html;
        public string Html
        {
            get { return _Html; }
            set { _Html = value; }
        }

        /// <summary> 
        /// 返回的Byte数组 
        /// </summary> 
        private byte[] _ResultByte;
        /// <summary>
        /// Set separately from Html, so code reading one cannot assume the other holds the same
        /// content.
        /// </summary>
        public byte[] ResultByte
        {
            get { return _ResultByte; }
            set { _ResultByte = value; }
        }

        /// <summary> 
        /// header对象 
        /// </summary> 
        private WebHeaderCollection _Header;
        public WebHeaderCollection Header
        {
            get { return _Header; }
            set { _Header = value; }
        }

        /// <summary> 
        /// 返回状态说明 
        /// </summary> 
       
        private string _StatusDescription;
        public string StatusDescription
        {
            get { return _StatusDescription; }
            set { _StatusDescription = value; }
        }

        /// <summary> 
        /// 返回状态码
        /// </summary> 
        private HttpStatusCode _StatusCode;
        /// <summary>
        /// Until it is set, this holds the enum's default value 0, which is not an HTTP status.
        /// </summary>
        public HttpStatusCode StatusCode
        {
            get { return _StatusCode; }
            set { _StatusCode = value; }
        }

  
    }
}
