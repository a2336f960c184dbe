// Stand-in for the YouZan (kdt) open-API client class KDTApiKit, written from its callers in
// 008_ObneBexSYSBLL/src/YouZan/YouZanBLL.cs: get/post of one API method with signed parameters.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace ObneBex.SYS.BLL.YouZan
{
    public class KDTApiKit
    {
        /// <summary>
        /// API入口,appSetting YouZanApiUrl
        /// </summary>
        private static readonly string apiUrl = ConfigurationManager.AppSettings["YouZanApiUrl"] ?? "https://open.koudaitong.com/api/entry";

        private readonly string appId;
        private readonly string appSecret;

        public KDTApiKit(string appId, string appSecret)
        {
            this.appId = appId;
            this.appSecret = appSecret;
        }

        /// <summary>
        /// GET调用,参数与签名放在查询串中
        /// </summary>
        public string get(string method, IDictionary<string, string> parameters)
        {
            StringBuilder url = new StringBuilder(apiUrl).Append('?');
            foreach (KeyValuePair<string, string> p in SignParams(method, parameters))
            {
                url.Append(HttpUtility.UrlEncode(p.Key)).Append('=').Append(HttpUtility.UrlEncode(p.Value, Encoding.UTF8)).Append('&');
            }
            using (WebClient wc = new WebClient())
            {
                wc.Encoding = Encoding.UTF8;
                return wc.DownloadString(url.ToString().TrimEnd('&'));
            }
        }

        /// <summary>
        /// POST调用(multipart/form-data),files中的文件都以fileKey为字段名上传
        /// </summary>
        public string post(string method, IDictionary<string, string> parameters, IDictionary<string, object> files, string fileKey)
        {
            string boundary = "----kdt" + DateTime.Now.Ticks.ToString("x");
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(apiUrl);
            req.Method = "POST";
            req.ContentType = "multipart/form-data; boundary=" + boundary;
            using (Stream rs = req.GetRequestStream())
            {
                foreach (KeyValuePair<string, string> p in SignParams(method, parameters))
                {
                    KDTUtil.WritePart(rs, boundary, "Content-Disposition: form-data; name=\"" + p.Key + "\"\r\n\r\n", Encoding.UTF8.GetBytes(p.Value ?? ""));
                }
                foreach (object o in files.Values)
                {
                    KDTUtil.FileParameter f = (KDTUtil.FileParameter)o;
                    KDTUtil.WritePart(rs, boundary, "Content-Disposition: form-data; name=\"" + fileKey + "\"; filename=\"" + f.FileName + "\"\r\nContent-Type: " + f.ContentType + "\r\n\r\n", f.File);
                }
                byte[] end = Encoding.UTF8.GetBytes("--" + boundary + "--\r\n");
                rs.Write(end, 0, end.Length);
            }
            using (WebResponse resp = req.GetResponse())
            using (StreamReader sr = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
            {
                return sr.ReadToEnd();
            }
        }

        /// <summary>
        /// 业务参数加上系统参数(app_id,method,timestamp,format,v,sign_method)及sign
        /// sign = md5(appSecret + 按参数名排序的"名值"串 + appSecret),小写十六进制
        /// </summary>
        private SortedDictionary<string, string> SignParams(string method, IDictionary<string, string> parameters)
        {
            SortedDictionary<string, string> all = new SortedDictionary<string, string>(parameters, StringComparer.Ordinal);
            all["app_id"] = appId;
            all["method"] = method;
            all["timestamp"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            all["format"] = "json";
            all["v"] = "1.0";
            all["sign_method"] = "md5";
            StringBuilder sb = new StringBuilder(appSecret);
            foreach (KeyValuePair<string, string> p in all)
            {
                sb.Append(p.Key).Append(p.Value);
            }
            sb.Append(appSecret);
            all["sign"] = KDTUtil.Md5(sb.ToString());
            return all;
        }
    }
}
