using System;

namespace Obrobex.Function
{
    /// <summary>
    /// 数学函数
    /// </summary>
    public static class MathFun
    {
        /// <summary>
        /// 反正切曲线计分：value 为 1 时得 minScore，value 增大时分数增长渐慢，趋近 maxScore；
        /// speed 越大增长越慢。如 AtanScore(5, 10, 20, 4) = 15
        /// </summary>
        public static int AtanScore(int value, int minScore, int maxScore, int speed)
        {
            double rate = Math.Atan((value - 1) / (double)speed) * 2 / Math.PI;
            return (int)Math.Round(minScore + (maxScore - minScore) * rate);
        }
    }
}
