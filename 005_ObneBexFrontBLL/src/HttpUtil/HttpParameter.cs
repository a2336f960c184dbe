using System.Collections.Generic;
using System.Text;

namespace ObneBex.Front.BLL.HttpUtil
{
    /// <summary>
    /// Http请求参数类
    /// </summary>
    public class HttpParameter
    {
        /// <summary>
        /// 请求地址
        /// </summary>
        public string URL { get; set; }

        /// <summary>
        /// GET或POST,默认GET
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// 参数:GET时拼到地址后,POST时作为表单内容
        /// </summary>
        public IDictionary<string, string> GetParameter { get; set; }

        /// <summary>
        /// 参数编码与返回内容的编码,默认UTF8
        /// </summary>
        public Encoding Encoding { get; set; }
    }
}
