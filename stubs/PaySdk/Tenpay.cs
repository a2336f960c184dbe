// Stand-in for the TenPay SDK classes (tenpay for the PC pay pages, tenpayWap for the WAP pay pages),
// written from their callers in this project (011 tenpay and tenpaywap pages). Signing: the parameters
// but sign and empty values, sorted by name (ordinal), joined as name=value&...&key=KEY, MD5 over the
// UTF-8 bytes in upper-case hex. The PC gateway address is the appSetting tenPayGateUrl.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Xml;

namespace tenpayWap
{
    /// <summary>A request to the gateway: parameters, key and address; the signed URL.</summary>
    public class RequestHandler
    {
        protected HttpContext httpContext;
        protected string key = "";
        protected string gateUrl = "";
        protected Hashtable parameters = new Hashtable();

        public RequestHandler(HttpContext httpContext)
        {
            this.httpContext = httpContext;
        }

        public virtual void init()
        {
            parameters.Clear();
        }

        public void setKey(string key)
        {
            this.key = key;
        }

        public void setGateUrl(string gateUrl)
        {
            this.gateUrl = gateUrl;
        }

        public void setParameter(string parameter, string parameterValue)
        {
            parameters[parameter] = parameterValue ?? "";
        }

        /// <summary>Signs the parameters (sign joins them) and gives the gateway address with them.</summary>
        public string getRequestURL()
        {
            parameters["sign"] = TenpayUtil.Sign(parameters, key);
            return gateUrl + "?" + string.Join("&", parameters.Keys.Cast<string>().OrderBy(k => k, StringComparer.Ordinal)
                .Select(k => k + "=" + HttpUtility.UrlEncode((string)parameters[k], Encoding.UTF8)));
        }
    }

    /// <summary>A gateway's notice or return: its parameters (query and form) and their signature.</summary>
    public class ResponseHandler
    {
        protected HttpContext httpContext;
        protected string key = "";
        protected Hashtable parameters = new Hashtable();

        public ResponseHandler(HttpContext httpContext)
        {
            this.httpContext = httpContext;
            foreach (var coll in new[] { httpContext.Request.QueryString, httpContext.Request.Form })
                foreach (string k in coll.AllKeys)
                    if (k != null) parameters[k] = coll[k];
        }

        public void setKey(string key)
        {
            this.key = key;
        }

        public string getParameter(string parameter)
        {
            return (string)parameters[parameter] ?? "";
        }

        public bool isTenpaySign()
        {
            return string.Equals(TenpayUtil.Sign(parameters, key), getParameter("sign"), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Writes a page that takes the browser on to url.</summary>
        public void doShow(string url)
        {
            httpContext.Response.Write("<meta http-equiv=\"refresh\" content=\"0;url=" + HttpUtility.HtmlAttributeEncode(url) + "\">");
        }
    }

    /// <summary>The WAP pay page's return to callback_url.</summary>
    public class WapPayPageResponseHandler : ResponseHandler
    {
        public WapPayPageResponseHandler(HttpContext httpContext) : base(httpContext)
        {
        }
    }

    /// <summary>The gateway's XML answer to a server call: one element per parameter under the root.</summary>
    public class ClientResponseHandler
    {
        private Hashtable parameters = new Hashtable();

        public void setContent(string content)
        {
            var doc = new XmlDocument();
            doc.LoadXml(content);
            foreach (XmlNode n in doc.DocumentElement.ChildNodes)
                if (n is XmlElement) parameters[n.Name] = n.InnerText;
        }

        public string getParameter(string parameter)
        {
            return (string)parameters[parameter] ?? "";
        }
    }

    /// <summary>GET of a URL from the server, its answer, status and error.</summary>
    public class TenpayHttpClient
    {
        private string reqContent = "", resContent = "", errInfo = "", charset = "UTF-8";
        private int timeOut = 60, responseCode;

        public void setCharset(string charset)
        {
            this.charset = charset;
        }

        public void setReqContent(string reqContent)
        {
            this.reqContent = reqContent;
        }

        public void setTimeOut(int timeOut)
        {
            this.timeOut = timeOut;
        }

        public bool call()
        {
            try
            {
                var req = (HttpWebRequest)WebRequest.Create(reqContent);
                req.Timeout = timeOut * 1000;
                using (var resp = (HttpWebResponse)req.GetResponse())
                using (var reader = new StreamReader(resp.GetResponseStream(), Encoding.GetEncoding(charset)))
                {
                    responseCode = (int)resp.StatusCode;
                    resContent = reader.ReadToEnd();
                }
                return responseCode == 200;
            }
            catch (WebException ex)
            {
                errInfo = ex.Message;
                if (ex.Response is HttpWebResponse) responseCode = (int)((HttpWebResponse)ex.Response).StatusCode;
                return false;
            }
        }

        public string getResContent()
        {
            return resContent;
        }

        public string getErrInfo()
        {
            return errInfo;
        }

        public int getResponseCode()
        {
            return responseCode;
        }
    }

    public static class TenpayUtil
    {
        private static readonly Random random = new Random();

        /// <summary>length random digits.</summary>
        public static string BuildRandomStr(int length)
        {
            var sb = new StringBuilder();
            lock (random)
                for (int i = 0; i < length; i++) sb.Append(random.Next(10));
            return sb.ToString();
        }

        public static string UrlEncode(string instr, string charset)
        {
            return HttpUtility.UrlEncode(instr, Encoding.GetEncoding(charset));
        }

        internal static string Sign(Hashtable parameters, string key)
        {
            string s = string.Concat(parameters.Keys.Cast<string>().Where(k => k != "sign" && !string.IsNullOrEmpty((string)parameters[k]))
                .OrderBy(k => k, StringComparer.Ordinal).Select(k => k + "=" + parameters[k] + "&")) + "key=" + key;
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("X2")));
        }
    }
}

namespace tenpay
{
    /// <summary>The PC pay request: the signed request sent to the gateway (appSetting tenPayGateUrl).</summary>
    public class PayRequestHandler : tenpayWap.RequestHandler
    {
        public PayRequestHandler(HttpContext httpContext) : base(httpContext)
        {
        }

        public override void init()
        {
            base.init();
            gateUrl = WebConfigurationManager.AppSettings["tenPayGateUrl"];
        }

        public string getGateUrl()
        {
            return gateUrl;
        }

        public Hashtable getAllParameters()
        {
            return parameters;
        }

        /// <summary>Sends the browser to the signed request URL.</summary>
        public void doSend()
        {
            httpContext.Response.Redirect(getRequestURL());
        }
    }

    /// <summary>The PC gateway's return to return_url.</summary>
    public class PayResponseHandler : tenpayWap.ResponseHandler
    {
        public PayResponseHandler(HttpContext httpContext) : base(httpContext)
        {
        }
    }

    public static class TenpayUtil
    {
        public static string BuildRandomStr(int length)
        {
            return tenpayWap.TenpayUtil.BuildRandomStr(length);
        }
    }
}
