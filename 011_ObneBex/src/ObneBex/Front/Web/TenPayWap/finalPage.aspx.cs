using System;

namespace ObneBex.Front.Web.TenPayWap
{
    ///<summary>
    ///finalpage 的摘要说明。
    /// 支付完成后跳转的页面
    ///</summary>
    public partial class show : System.Web.UI.Page
    {
        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

    }
}
