/*
 * Handles Tenpay's return to the site. PayResponseHandler is given the merchant key and checks the
 * request's signature. With a valid signature and pay_result "0", the page converts the fee from
 * hundredths to whole units and records the payment with the OA business service. It optionally
 * texts the client, then calls doShow with the success page. Otherwise ShowMsg gets a failure
 * text, and an invalid signature additionally shows the error page.
 */
using System;
using System.Data;
using Obrobex.DBUtility;
using Obrobex.Function;
using ObneBex.Front.COM;
using ObneBex.Front.Web.Controllers.Help;
using WebUI = ObneBex.Front.Web.Controllers.Help.WebUI;

namespace Mvc57023.Web.TenPay
{
    public class return_url : System.Web.UI.Page
    {
        /// <summary>
        /// Status text set only on the failure paths, for the page to display.
        /// </summary>
        public string ShowMsg = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            //密钥
            string key = WebConfig.tenPayBargainorKey;
            //creating a ResponseHandler Instance
            tenpay.PayResponseHandler resHandler = new tenpay.PayResponseHandler(Context);

            //set the key
            resHandler.setKey(key);

            // None of the parameters below are read unless this signature check passes.
            if (resHandler.isTenpaySign()) //是否财付通发过来的请求
            {
                #region 业务处理

                // The merchant id comes back from the response rather than from WebConfig and is
                // passed to InsertPayRecord.
                string bargainorid = resHandler.getParameter("bargainor_id");
                //获取银行交易号
                string BankTransactionId = resHandler.getParameter("transaction_id");
                //支付金额（分）
                string total_fee = resHandler.getParameter("total_fee");

                //订单号
                string bsnID = resHandler.getParameter("sp_billno");
                //支付结果
                string pay_result = resHandler.getParameter("pay_result");
                // Only the string "0" counts as paid; a missing pay_result takes the failure
                // branch. A total_fee of "1234" becomes 12.34 below, and a non-numeric total_fee
                // throws in that parse.
                if ("0".Equals(pay_result))
                {
                    //即时到帐处理
                    decimal total_fee1 = decimal.Parse(total_fee) / 100;
                    //数据库操作
                    total_fee = total_fee.Trim();
                    // The service account name and password come from the InvokeUserName and
                    // InvokeUserPwd app settings.
                    OAService.BusinessService busClient = new OAService.BusinessService(System.Configuration.ConfigurationManager.AppSettings["InvokeUserName"],
                                                                         System.Configuration.ConfigurationManager.AppSettings["InvokeUserPwd"]);
                    // The converted decimal amount is passed here, not the raw string in
                    // hundredths.
                    string result = busClient.InsertPayRecord(bargainorid, BankTransactionId, 1, bsnID, total_fee1);
                    // Only the exact string "True" leads to the SMS step. Any other result still
                    // falls through to the success page below.
                    if (result == "True")
                    {
                        string logTxt = string.Format(
                            "财富通在线支付成功。交易单号：{0}，金额：{1}元。", BankTransactionId, total_fee1);
                        if (WebConfig.IsPayMsM)
                        {
                            // The SMS is sent only when the order number is exactly sixteen
                            // digits.
                            if (StringOP.ExecuteRegIsMatch(bsnID, @"^[\d]{16}$"))
                            {
                                OAService.ClientService clientSRV
                                    = new OAService.ClientService(System.Configuration.ConfigurationManager.AppSettings["InvokeUserName"],
                                        System.Configuration.ConfigurationManager.AppSettings["InvokeUserPwd"]);
                                DataTable dtClt = clientSRV.ReadClientByBsnID(bsnID);
                                string mobile = ReadTableField.GetStringT1Row(dtClt, "Mobile");
                                // The text names the site by the SiteShortName app setting and
                                // gives the amount in whole units.
                                string msg = string.Format("温馨提醒：您在{0}在线支付{1}元。", System.Configuration.ConfigurationManager.AppSettings["SiteShortName"], total_fee1);
                                WebUI.SendSmsTemplate(mobile, msg, "12");
                            }
                        }
                    }
                    // The success URL carries the order number and the converted amount.
                    resHandler.doShow("http://" + Request.Url.Authority 
                        + "/Pay/Succeed?bsnID=" + bsnID + "&paytotal="
                        + total_fee1.ToString() + "&payname=财付通");
                }
                else
                {
                    // The failure text gives the amount in hundredths, as received.
                    string logTxt =
                       string.Format(
                           "财富通在线支付失败。交易单号：{0}，金额：{1}分。", BankTransactionId,
                           total_fee);
                    // No redirect happens on this branch. The page is left to show ShowMsg.
                    ShowMsg = "支付失败";
                }

                #endregion
            }
            else
            {
                // Reached when isTenpaySign returns false. The error page is passed to doShow.
                ShowMsg = "认证签名失败";
                resHandler.doShow("http://" + Request.Url.Authority + "/tenpay/Error.aspx");
            }
        }
    }
}
