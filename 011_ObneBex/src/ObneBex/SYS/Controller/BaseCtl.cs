/*
 * Base controller that replaces MVC's View overloads with versions that map view names onto .aspx
 * files under ~/Views/SYS/{controller}/, or under ~/Views/sys/Shared/ when only a name is given.
 * Names passed in are checked for dot-only path segments before use. ClearCache forces an
 * application restart by changing Web.config.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace ObneBex.SYS.Controller
{


    /// <summary>
    /// 所有控制器基类
    /// </summary>
    public class BaseCtl : System.Web.Mvc.Controller
    {
        public BaseCtl()
        {
        }

        protected internal new ViewResult View()
        {
            // With no name, the route's action picks the file: controller Home and action Index
            // give ~/Views/SYS/Home/Index.aspx.
            return MyView("~/Views/SYS/" + RouteData.Values["Controller"] + "/" + RouteData.Values["Action"] + ".aspx", null);
        }

        protected internal new ViewResult View(string view)
        {
            CheckViewName(view);
            return base.View("~/Views/sys/Shared/" + view + ".aspx");
        }

        protected internal new ViewResult View(object model)
        {
            return MyView("~/Views/SYS/" + RouteData.Values["Controller"] + "/" + RouteData.Values["Action"] + ".aspx", model);
        }

        protected internal new ViewResult View(string viewName, object model)
        {
            CheckViewName(viewName);
            return MyView("~/Views/SYS/" + RouteData.Values["Controller"] + "/" + viewName + ".aspx", model);
        }

        private static void CheckViewName(string name)
        {
            // A segment is rejected only when it holds ".." and consists of nothing but dots and
            // spaces, so "../x" gives a 404 while "a..b" passes.
            if (name != null && Array.Exists(name.Split('/', '\\'), s => s.Contains("..") && s.Trim(' ', '.').Length == 0))
            {
                throw new HttpException(404, "未找到视图");
            }
        }

        private ViewResult MyView(string viewPath, object model)
        {
            return base.View(viewPath, model);
        }

        public void ClearCache()
        {
            //清除缓存
            string configPath = System.Web.HttpContext.Current.Server.MapPath("~/Web.config");

            string content = System.IO.File.ReadAllText(configPath);
            // Adding or removing one trailing space changes Web.config on every call, which makes
            // ASP.NET restart the application and drop its in-memory state.
            if (content.StartsWith(" ") || content.EndsWith(" "))
            {
                content = content.Trim();
            }
            else
            {
                content += " ";
            }
            System.IO.File.WriteAllText(configPath, content, Encoding.UTF8);
        }

    }
}
