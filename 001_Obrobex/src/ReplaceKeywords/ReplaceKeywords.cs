/*
 * Links keywords in HTML without touching existing markup, using {n} placeholders. First, every
 * match of reg (links, headings, tags, {n} tokens) is swapped for a placeholder, and the original
 * text is stored in values. Next, each keyword regex replaces its matches with placeholders that
 * hold either the link or the plain keyword. Replaced text is hidden from every later regex, so no
 * keyword is linked inside markup or inside another keyword's link. Finally, string.Format puts
 * all the stored values back. The caller must set kwList, kwRegList and reg, with both lists in
 * the same order.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Obrobex.CacheCls;

namespace Obrobex.ReplaceKeywords
{
    public class ReplaceKeywords
    {


        /// <summary>
        /// 关键字列表
        /// </summary>
        public List<string[]> kwList;

        /// <summary>
        /// 关键字正则列表
        /// </summary>
        public List<Regex> kwRegList;

        /// <summary>
        /// 替换标记正则
        /// </summary>
        public Regex reg;

        public int replaceNum = 1; //替换数，如obama-obama奥巴马，那么把第一个奥巴马替换为 奥巴马，第二个obama不动
        private List<string> values; //用于存放捕获到的数据
        /// <summary>
        /// kwCount holds the last placeholder number handed out; starting at -1 makes the first one
        /// {0}.
        /// </summary>
        private int kwCount = -1;


        private int kwIndex = 0;
        private int replaceIndex = 0;

        /// <summary>
        /// 替换字符串中的关键字
        /// </summary>
        public string Replace(string input)
        {
            values = new List<string>(); //用于存放捕获到的数据
            kwCount = -1;

            //捕获反向链接和htmlTag
            input = reg.Replace(input, new MatchEvaluator(htmlCapText));

            //遍历正则对象 处理关键字
            for (int i = 0; i < kwList.Count; i++)
            {
                this.kwIndex = i;
                // Resetting replaceIndex makes the replaceNum limit apply to each keyword
                // separately.
                this.replaceIndex = 0;
                input = kwRegList[i].Replace(input, new MatchEvaluator(kwCapText));
            }

            // Literal braces that are not part of a {n} token are doubled so string.Format keeps
            // them as text.
            input = Regex.Replace(input, @"\{(?!\d+\})|(?<!\{\d+)\}", m => m.Value + m.Value);
            // Placeholder {n} takes values[n].
            return string.Format(input, values.ToArray());
        }


        private string GetNextGUID()
        {
            kwCount++;

            return "{" + kwCount + "}";
        }

        private string GetLastGUID()
        {
            return "{" + kwCount + "}";
        }

        private string kwCapText(Match m)
        {
            string guid = "";

            // With replaceNum 1, three matches of one keyword give {k} (the link), then {k+1} (the
            // plain keyword), then {k+1} again. Only this pass creates placeholders at this point,
            // so GetLastGUID still points to that plain-keyword entry. The matched text is
            // replaced by the stored keyword, so a match that crossed &nbsp; comes back with a
            // single space.
            if (replaceIndex < replaceNum)
            {
                replaceIndex++;
                guid = GetNextGUID();

                //在链接的关键字两边加上html标记<></>
                values.Add(kwList[kwIndex][1]);
            }
            else if (replaceIndex > replaceNum)
            {
                guid = GetLastGUID();
            }
            else
            {
                replaceIndex++;
                guid = GetNextGUID();

                values.Add(kwList[kwIndex][0]);
            }

            return guid;
         
        }

        private string htmlCapText(Match m)
        {
            string value = m.ToString();

            for (int i = 0, j = values.Count; i < j; i++)
            {
                // Identical tag text reuses the placeholder already given to it, so repeated tags
                // share one value.
                if (values[i] == value)
                {
                    //找到对应的guid
                    return "{" + i + "}";
                }
            }

            //得到一个没有重复的guid
            string guid = GetNextGUID();

            values.Add(m.ToString());

            return guid;
        }
    }
}
