/*
 * Handles the browser's return from Alipay. It copies every query-string pair into a sorted
 * dictionary and passes it, together with notify_id and sign, to Notify.Verify. Only a verified
 * request has its order number, trade number, status and amount read. For a finished or successful
 * trade it records the payment through the OA business service. When SMS is enabled and the order
 * number is sixteen digits, it also texts the client's mobile. Verified requests are redirected to
 * the success page, and the rest to the tenpay error page. GetRequestGet builds the same sorted
 * map on its own.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Web;
using System.Web.UI;
using Obrobex.DBUtility;
using Obrobex.Function;
using Com.Alipay;
using ObneBex.Front.COM;
using ObneBex.Front.Web.Controllers.Help;
using WebUI = ObneBex.Front.Web.Controllers.Help.WebUI;

namespace Com.AliPayCyberBank
{
    /// <summary>
    /// return_url 的摘要说明
    /// </summary>
    public class return_url : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            //获取支付宝GET过来反馈信息
            NameValueCollection coll = Request.QueryString;
            int i = 0;
            // The sorted dictionary hands the parameters to Verify ordered by key rather than in
            // query-string order.
            SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
            string[] requestItem = coll.AllKeys;
            for (i = 0; i < requestItem.Length; i++)
            {
                // NameValueCollection merges repeated names, so keys are distinct. A query item
                // with no name gives a null key, and Add throws on that.
                sArray.Add(requestItem[i], Request.QueryString[requestItem[i]]);
            }
            // An empty query string skips verification entirely and goes to the error page with
            // the "no return parameters" message.
            if (sArray.Count > 0)
            {
                Notify aliNotify = new Notify();

                // notify_id and sign are passed separately even though both are also inside
                // sArray.
                bool verifyResult = aliNotify.Verify(sArray, Request.QueryString["notify_id"],
                    Request.QueryString["sign"]);

                if (verifyResult) //验证成功
                {
                    //【获取支付宝的反馈参数】
                    string bsnIDplus = Request.QueryString["out_trade_no"]; //获取支付宝传递过来的商户订单号
                    // out_trade_no must be sixteen digits, an underscore and one or more digits.
                    // Any other shape leaves bsnIDplus empty, which still reaches the record call
                    // and the redirect.
                    if (!StringOP.ExecuteRegIsMatch(bsnIDplus, @"^(\d{16})_\d+$"))
                    {
                        bsnIDplus = "";
                    }
                    else
                    {
                        // Keeps only the sixteen-digit order number, so "1234567890123456_3"
                        // becomes "1234567890123456".
                        bsnIDplus = bsnIDplus.Substring(0, 16);
                    }
                    string trade_no = Request.QueryString["trade_no"]; //获取支付宝传递过来的交易编号
                    string trade_status = Request.QueryString["trade_status"]; //获取支付宝传递过来的交易状态
                    // This parse runs before the try block, so a missing or non-numeric total_fee
                    // throws here instead of being written to the error log.
                    decimal total_fee = decimal.Parse(Request.QueryString["total_fee"]); //获取支付宝传递过来的总价格
                    // Only these two statuses record the payment. Any other verified status skips
                    // straight to the same success redirect.
                    if (Request.QueryString["trade_status"] == "TRADE_FINISHED"
                        || Request.QueryString["trade_status"] == "TRADE_SUCCESS")
                    {

                        try
                        {
                            // The service account name and password come from the InvokeUserName
                            // and InvokeUserPwd app settings.
                            OAService.BusinessService busClient = new OAService.BusinessService(
                                System.Configuration.ConfigurationManager.AppSettings["InvokeUserName"],
                                System.Configuration.ConfigurationManager.AppSettings["InvokeUserPwd"]);
                            // An empty bsnIDplus is passed through unchanged when out_trade_no did
                            // not match the pattern.
                            string result = busClient.InsertPayRecord(Config.Partner, trade_no, 4, bsnIDplus, total_fee);
                            // Success is signalled by the exact string "True". Any other result is
                            // logged together with the full request URL.
                            if (result == "True")
                            {
                                string logTxt = string.Format(
                                    "支付宝在线支付成功。交易单号：{0}，金额：{1}元。", trade_no, total_fee);
                                // bsnIDplus is either empty or sixteen digits at this point, so
                                // this test passes exactly when out_trade_no matched earlier.
                                if (StringOP.ExecuteRegIsMatch(bsnIDplus, @"^[\d]{16}$"))
                                {
                                    if (WebConfig.IsPayMsM)
                                    {
                                        OAService.ClientService clientSRV
                                            = new OAService.ClientService(System.Configuration.ConfigurationManager.AppSettings["InvokeUserName"],
                                                System.Configuration.ConfigurationManager.AppSettings["InvokeUserPwd"]);
                                        // Looks up the client by order number and takes the Mobile
                                        // column of the first row as the SMS recipient.
                                        System.Data.DataTable dtClt = clientSRV.ReadClientByBsnID(bsnIDplus);
                                        string mobile = ReadTableField.GetStringT1Row(dtClt, "Mobile");
                                        string msg = string.Format("温馨提示：您的订单{0}完成一笔支付，金额￥{1}元，如有疑问请联系客服{2}【{3}】",
                                            bsnIDplus, total_fee, WebConfig.DefaultPhone, System.Configuration.ConfigurationManager.AppSettings["SiteTitleName"]);
                                        // The text carries the order number, the amount,
                                        // WebConfig.DefaultPhone and the SiteTitleName app
                                        // setting.
                                        WebUI.SendSmsTemplate(mobile, msg, "12");
                                    }
                                }
                            }
                            else
                            {
                                Obrobex.Function.FilesOP.WriteErrLog(result + "\r\n Url:" + Request.Url.AbsoluteUri,
                                Server.MapPath("~/App_Data/logs/"));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures from the services or the SMS send are only logged to
                            // App_Data/logs. The redirect below still runs.
                            Obrobex.Function.FilesOP.WriteErrLog(ex.ToString(),
                                Server.MapPath("~/App_Data/logs/"));
                        }
                    }

                    // Uses plain http and the host of the current request. The amount is written
                    // with decimal.ToString in the current culture.
                    Response.Redirect("http://" + Request.Url.Authority + "/Pay/Succeed?bsnID=" + bsnIDplus + "&paytotal=" + total_fee.ToString() + "&payname=支付宝");
                }
                else
                {
                    //验证失败
                    Response.Redirect("http://" + Request.Url.Authority + "/tenpay/Error.aspx?msg=验证失败");
                }
            }
            else
            {
                //没有返回参数
                Response.Redirect("http://" + Request.Url.Authority + "/tenpay/Error.aspx?msg=无返回参数");
            }
        }

        /// <summary>
        /// 获取支付宝GET过来反馈信息
        /// </summary>
        /// <returns></returns>
        public SortedDictionary<string, string> GetRequestGet()
        {
            // Returns the same key-sorted map that Page_Load builds inline, or an empty map when
            // there is no query string.
            int i = 0;
            SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
            NameValueCollection coll;
            //Load Form variables into NameValueCollection variable.
            coll = Request.QueryString;

            // Get names of all forms into a string array.
            String[] requestItem = coll.AllKeys;

            for (i = 0; i < requestItem.Length; i++)
            {
                sArray.Add(requestItem[i], Request.QueryString[requestItem[i]]);
            }

            return sArray;
        }
    }
}
