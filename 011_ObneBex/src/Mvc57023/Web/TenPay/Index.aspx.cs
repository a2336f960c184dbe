/*
 * Starts a Tenpay payment. Page_Load reads name, bank, total and bsnID from the query string and
 * sends incomplete requests back to Input.aspx. Otherwise CreatePay fills a
 * tenpay.PayRequestHandler with the merchant id and key, bsnID as the order number, and a
 * transaction id built from the merchant id, the date, the time and four random characters; with a
 * ten-character merchant id that is 10 + 8 + 6 + 4 = 28 characters. It also sets the return URL,
 * description, amount in hundredths, charset, optional bank and client IP. It then renders all
 * parameters as a hidden-field form in a_link and calls doSend.
 */
using System;
using System.Collections;
using System.Web;
using ObneBex.Front.COM;

namespace Mvc57023.Web.TenPay
{
    public class Index : System.Web.UI.Page
    {
        /// <summary>
        /// Public so the page can read the generated form markup after CreatePay has run.
        /// </summary>
        public string a_link = "";

        private string name = "";
        private string bank = "";
        private float total = 0;
        private string bsnID = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing parameter makes Trim throw on null, and the catch falls back to an empty
            // string. The other string parameters below follow the same pattern.
            try { name = Request.QueryString["name"].Trim(); }
            catch { name = ""; }

            try { bank = Request.QueryString["bank"].Trim(); }
            catch { bank = ""; }

            // A missing or non-numeric total becomes 0, which forces the redirect back to the
            // input page.
            try { total = float.Parse(Request.QueryString["total"]); }
            catch { total = 0; }

            try { bsnID = Request.QueryString["bsnID"].Trim(); }
            catch { bsnID = ""; }

            // For example, total=abc with name=x redirects to Input.aspx?name=x&total=0&bank= so
            // the user can re-enter the amount.
            if (name == "" || total == 0)
            {
                string url = "Input.aspx?name={0}&total={1}&bank={2}";
                url = string.Format(url, name, total, bank);
                Response.Redirect(url);
            }
            else
                CreatePay();
        }

        /// <summary>
        /// 创建支付请求
        /// </summary>
        private void CreatePay()
        {
            //商户号
            string bargainor_id = WebConfig.tenPayBargainorID;  //平台号/商户号
            //密钥
            string key = WebConfig.tenPayBargainorKey;
            /*财付通平台的商家密钥，在tenpay.com开通后，登陆regi.tenpay.com，
            在“安全中心”获取(必须设置,登陆后“商户服务”->“安全中心”->右侧”密钥管理”连接,设置并牢记KEY值) */

            //当前时间 yyyyMMdd
            string date = DateTime.Now.ToString("yyyyMMdd");

            //财付通交易单号，以下规则生成：
            //1―10位是商户号
            //11-18是该笔交易的创建日期,20060506
            //19位是0
            //20-28位是流水号，要确保一天之内该财务帐号下的22位交易单号不会重复	
            //要确保以天为单位流水号唯一，可以成指数级的降低重复的可能性，当然最好是一笔交易一个不重复流水号
            string transaction_id = bargainor_id + date + (DateTime.Now.ToString("HHmmss") + tenpay.TenpayUtil.BuildRandomStr(4));
            //订单唯一固定的单号
            string sp_billno = bsnID;
            //返回通知地址
            string strReturnUrl;
            // return_url.aspx 更换为用户自定义页面
            string currentUrl;
            // Payment is refused when the browser sends no referrer. Response.End stops the output
            // after the message, and return leaves CreatePay.
            if ((this.Request.UrlReferrer != null))
                currentUrl = "http://" + Request.Url.Authority;
            else
            {
                Response.Write("来源地址为空");
                Response.End();
                return;
            }
            // The return URL uses plain http and the current host, so it points back to this
            // site's return_url.aspx.
            strReturnUrl = currentUrl + "/tenpay/return_url.aspx";

            //--创建支付请求对象
            tenpay.PayRequestHandler reqHandler = new tenpay.PayRequestHandler(this.Context);
            //初始化
            reqHandler.setKey(key);

            reqHandler.init();

            //=========================
            //设置支付参数
            //=========================

            reqHandler.setParameter("bargainor_id", bargainor_id);		//设置商户ID
            reqHandler.setParameter("sp_billno", sp_billno);
            reqHandler.setParameter("transaction_id", transaction_id);
            reqHandler.setParameter("return_url", strReturnUrl);

            //以下都是非固定参数，商户可修改
            reqHandler.setParameter("desc", name);  //交易列表
            // Converts the float amount to an integer count of hundredths. Convert.ToInt32 rounds
            // to the nearest value, so 12.5 becomes "1250".
            reqHandler.setParameter("total_fee", System.Convert.ToInt32(total * 100).ToString());
            reqHandler.setParameter("cs", "utf-8");
            // bank_type is only added when a bank was supplied. Otherwise the parameter is absent.
            if (!string.IsNullOrEmpty(bank))
                reqHandler.setParameter("bank_type", bank);	//银行类型
            reqHandler.setParameter("spbill_create_ip", Page.Request.UserHostAddress);	//客户端IP

            //=========================
            //生成支付链接，可以直接302
            //=========================

            //获取支付请求uri
            reqHandler.getRequestURL();

            //测试页面，商户可用302跳转
            a_link = "<form method=\"post\" action=\"" + reqHandler.getGateUrl() + "\"  target=\"_blank\">\n";

            // A Hashtable has no defined order, so the hidden fields come out in arbitrary order.
            Hashtable ht = reqHandler.getAllParameters();
            foreach (DictionaryEntry de in ht)
            {
                a_link += "<input type=\"hidden\" name=\"" + de.Key + "\" value=\"" + de.Value + "\" >\n";
            }
            a_link += "<input type=\"submit\" value=\"财付通支付\" >\n</form>\n";
            reqHandler.doSend();
        }
    }
}
