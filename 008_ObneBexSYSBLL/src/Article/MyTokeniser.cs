/*
 * Breaks text into words by splitting on HTML tags, entities and separator characters, then keeps
 * only the pieces longer than two characters.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ObneBex.SYS.BLL.Article
{
    /// <summary>
    /// 我的分词算法 按Html标记及非字母数字汉字的符号进行分词
    /// </summary>
    public class MyTokeniser : ITokeniser
    {
        /// <summary>
        /// Each match acts as a separator: a whole tag, a named entity such as &amp;nbsp;, or any
        /// single character that is not an ASCII letter, an ASCII digit or a CJK ideograph.
        /// </summary>
        static Regex replaceHtmlReg = new Regex(@"<[^>]*>|&[a-z]+;|[^a-zA-Z0-9\u4e00-\u9fa5]", RegexOptions.IgnoreCase);//Html替换
        public MyTokeniser()
        {

        }
        public IEnumerable<string> Tokenise(String input)
        {
            string[] html= replaceHtmlReg.Split(input);//分离标点等特殊字符
            List<string> tokens = new List<string>();
            foreach (string token in html)//过滤没有含义的字符
            {
                // For example, "<p>ab cde</p>" yields only "cde", because empty pieces and "ab"
                // are dropped.
                if (!string.IsNullOrWhiteSpace(token)  //不为空白
                    && token.Length>2)//字符长度大于2
                {
                    tokens.Add(token);
                }
            }
            return tokens;
        }
    }
}
