/*
 * Declares contracts for splitting text into tokens and for scoring how alike a needle string is
 * to a haystack string.
 */
using System.Collections.Generic;

namespace ObneBex.SYS.BLL.Article
{
    public interface ITokeniser
    {
        IEnumerable<string> Tokenise(string input);
    }
    
    public interface IAnalyser
    {
        float GetLikenessValue(string needle, string haystack);
    }
}
