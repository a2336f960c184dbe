/*
 * Starts a mobile Tenpay payment in two steps. It reads the order name, bank, amount and bsnID
 * from the query string and calls the Tenpay init gateway server-side to obtain a token_id. It
 * then redirects the browser to the pay gate with that token. When the name is empty or the amount
 * is zero, it redirects back to Input.aspx with what it received. A failed server-side call or a
 * missing token is written to the page as text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ObneBex.Front.Web.TenPayWap
{
    public class payRequest : System.Web.UI.Page
    {
        /// <summary>
        /// Holds an HTML link to the pay gate; it is only filled in just before the browser is
        /// redirected to the same address.
        /// </summary>
        public string a_link = "";
        private string name = "";
        private string bank = "0";
        /// <summary>
        /// Amount in yuan, sent to Tenpay as whole fen. Convert.ToInt32(total * 100) rounds rather
        /// than truncates, so 19.99, stored as a float just below that value, still becomes 1999.
        /// </summary>
        private float total = 0.0f;
        private string bsnID = "";
        /// <summary>
        /// 创建一个支付请求
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //商基本参数
            string PartnerID = ObneBex.Front.COM.WebConfig.tenPayBargainorID; //--财付通商户号
            string Key = ObneBex.Front.COM.WebConfig.tenPayBargainorKey;    //--商户密钥

            //============================交易请求=============================
            //创建RequestHandler实例
            tenpayWap.RequestHandler reqHandler = new tenpayWap.RequestHandler(this.Context);
            tenpayWap.TenpayHttpClient httpClient = new tenpayWap.TenpayHttpClient();
            httpClient.setCharset("UTF-8");
            tenpayWap.ClientResponseHandler resHandler = new tenpayWap.ClientResponseHandler();
            //获取传递过来的参数
            try { name = Request.QueryString["name"].Trim(); }
            catch { name = ""; }
            // Each read sits in try/catch because Trim on an absent key throws, so a missing
            // parameter falls back to the default in the catch block. float.Parse likewise throws
            // on null or bad text, leaving total at 0.
            try { bank = Request.QueryString["bank"].Trim(); }
            catch { bank = "0"; }
            try { total = float.Parse(Request.QueryString["total"]); }
            catch { total = 0; }
            try { bsnID = Request.QueryString["bsnID"].Trim(); }
            catch { bsnID = ""; }
            //检查交易信息必填项
            if (string.IsNullOrEmpty(name) || total == 0.0f)
            {
                string url = "Input.aspx?name={0}&total={1}&bank={2}";
                url = string.Format(url, name, total, bank);
                // Response.Redirect ends the request here, and the else branch also keeps the
                // payment code from running.
                Response.Redirect(url);
            }
            else
            {
                string strDate = DateTime.Now.ToString("yyyyMMdd");
                string strTime = DateTime.Now.ToString("HHmmss") + tenpayWap.TenpayUtil.BuildRandomStr(4);
                //初始化
                reqHandler.init();
                //设置密钥
                reqHandler.setKey(Key);

                //请求URL
                reqHandler.setGateUrl(System.Configuration.ConfigurationManager.AppSettings["tenPayWapInitUrl"] ?? "https://wap.tenpay.com/cgi-bin/wappayv2.0/wappay_init.cgi");

                //-----------------------------
                //设置支付请求参数
                //-----------------------------
                //协议号版本，详细说明请参考接口文档
                reqHandler.setParameter("ver", "2.0");

                //1，直接显示支付页面，若需要获取token_id, 该值请设为0，然后调用接口服务；
                reqHandler.setParameter("charset", "1");

                // The init request always uses bank type 0; the bank the user actually chose is
                // added only to the gate URL after the token is obtained.
                reqHandler.setParameter("bank_type", "0");

                //商品描述 (UTF-8编码) 
                reqHandler.setParameter("desc", name);

                //财付通商户号
                reqHandler.setParameter("bargainor_id", PartnerID);

                //商家订单号
                reqHandler.setParameter("sp_billno", bsnID);

                //交易金额，以分为单位
                reqHandler.setParameter("total_fee", Convert.ToInt32(total * 100).ToString()); //分为单位

                //货币类型
                reqHandler.setParameter("fee_type", "1");

                //返回通知URL
                reqHandler.setParameter("notify_url", "http://" + Request.Url.Authority + "/tenpaywap/payNotifyUrl.aspx");

                //返回跳转URL(交易成功页面)
                reqHandler.setParameter("callback_url", "http://" + Request.Url.Authority + "/tenpaywap/payCallbackUrl.aspx");

                //附加数据(长度限制127字节)
                reqHandler.setParameter("attach", "attach");

                //============================交易请求=============================
                //获取请求带参数的url
                string requestUrl = reqHandler.getRequestURL();
                //设置请求内容
                httpClient.setReqContent(requestUrl);
                //设置超时
                httpClient.setTimeOut(5);

                //后台调用
                if (httpClient.call())
                {
                    //设置结果参数
                    string resContent = httpClient.getResContent();
                    // The init gateway's reply is parsed here. An empty token_id below means the
                    // call was answered but refused, and err_info then carries the reason.
                    resHandler.setContent(resContent);

                    string token_id = resHandler.getParameter("token_id");

                    //获取token_id成功
                    if (token_id != "")
                    {
                        // The gate address comes from the tenPayWapGateUrl setting with a built-in
                        // fallback. The token is URL-encoded in the request's body encoding.
                        string payUrl = (System.Configuration.ConfigurationManager.AppSettings["tenPayWapGateUrl"] ?? "https://wap.tenpay.com/cgi-bin/wappayv2.0/wappay_gate.cgi") + "?token_id="
                                        + tenpayWap.TenpayUtil.UrlEncode(token_id, Request.ContentEncoding.BodyName) + "&bank_type=" + bank;
                        a_link = "<a target=\"_blank\" href=\"" + payUrl + "\">财付通手机支付</a><br>";

                        //直接跳转tenpay
                        Response.Redirect(payUrl);
                    }
                    else
                    {
                        Response.Write("支付初始化错误:" + resHandler.getParameter("err_info") + "<br>");
                    }
                }
                else
                {
                    // Reached when the HTTP call itself fails, for example after the timeout set
                    // above; the client's error text and response code are shown.
                    Response.Write("call err:" + httpClient.getErrInfo() + "<br>" + httpClient.getResponseCode() + "<br>");
                }
            }
        }
    }
}
