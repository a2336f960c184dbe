namespace Obrobex.WebTest
{
    /// <summary>
    /// 运行时间记录设置
    /// </summary>
    public static class RunTime
    {
        /// <summary>
        /// 超过多少秒的请求需记录
        /// </summary>
        public static double MaxSecondsRecord;
    }
}
