/*
 * Base MVC controller that front-site controllers derive from: it keeps a per-browser client ID
 * cookie, serves combined CSS/JS files with Last-Modified caching, sends 301 redirects, and
 * renders views from the shop's own template directory. GetModel or GetModel<T> builds the view
 * model and stores its shop entity in a field, and View, MyView and View404 read that field, so a
 * model must be fetched before a view is returned. MyView finds the template path without regard
 * to case and falls back to View404, which tries the mobile, shop and shared 404 pages in that
 * order.
 */
using System;
using System.Linq;
using System.Web;
using Obrobex.Function;
using System.Web.Mvc;
using System.Web.Routing;
using System.IO;
using System.Security.Principal;
using System.Drawing.Imaging;
using ObneBex.Front.COM;

namespace ObneBex.Front.Web.Controllers
{
    /// <summary>
    /// 控制器基础类
    /// </summary>
    public class BaseCtl : Controller
    {

        /// <summary>
        /// Shop of the current request, set by GetModel when the model carries one; it is null
        /// until then, and View dereferences it.
        /// </summary>
        private ShopEntity shopEntity = null;
        /// <summary>
        /// 增加错误日志处理
        /// </summary>
        /// <param name="intro">错误简要介绍</param>
        /// <param name="errType">错误类型名称</param>
        public delegate void AddErrLog(string intro, string errType);

        public BaseCtl()
        {

            // Empty defaults so views read an empty string rather than null when an action never
            // sets these keys.
            ViewData["toptagid"] = "";
            ViewData["view"] = "";

        }

        /// <summary>
        /// 获取客户端标识
        /// </summary>
        /// <returns></returns>
        public string GetClientID()
        {
            string cltID = "";

            // Reuses the clientID cookie when it has a value; otherwise it issues a new GUID in
            // format "n" (32 hex digits, no dashes) in a cookie that expires at DateTime.MaxValue.
            if (Request.Cookies["clientID"] == null || string.IsNullOrWhiteSpace(Request.Cookies["clientID"].Value))
            {
                cltID = Guid.NewGuid().ToString("n");
                HttpCookie cltIDCookie = new HttpCookie("clientID");
                cltIDCookie.Value = cltID;
                cltIDCookie.Expires = DateTime.MaxValue;

                Response.Cookies.Add(cltIDCookie);
            }
            else
            {
                cltID = Request.Cookies["clientID"].Value;
            }

            return cltID;
        }

