using System;

namespace ObneBex.Front.BLL.HttpUtil
{
    /// <summary>
    /// Post时的参数类型
    /// </summary>
    public enum PostDataType
    {
        /// <summary>
        /// 字符型
        /// </summary>
        String,
        /// <summary>
        /// 字节型
        /// </summary>
        Byte,
        /// <summary>
        /// 文件路径型
        /// </summary>
        FilePath
    }

    /// <summary>
    /// 返回参数类型
    /// </summary>
    public enum ResultType
    {
        /// <summary>
        /// 字符型
        /// </summary>
        String,
        /// <summary>
        /// 字节型
        /// </summary>
        Byte
    }

    /// <summary>
    /// Cookie返回类型
    /// </summary>
    public enum ResultCookieType
    {
        /// <summary>
        /// 字符串Cookie串,如Test1=tests1;expires=Sat, 01-Jan-2050 00:00:00 GMT; path=/; domain=cnblogs.com, Test2=tests2;expires=Sat, 01-Jan-2050 00:00:00 GMT; path=/; domain=cnblogs.com
        /// </summary>
        String,
        /// <summary>
        /// CookieCollection格式的Cookie集合,同时Cookie也按照域名，path分了类,各类之间的Cookie是不共享的,仅同一类Cookie可以共享
        /// </summary>
        CookieCollection
    }
}
