/*
 * Keeps a table that maps English keywords to links, built from lines of the form "keyword,url",
 * with one word-bounded regex per keyword. Each instance Replace call copies the current lists
 * into a new ReplaceKeywords, which does the placeholder work. The static Replace uses one shared
 * instance, built on first use from the GetKeywords callback. When CustomCache.Clear fires, the
 * instance is marked unbuilt, so the next call builds it again.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Obrobex.CacheCls;

namespace Obrobex.ReplaceKeywords
{
    public class EnglishReplaceKeywords
    {
        /// <summary>
        /// 一个返回关键字列表的方法
        /// </summary>
        public delegate string GetKeywords();

        /// <summary>
        /// 关键字列表
        /// </summary>
        private List<string[]> kwList;

        /// <summary>
        /// 关键字正则列表
        /// </summary>
        private List<Regex> kwRegList;

        /// <summary>
        /// {0} receives the trimmed keyword and {1} the URL text.
        /// </summary>
        public string aTemplate = "<a href='{1}'>{0}</a>";


        /// <summary>
        /// 替换标记正则
        /// </summary>
        public Regex htmlReg = new Regex(@"(<(a|(h\d))[^>]*>[\s\S]*?<\/\2>)|(<[^>]+>|\{\d+\})", RegexOptions.Multiline | RegexOptions.IgnoreCase);

        public bool IsBuild { get; set;}

        /// <summary>
        /// This is how many matches of each keyword become links in one Replace call.
        /// </summary>
        public int replaceNum = 1; //替换数，如obama-obama奥巴马，那么把第一个奥巴马替换为 奥巴马，第二个obama不动

        /// <summary>
        /// 建立关键字列表
        /// </summary>
        public void BuildKWList(string keywords)
        {
            var newKwList = new List<string[]>();
            var newKwRegList = new List<Regex>();

            if (!string.IsNullOrEmpty(keywords))
            {
                // Removing CR makes CRLF and LF input split the same way. A line needs exactly one
                // comma, so neither the keyword nor the URL can contain a comma.
                keywords = keywords.Replace("\r", "");
                string[] lisname = keywords.Split('\n');


                foreach (string item in lisname)
                {
                    string[] sp = item.Split(',');
                    if (sp.Length == 2 && !string.IsNullOrEmpty(sp[0]) && !string.IsNullOrEmpty(sp[1]))
                    {
                        sp[0] = sp[0].Trim();
                        //把关键词变成一个链接 aTemplate
                        sp[1] = string.Format(aTemplate, sp[0], sp[1]);

                        newKwList.Add(sp);
                        //建立关键字的正则规则
                        var reg = new Regex(@"\b" + Regex.Escape(sp[0]).Replace("\\ ", "(\\s|&nbsp;)+") + @"\b");
                        newKwRegList.Add(reg);

                    }
                }
            }
            // Both lists are swapped under the same lock that Replace reads them under, so a
            // reader always gets a matching pair.
            lock (this)
            {
                kwList = newKwList;
                kwRegList = newKwRegList;
            }
            IsBuild = true;
        }

        /// <summary>
        /// 替换字符串中的关键字
        /// </summary>
        public string Replace(string input)
        {
            // A fresh worker is used for each call because it keeps per-call placeholder state.
            var rhk = new ReplaceKeywords();
            lock (this)
            {
                rhk.kwList = this.kwList;
                rhk.kwRegList = this.kwRegList;
            }
            rhk.reg = this.htmlReg;
            rhk.replaceNum = this.replaceNum;
            return rhk.Replace(input);
        }

        static EnglishReplaceKeywords rhkl = new EnglishReplaceKeywords();

        public static string Replace(string input, GetKeywords gk)
        {
            if (!rhkl.IsBuild)
            {
                lock (rhkl)
                {
                    //双锁
                    if (!rhkl.IsBuild)
                    {
                        // The callback runs only when the table is being built.
                        rhkl.BuildKWList(gk());

                        CustomCache.Clear += new ClearCache(CustomCache_Clear);

                    }

                }
            }

            return rhkl.Replace(input);
        }

        static void CustomCache_Clear()
        {
            // Only the flag is cleared. The old lists stay in use until the next static Replace
            // rebuilds them.
            rhkl.IsBuild = false;
            
        }
    }
}