        /// <summary>
        /// 用于压缩css和js
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        protected ActionResult CompressJsOrCss(string path, AddErrLog addErrLog)
        {
            // The file list comes from the lowercased request URL, not from the argument.
            path = Request.Url.PathAndQuery.ToLower();


            // Removes the .aspx suffix after .css or .js, e.g. /c/a.css.aspx,/c/b.css becomes
            // /c/a.css,/c/b.css.
            path = StringOP.ExecuteRegReplace(path, @"\.(css|js)\.aspx(,|$|\?)", ".$1$2");


            string[] pArr = null;
            // A ? with no = separates file names, so /j/a.js?/j/b.js gives two files; otherwise
            // the names are comma-separated.
            if (path.Contains("?") && !path.Contains("="))
            {
                pArr = path.Split('?');
            }
            else
            {
                pArr = path.Split(',');
            }

            DateTime toDayD = DateTime.Now;
            FileInfo[] fileInfos = new FileInfo[pArr.Length];
            DateTime fileLastWriteTime = DateTime.MinValue;

            for (int i = 0; i < pArr.Length; i++)
            {
                // Makes each name an app-relative ~/ path for MapPath and WriteFile.
                if (pArr[i].StartsWith("/"))
                {
                    pArr[i] = "~" + pArr[i];
                }
                else
                {
                    pArr[i] = "~/" + pArr[i];
                }

                fileInfos[i] = new FileInfo(Server.MapPath(pArr[i]));

                // Any name that is not .css or .js ends the request with 404, and no file is
                // written.
                if (!IsCssOrJsFile(fileInfos[i]))
                {
                    Response.StatusCode = 404;
                    return null;
                }

                // Keeps the newest write time of all the files, which becomes the Last-Modified
                // value of the combined response.
                if (fileInfos[i].LastWriteTime > fileLastWriteTime)
                {
                    fileLastWriteTime = fileInfos[i].LastWriteTime;
                }
            }


            // Without the header this stays at now, which normally forces a full response.
            DateTime modepeD = DateTime.Now;
            string sinceD = Request.Headers["If-Modified-Since"];
            if (!string.IsNullOrEmpty(sinceD))
            {
                //Thu, 22 Oct 2009 05:55:26 GMT
                //Thu, 22 Oct 2009 06:01:09 GMT;  length=5935
                try
                {
                    // Drops a trailing "; length=..." part before parsing; a header that cannot be
                    // parsed is logged and replaced with now.
                    modepeD = Convert.ToDateTime(sinceD.Split(';')[0]);

                }
                catch (Exception errE)
                {
                    string errMsg = "NS.Com.Ctl.CompressJsOrCss(string path,out string errMsg)," + sinceD + "," + errE.ToString();
                    addErrLog(errMsg, "NS.Com.Ctl.BaseCtl.CompressJsOrCss");
                    modepeD = toDayD;
                }
            }

            // Compares formatted strings, so only what ToString shows (seconds, not fractions)
            // counts; a match means the client copy is current, and a 304 is sent with no body.
            if (fileLastWriteTime.ToString() == modepeD.ToString())
            {
                Response.CacheControl = "public"; //(ASP.NET only)
                Response.StatusCode = 304;
                return null;
            }



            Response.CacheControl = "public"; //(ASP.NET only)
            Response.Cache.SetLastModified(fileLastWriteTime);

            // The content type follows the end of the whole path, so in a list the last file name
            // decides it.
            if (StringOP.ExecuteRegIsMatch(path, @"\.css($|\?)"))
            {
                Response.ContentType = "text/css";
            }
            else if (StringOP.ExecuteRegIsMatch(path, @"\.js($|\?)"))
            {
                Response.ContentType = "application/x-javascript";
            }


            for (int i = 0; i < pArr.Length; i++)
            {
                // A CRLF after each file keeps the end of one file from joining the start of the
                // next.
                Response.WriteFile(pArr[i]);
                Response.Write("\r\n");
            }

            Response.Flush();
            // Ends the request after flushing, so nothing from a view follows the file contents.
            Response.End();

            return null;

        }

