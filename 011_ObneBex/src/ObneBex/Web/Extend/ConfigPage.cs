/*
 * A setup page. When ConfigConst.Config is not "true", it answers 404 before the page runs. A POST
 * writes the form into Web.config's appSettings and redirects to the site root.
 */
using System;
using System.Collections.Specialized;
using System.Web.UI;
using System.Xml;

namespace ObneBex.Web.Extend
{
    /// <summary>
    /// 安装配置页 ~/Config.aspx：appSettings 的 Config 为 "true" 时所有请求都转到此页，否则此页如同不存在（404）；
    /// 提交后把表单中的值写回 Web.config 的 appSettings，并把 Config 设回 false（Web.config 改动后网站重新启动）
    /// </summary>
    public class ConfigPage : Page
    {
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            if (ObneBex.SYS.Config.ConfigConst.Config != "true")
            {
                // Thrown before base.ProcessRequest, so Page_Load never runs while the page is
                // disabled.
                throw new System.Web.HttpException(404, "The resource cannot be found.");
            }
            base.ProcessRequest(context);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.HttpMethod == "POST")
            {
                // The file is written before the redirect. Response.Redirect ends the response, so
                // nothing after it on this page runs.
                Save(Server.MapPath("~/Web.config"), Request.Form);
                Response.Redirect("~/");
            }
        }

        /// <summary>
        /// 写回 appSettings：表单里有的键取表单的值，Config 设为 false
        /// </summary>
        public static void Save(string configPath, NameValueCollection values)
        {
            XmlDocument doc = new XmlDocument();
            // Keeps the file's existing whitespace and layout when it is saved back.
            doc.PreserveWhitespace = true;
            doc.Load(configPath);
            // Only add elements already in the file are changed. Form keys with no matching
            // element are ignored, and keys absent from the form keep their value.
            foreach (XmlElement add in doc.SelectNodes("/configuration/appSettings/add"))
            {
                string key = add.GetAttribute("key");
                if (key == "Config")
                {
                    // Config becomes "false" even if the form sent another value for it.
                    add.SetAttribute("value", "false");
                }
                else if (values[key] != null)
                {
                    add.SetAttribute("value", values[key]);
                }
            }
            doc.Save(configPath);
        }
    }
}
