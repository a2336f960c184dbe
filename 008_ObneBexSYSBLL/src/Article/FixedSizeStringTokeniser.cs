/*
 * Splits a string into consecutive chunks of a fixed length and returns them in order, with the
 * last chunk holding whatever characters remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObneBex.SYS.BLL.Article
{
    /// <summary>
    /// 固定分词算法
    /// </summary>
    public class FixedSizeStringTokeniser : ITokeniser
    {
        /// <summary>
        /// The default of 5 is always replaced, because the only constructor assigns the validated
        /// argument.
        /// </summary>
        private readonly ushort tokensize= 5;

        public FixedSizeStringTokeniser(ushort tokenSize)
        {
            // Sizes from 2 to 127 are accepted; anything else throws.
            if (tokenSize < 2 || tokenSize > 127)
            {
                throw new ArgumentException("Token 不能超出范围");
            }
            else tokensize = tokenSize;
        }
        public IEnumerable<string> Tokenise(string input)
        {
            List<string> tokens = new List<string>();
            int index = 0;
            // An empty string gives an empty list; for example, "abcdefghijkl" with size 5 gives
            // "abcde", "fghij" and "kl".
            while (index < input.Length)
            {
                //取出固定大小的token，由于最后一个token可能不满足tokenSize，用IEnumerable<T>.ToArray重新组成一个字符串
                string token = new string(input.Skip(index).Take(tokensize).ToArray());
                //添加到tokens中
                tokens.Add(token);
                //固定增加tokenSize个索引，重复上次判断
                index += tokensize;
            }
            return tokens;
        }
    }
}
