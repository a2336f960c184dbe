/*
 * Replaces supplier codes in a line's journey text with supplier short names and returns the
 * resulting HTML with timing and counts. ProcessRequest checks the user's login and roles, then
 * loads the Content field of the line's journey table. Each code is looked up through GetToname.
 * GetToname scans a supplier list that GetJsons fetches once from the OA service and keeps in a
 * static collection for the life of the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Data;
using Obrobex.DBUtility;
using Obrobex.Function;
using ObneBex.SYS.Config;
using System.Text;
using System.Text.RegularExpressions;
using System.Net.Json;

using ObneBex.SYS.ViewModel;
using System.Data.SqlClient;

namespace ObneBex.SYS.Web.Platform
{
    public class ConvertTobject : IHttpHandler
    {
        static readonly string url = System.Configuration.ConfigurationManager.AppSettings["TObjectListUrl"] ?? @"http://oa.company.example/TObject/ListAPI.aspx?a=&p=1&s=2000&keyWord=";
        /// <summary>
        /// Shared by all requests; GetJsons fills it on first use and does not refresh it once it
        /// holds entries.
        /// </summary>
        static JsonArrayCollection Jsons = new JsonArrayCollection();

        public void ProcessRequest(HttpContext context)
        {

            DateTime t1 = DateTime.Now;
            ViewOpModel viewService = new ViewOpModel();
            // Access requires a login, role 8 or 9, and an account that is not an outside one.
            // Response.End stops the request after the refusal message.
            if (!viewService.WebSafe.UserIsLogin() || !viewService.WebSafe.UserIsContainRole("8|9") || viewService.WebSafe.UserLoginCookes.Outside)
            {
                context.Response.Write("无权限");
                context.Response.End();
            }
            string lineID = context.Request.QueryString["lineID"];

            context.Response.ContentType = "text/html; charset=utf-8";
            DataTable dt = viewService.LineBLL.ListJourney(lineID);
            string content = ReadTableField.GetStringT1Row(dt, "Content");
            // A code is one letter, a dot and four digits; for example T.0123, whose digits give
            // the object number 123.
            MatchCollection mc = StringOP.GetRegValues(@"[a-zA-Z]{1}\.[\d]{4}", content);
            List<int> lists = new List<int>();
            foreach (Match m in mc)
            {
                int tojid = Int32.Parse(m.Value.Substring(2, 4));
                // Numbers already handled are skipped, and Replace swaps every copy of the
                // first-seen code at once. Another letter with the same number, such as S.0123
                // after T.0123, is therefore left unchanged.
                if (lists.Contains(tojid))
                {
                    continue;
                }
                // A number not found in the supplier list is replaced with an empty string.
                content = content.Replace(m.Value, GetToname(tojid));
                lists.Add(tojid);
            }
            DateTime t2 = DateTime.Now;
            content = " <title>供应商编号转化</title>" + content;
            content = content + "<br/>运行时间：" + ((int)(t2 - t1).TotalMilliseconds).ToString() + "毫秒";
            content = content + "，替换次数：" + lists.Count.ToString();
            // The replacement count is the number of distinct object numbers, while this last
            // figure counts every code found, duplicates included.
            content = content + "，替换个数" + mc.Count.ToString();
            context.Response.Write(content);


        }



        /// <summary>
        /// 根据对象编号获取供应商简称
        /// </summary>
        /// <param name="tojid">对象编号</param>
        /// <returns>供应商简称</returns>
        private static string GetToname(int tojid)
        {
            JsonArrayCollection jsons = GetJsons();
            foreach (JsonObjectCollection json in jsons)
            {
                if (Convert.ToInt32(json["tojid"].GetValue()) == tojid)
                {
                    return Convert.ToString(json["toname"].GetValue());
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 获取OA供应商对象集合
        /// </summary>
        /// <returns>Json数组对象集合</returns>
        private static JsonArrayCollection GetJsons()
        {
            // The count is checked again inside the lock so that concurrent first requests fetch
            // the list only once. An empty result leaves the count at 0, so the next call fetches
            // again.
            if (Jsons.Count <= 0)
            {
                lock (Jsons)
                {
                    if (Jsons.Count <= 0)
                    {
                        string json = NetOP.AubOrgCnGetUrltoHtml(url, System.Text.Encoding.UTF8);
                        JsonTextParser jsonParse = new JsonTextParser();
                        // The service wraps its JSON array in parentheses, which are trimmed
                        // before parsing.
                        json = json.Trim('(', ')');
                        Jsons = (JsonArrayCollection)jsonParse.Parse(json);
                    }
                }

            }
            return Jsons;
        }

        public bool IsReusable
        {
            get { return false; }
        }
    }
}
