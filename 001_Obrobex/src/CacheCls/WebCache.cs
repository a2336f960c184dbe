using System.Web;

namespace Obrobex.CacheCls
{
    /// <summary>
    /// 清除自定义缓存的委托
    /// </summary>
    public delegate void ClearCache();

    /// <summary>
    /// 自定义缓存（不在 WebCache 中的静态数据）的清除通知
    /// </summary>
    public static class CustomCache
    {
        /// <summary>
        /// 清除缓存时调用的方法
        /// </summary>
        public static ClearCache Clear;
    }

    /// <summary>
    /// 网站缓存，存于 HttpRuntime.Cache，不过期
    /// </summary>
    public static class WebCache
    {
        /// <summary>
        /// 取缓存，不存在时返回 null
        /// </summary>
        public static object GetCache(string key)
        {
            return HttpRuntime.Cache[key];
        }

        /// <summary>
        /// 设置缓存，已存在则覆盖
        /// </summary>
        public static void SetCache(string key, object value)
        {
            HttpRuntime.Cache.Insert(key, value);
        }

        public static void DelCache(string key)
        {
            HttpRuntime.Cache.Remove(key);
        }
    }
}
