/*
 * Builds a member-status bar of links and sends it back as a JavaScript statement that puts it
 * into the element with id MenberInfoTop. With no MenberIdentifier cookie, or a blank MemberID
 * value in it, the bar offers login, registration and password-recovery links. Otherwise it greets
 * the member by the cookie's name and links to logout and the member center. Every link points at
 * the shop domain taken from ViewModel.CreateModel().
 */
using System.Web;
using ObneBex.Front.Web.Controllers;
namespace ObneBex.Front.Web.Inc
{
    /// <summary>
    /// GetMenberInfo 的摘要说明
    /// </summary>
    public class GetMenberInfo : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string html = "";
            ObneBex.Front.Web.Controllers.ViewModel vm = ViewModel.CreateModel();
            if (context.Request.Cookies["MenberIdentifier"] == null || string.IsNullOrWhiteSpace(context.Request.Cookies["MenberIdentifier"]["MemberID"]))
            {
                html += "<a href=\"http://" + vm.ShopEntity.TopShopEntity.ShopDomain + "/Member/login?a=ref\"  rel=\"nofollow\">会员登录</a>|";
                html += "<a href=\"http://" + vm.ShopEntity.TopShopEntity.ShopDomain + "/Member/reg?a=ref\"  rel=\"nofollow\">会员注册</a>|";
                html += "<a href=\"http://" + vm.ShopEntity.TopShopEntity.ShopDomain + "/Member/GetPw?a=ref\"  rel=\"nofollow\">找回密码</a>";
            }
            else
            {
                // The cookie name is URL-decoded, then HTML-encoded, then
                // JavaScript-string-encoded, in that order.
                html += "<a href=\"http://" + vm.ShopEntity.TopShopEntity.ShopDomain + "/Member/orderlist\" rel=\"nofollow\">欢迎您：" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(HttpUtility.UrlDecode(context.Request.Cookies["MenberIdentifier"]["name"]))) + " </a>";
                html += "<a  href=\"http://" + vm.ShopEntity.TopShopEntity.ShopDomain + "/Member/login?a=loginOut&ReUrl=Now\"  style=\"cursor:pointer\" onclick=\"if(!confirm(\\'您确定要退出吗？\\')){return false;}\" rel=\"nofollow\">[退出]</a>|";
                html += "<a  href=\"http://" + vm.ShopEntity.TopShopEntity.ShopDomain + "/Member/orderlist\" rel=\"nofollow\">会员中心</a>";
            }
            // The whole fragment sits inside one single-quoted JavaScript string.
            context.Response.Write("$('#MenberInfoTop').html('" + html + "')");
        }

        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET use a new handler instance for each request.
                return false;
            }
        }
    }
}
