/*
 * Builds image and site URLs from configured base addresses. PicUrl maps a stored picture path
 * onto the image server and falls back to a default image when the path is empty. Its sized
 * overload also creates a cropped thumbnail under upfiles/thumbnail/{width}_{height} the first
 * time one is asked for. IndexUrl reads its base on each call, while the image and visa bases are
 * read into static fields when the class is first used.
 */
using System;
using Obrobex.Function;
using System.Web;
using System.IO;
using ObneBex.Front.COM;

namespace ObneBex.Front.Web.Controllers
{
    /// <summary>
    /// 负责返回各种类型的URL地址
    /// </summary>
    public static class WebUrl
    {
        /// <summary>
        /// Read once at type initialization; later changes to WebConfig.ImgServerUrl are not picked
        /// up.
        /// </summary>
        private static string imgServerUrl = WebConfig.ImgServerUrl;
        public static string PicUrl(object picUrl)
        {

            string _picUrl = "";
            if (picUrl != null && picUrl != DBNull.Value)
            {
                _picUrl = picUrl.ToString();
            }
            if (string.IsNullOrEmpty(_picUrl))
            {
                return string.Format("{0}/Themes/front/wu.jpg", imgServerUrl);
            }
            else
            {
                // Backslashes become slashes, the leading slash is trimmed and the path is
                // lower-cased; e.g. \UpFiles\A.JPG becomes {server}/upfiles/a.jpg.
                return string.Format("{0}/{1}", imgServerUrl,
                    _picUrl.Replace('\\', '/').TrimStart('/').ToLower());
            }
        }

        /// <summary>
        /// 若缩率图未生成，则生成
        /// </summary>
        public static string PicUrl(object picUrl, int width, int height)
        {
         

            try
            {
                string _picUrl = "";
                if (picUrl != null && picUrl != DBNull.Value)
                {
                    // e.g. /UpFiles/A.jpg at 100 by 80 becomes /upfiles/thumbnail/100_80/a.jpg;
                    // every occurrence of upfiles is replaced, and no leading slash is trimmed
                    // here.
                    _picUrl = picUrl.ToString().Replace('\\', '/').ToLower().Replace("upfiles", "upfiles/thumbnail/" + width + "_" + height);
                }

                if (string.IsNullOrEmpty(_picUrl))
                {
                    return string.Format("{0}/Themes/front/wu.jpg", imgServerUrl);
                }


                string img = HttpContext.Current.Server.MapPath(_picUrl);
                // Thumbnails are generated only for paths starting with /upfiles; other paths
                // return their URL whether or not the file exists.
                if (!File.Exists(img) && _picUrl.StartsWith("/upfiles"))
                {
                    // The source file is located from the unchanged picUrl, not from the
                    // lower-cased thumbnail path.
                    string img2 = HttpContext.Current.Server.MapPath(picUrl.ToString());
                    if (File.Exists(img2))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(img)); //先创建目录，如果不存在目录，则生成不下
                        FilesOP.MakeThumbnail(HttpContext.Current.Server.MapPath(picUrl.ToString()), img, width, height, "Cut");

                    }
                    else
                    {
                        // A missing source is logged to App_Data/noPic, and the thumbnail URL is
                        // still returned.
                        FilesOP.WriteErrLog("图片不存在：" + img2 + "\r\n请求Url:" + HttpContext.Current.Request.Url.AbsoluteUri,
                            HttpContext.Current.Server.MapPath("~/App_Data/noPic/"), true, true);
                    }
                }

                // No separator is inserted, so the URL is well formed only when _picUrl begins
                // with a slash, unlike the one-argument overload.
                return string.Format("{0}{1}", imgServerUrl, _picUrl);
            }
            catch(Exception ex)
            {
                FilesOP.WriteErrLog(ex.ToString(), HttpContext.Current.Server.MapPath("~/App_Data/logs/"), true, true);
                // Any exception falls back to the original-size URL from the one-argument
                // overload.
                return PicUrl(picUrl);
            }
        }


        /// <summary>
        /// 相对网站首页
        /// </summary>
        public static string IndexUrl(string url = null)
        {
            string faqIndex = WebConfig.WebIndexUrl;
            if (!string.IsNullOrWhiteSpace(url))
            {
                // The leading slash of url is removed and none is added, so the result relies on
                // WebIndexUrl ending in a slash.
                faqIndex = faqIndex + url.TrimStart('/');
            }
            return faqIndex;
        }

        static string VisaUrl = WebConfig.VisaUrl;
        public static string VisaIndex()
        {
            // VisaUrl is used as the format string, so braces in the configured value would make
            // string.Format throw.
            string url = string.Format(@VisaUrl);
            return url;
        }

        public static string VisaArea(object pinyin)
        {
            // e.g. a pinyin of abc gives VisaUrl followed by /#abc.
            string url = string.Format(@VisaUrl + "/#{0}", pinyin);
            return url;
        }

        public static string VisaCountry(object pinyin)
        {
            string url = string.Format(@VisaUrl + "/visa/{0}", pinyin);
            return url;
        }

        public static string VisaShow(object VisaID)
        {
            // Builds the same /visa/{0} path as VisaCountry, with an ID in place of the pinyin.
            string url = string.Format(@VisaUrl + "/visa/{0}", VisaID);
            return url;
        }



    }
}
