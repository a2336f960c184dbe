/*
 * Turns stored picture paths into image URLs for views. The one-argument PicUrl normalises a path
 * and puts imgServerUrl in front. The three-argument PicUrl rewrites the path to a size-specific
 * thumbnail, creates that thumbnail file the first time it is missing, and falls back to the
 * one-argument form if anything throws. A null, DBNull or empty value gives a fixed placeholder
 * under ConfigConst.ImgServerUrl.
 */
using Obrobex.DBUtility;
using Obrobex.Function;
using System;
using System.Web;

namespace ObneBex.SYS
{
    /// <summary>
    /// 网站视图图片路径
    /// </summary>
    public static class WebUrl
    {
        private static string imgServerUrl = "";

        public static string PicUrl(object picUrl)
        {
            string strPicUrl = "";
            if (picUrl != null && picUrl != DBNull.Value)
            {
                strPicUrl = picUrl.ToString();
            }
            if (string.IsNullOrEmpty(strPicUrl))
            {
                return SYS.Config.ConfigConst.ImgServerUrl + "Themes/front/wu.jpg";

            }
            else
                return string.Format("{0}/{1}", imgServerUrl, strPicUrl.Replace('\\', '/').TrimStart('/').ToLower());
        }

        public static string PicUrl(object picUrl, int width, int height)
        {
            try
            {


                string strPicUrl = "";
                if (picUrl != null && picUrl != DBNull.Value)
                {
                    // Example: "\UpFiles\a.JPG" at 200x150 becomes
                    // "/upfiles/thumbnail/200_150/a.jpg".
                    strPicUrl = picUrl.ToString().Replace('\\', '/').ToLower().Replace("upfiles", "upfiles/thumbnail/" + width + "_" + height);
                }
                if (string.IsNullOrEmpty(strPicUrl))
                {
                    return SYS.Config.ConfigConst.ImgServerUrl + "Themes/front/wu.jpg";
                }
                else
                {
                    var fullUrl = HttpContext.Current.Server.MapPath(strPicUrl);
                    if (!System.IO.File.Exists(fullUrl))
                    {
                        // A thumbnail is generated only for paths starting with /upfiles. Other
                        // paths are returned even when no file exists at them.
                        if (strPicUrl.StartsWith("/upfiles"))
                        {

                            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(fullUrl)); ;

                            var thumType = "Cut";
                            // Width 0 selects "H", height 0 selects "W", and both nonzero select
                            // "Cut"; MakeThumbnail receives this mode.
                            if (width == 0)
                                thumType = "H";
                            else if (height == 0)
                                thumType = "W";

                            // The source is the original picUrl mapped to disk, and the target is
                            // the thumbnail path checked above.
                            FilesOP.MakeThumbnail(HttpContext.Current.Server.MapPath(picUrl.ToString()), fullUrl, width, height, thumType);

                        }

                    }

                    return string.Format("{0}{1}", imgServerUrl, strPicUrl);

                }
            }
            catch (Exception ex)
            {
                // The exception is logged under App_Data/logs, then the unresized URL from the
                // one-argument overload is returned.
                FilesOP.WriteErrLog(ex.ToString(), HttpContext.Current.Server.MapPath("~/App_Data/logs/"), true, true);

                return PicUrl(picUrl);

            }

        }
    }
}
