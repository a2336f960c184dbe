/*
 * Holds cache key names as shared static strings.
 */
namespace ObneBex.SYS.DAL{
	/// <summary>
	/// 静态缓存名称维护
	/// </summary>
	public abstract class CacheName{
        public static string YachtListSpecialsPriceTop = "YachtListSpecialsPriceTop";
	}
}