        private static bool IsCssOrJsFile(FileInfo fileInfo)
        {
            string ext = fileInfo.Extension;
            return string.Equals(ext, ".css", StringComparison.OrdinalIgnoreCase)
                || string.Equals(ext, ".js", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 永久重定向
        /// </summary>
        /// <param name="Url"></param>
        public void GoUrl301(string Url)
        {
            // Clears buffered output so that only the 301 status and its Location header go out,
            // then ends the request.
            Response.Clear();
            Response.StatusCode = 301;
            Response.Status = "301 Moved Permanently";
            Response.AddHeader("Location", Url);
            Response.End();
        }
        /// <summary>
        /// 获取泛型模型对象，改函数用于约定页面上的用的模型与控制器上的模型对象的一致性
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public ViewModel<T> GetModel<T>()
        {
            // Also stores the model's shop entity for View and View404; when the shop's
            // UrlCityTypeID is 1, StartCity is set to the shop's CityPinYin.
            ViewModel<T> viewM = ViewModel<T>.CreateModel<T>();

            if (viewM.ShopEntity == null)
            {
                return viewM;
            }

            shopEntity = viewM.ShopEntity;

            if (viewM.ShopEntity.UrlCityTypeID == 1)
            {
                viewM.StartCity = viewM.ShopEntity.CityPinYin;
            }

            return viewM;
        }
        public ViewModel GetModel()
        {

            // Same shop-entity caching and start-city rule as GetModel<T>, for the non-generic
            // model.
            ViewModel viewM = ViewModel.CreateModel();

            if (viewM.ShopEntity == null)
            {
                return viewM;
            }

            shopEntity = viewM.ShopEntity;

            if (viewM.ShopEntity.UrlCityTypeID == 1)
            {
                viewM.StartCity = viewM.ShopEntity.CityPinYin;
            }


            return viewM;
        }

        protected internal new ViewResult View(object model)
        {
            // Builds ~/Views/Front/{ViewDir}/{controller}/{action}.aspx; for example, ViewDir
            // default, controller Home and action Index give
            // ~/Views/Front/default/Home/Index.aspx.
            return this.MyView("~/Views/Front/" + shopEntity.ViewDir + "/" + RouteData.Values["Controller"] + @"/" + RouteData.Values["Action"] + ".aspx", model);
        }
        protected internal new ViewResult View(string viewName, object model)
        {
            // Same layout, but the file name is viewName instead of the action.
            return this.MyView("~/Views/Front/" + shopEntity.ViewDir + "/" + RouteData.Values["Controller"] + @"/" + viewName + ".aspx", model);

        }

        private ViewResult MyView(string viewPath, object model)
        {
            // A shop with no template directory gets the 404 page with the message 站点无模板.
            if (string.IsNullOrWhiteSpace(shopEntity.ViewDir))
            {
                return View404("站点无模板");
            }

            // 视图文件名不区分大小写（链接里的大小写与文件名不必一致）：逐级找出实际的目录与文件名
            string physical = Server.MapPath("~"), found = "~";
            // Walks each segment after ~/ and takes the disk entry whose name matches it without
            // regard to case, so .../home/index.aspx resolves to .../Home/Index.aspx; a segment
            // with no match leaves null and stops the walk.
            foreach (string part in viewPath.Substring(2).Split('/'))
            {
                physical = Directory.Exists(physical) ? Directory.GetFileSystemEntries(physical).FirstOrDefault(f => string.Equals(Path.GetFileName(f), part, StringComparison.OrdinalIgnoreCase)) : null;
                if (physical == null) break;
                found += "/" + Path.GetFileName(physical);
            }
            // The last match must be a file, not a directory, before the path as found on disk is
            // rendered.
            if (physical != null && System.IO.File.Exists(physical))
            {

                return base.View(found, model);
            }
            else
            {
                return View404("");
            }
        }

        protected ViewResult View404(string message)
        {
            // The status stays 404 even when a template 404 page renders.
            this.Response.StatusCode = 404;

            ViewData["message"] = message;
            // Mobile shops first try {MobileViewDir}/Shared/Mobile404.aspx, then
            // {ViewDir}/Shared/404.aspx is tried; with no shop, or neither file present, the
            // shared ~/Views/Front/Shared/404.aspx is used, and each GetModel call here refreshes
            // shopEntity.
            if (shopEntity != null)
            {

                if (shopEntity.IsMobile)
                {

                    if (!string.IsNullOrWhiteSpace(shopEntity.MobileViewDir))
                    {
                        if (System.IO.File.Exists(Server.MapPath(@"~/Views/Front/" + shopEntity.MobileViewDir + @"/Shared/Mobile404.aspx")))
                        {
                            return base.View(@"~/Views/Front/" + shopEntity.MobileViewDir + @"/Shared/Mobile404.aspx", GetModel());
                        }
                    }


                }

                if (!string.IsNullOrWhiteSpace(shopEntity.ViewDir))
                {
                    if (System.IO.File.Exists(Server.MapPath(@"~/Views/Front/" + shopEntity.ViewDir + @"/Shared/404.aspx")))
                    {
                        return base.View(@"~/Views/Front/" + shopEntity.ViewDir + @"/Shared/404.aspx", GetModel());
                    }
                }
            }

            return base.View(@"~/Views/Front/Shared/404.aspx", GetModel());
        }

        public void ToView()
        {
            if (shopEntity.ViewDir == "haiwai")
            {
            }

        }
    }
}
