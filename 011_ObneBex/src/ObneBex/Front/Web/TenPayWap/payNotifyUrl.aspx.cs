/*
 * Handles Tenpay's WAP payment callback. The response handler checks the signature using the
 * merchant key. When pay_result is "0" the page writes success and shows the pay-succeed page;
 * otherwise it writes fail and shows the error page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ObneBex.Front.Web.TenPayWap
{
    public partial class payNotifyUrl : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string key = ObneBex.Front.COM.WebConfig.tenPayBargainorKey;
            /* 创建支付应答对象 */
            tenpayWap.ResponseHandler resHandler = new tenpayWap.ResponseHandler(Context);
            // The key is set before the signature check.
            resHandler.setKey(key);

            /* 判断签名 */
            if (resHandler.isTenpaySign())
            {
                /* 商户号 */
                string partner = resHandler.getParameter("bargainor_id");

                /* 支付结果 */
                string pay_result = resHandler.getParameter("pay_result");

                /* 商户订单号*/
                string sp_billno = resHandler.getParameter("sp_billno");

                /* 财付通交易单号 */
                string transaction_id = resHandler.getParameter("transaction_id");

                /* 金额,以分为单位 */
                string total_fee = resHandler.getParameter("total_fee");

                // A pay_result of "0" means paid. total_fee is in fen, so "1050" becomes 10.5
                // yuan; a non-numeric fee makes decimal.Parse throw.
                if ("0".Equals(pay_result))
                {
                    /*************************************************************
                     * 注意：total_fee 的单位是分 ， 商户通常 是用  元 为单位 ， 所以需要转换 一下 * 
                     ************************************************************/
                    decimal AmountCash = (decimal.Parse(total_fee) / 100);
                    total_fee = total_fee.Trim();
                    Response.Write("success");
                    // The succeed page gets the merchant bill number as bsnID, plus the yuan
                    // amount and the payment name; the host comes from this request's authority.
                    resHandler.doShow("http://" + Request.Url.Authority + "/Pay/Succeed?bsnID=" + sp_billno + "&paytotal=" + AmountCash.ToString() + "&payname=财付通");
                }
                else
                {
                    Response.Write("fail");
                    resHandler.doShow("http://" + Request.Url.Authority + "/tenpaywap/Error.aspx");
                }
            }
            else
            {
                // An invalid signature gets the same fail reply and error page as an unsuccessful
                // payment.
                Response.Write("fail");
                resHandler.doShow("http://" + Request.Url.Authority + "/tenpaywap/Error.aspx");
            }
        }
    }
}
