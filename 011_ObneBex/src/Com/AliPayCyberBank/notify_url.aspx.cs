/*
 * Handles the asynchronous Alipay payment notice posted to this page. GetRequestPost collects the
 * posted form fields into a name-sorted dictionary, and Notify.Verify checks that dictionary
 * against the notify_id and sign fields. For a TRADE_FINISHED status, the payment is recorded
 * through BusinessService.InsertPayRecord. When the record is accepted and the order ID has its
 * 16-digit form, an SMS goes to the client's mobile if WebConfig.IsPayMsM is on. The plain-text
 * body is the reply Alipay reads: success, fail, or a notice that no parameters came.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Configuration;
using OAService;
using Obrobex.Function;
using Obrobex.DBUtility;
using ObneBex.Front.Web.Controllers.Help;
using ObneBex.Front.COM;

namespace Com.AliPayCyberBank
{
    //异步回调
    public partial class notify_url : System.Web.UI.Page
    {
        /// <summary>
        /// Asynchronous Alipay notice. Only a verified TRADE_FINISHED records the payment. Every
        /// verified notice is answered "success" unless recording the payment fails.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // An empty form means no notice fields were posted, and that case gets a text message
            // rather than success or fail.
            System.Collections.Generic.SortedDictionary<string, string> sArray = GetRequestPost();
            if (sArray.Count > 0)//判断是否有带返回参数
            {

                Notify aliNotify = new Notify();
                // Verify receives the whole sorted field set plus notify_id and sign read straight
                // from the form.
                bool verifyResult = aliNotify.Verify(sArray, Request.Form["notify_id"], Request.Form["sign"]);

                if (verifyResult)//验证成功
                {
                    string orderID = Request.Form["out_trade_no"];
                    // out_trade_no must be 16 digits, an underscore and more digits; e.g.
                    // 1234567890123456_7 gives 1234567890123456, while any other shape leaves
                    // orderID empty, and that empty value is still passed to InsertPayRecord.
                    if (!Obrobex.Function.StringOP.ExecuteRegIsMatch(orderID, @"^(\d{16})_\d+$"))
                    {
                        orderID = "";
                    }
                    else
                    {
                        orderID = orderID.Substring(0, 16);//第三方支付为16位，后面的为微店的记录号
                    }
                    string batch_no = Request.Form["trade_no"];
                    string trade_status = Request.Form["trade_status"];
                    // decimal.Parse throws on a missing or non-numeric total_fee, and this sits
                    // outside the try below, so no reply is written in that case.
                    decimal total_fee = decimal.Parse(Request.Form["total_fee"]);
                    // Stays false for statuses other than TRADE_FINISHED, so those verified
                    // notices are answered success without anything being recorded.
                    bool recordFailed = false;
                    if (Request.Form["trade_status"] == "TRADE_FINISHED")
                    {
                        //注意：
                        //	该种交易状态只在两种情况下出现
                        //	1、开通了普通即时到账，买家付款成功后。
                        //	2、开通了高级即时到账，从该笔交易成功时间算起，过了签约时的可退款时限（如：三个月以内可退款、一年以内可退款等）后。

                        try
                        {
                            OAService.BusinessService businessService = new BusinessService(ConfigurationManager.AppSettings["InvokeUserName"], ConfigurationManager.AppSettings["InvokeUserPwd"]);
                            // The result is a string, and only the literal "True" counts as
                            // recorded; any other text is treated as the failure reason and
                            // logged.
                            string returnValue = businessService.InsertPayRecord(Com.Alipay.Config.Partner, batch_no, 4, orderID, total_fee);

                            if (returnValue == "True")
                            {
                                string tips = string.Format("支付宝在线支付成功。交易单号：{0}，金额：{1}元。", batch_no, total_fee);

                                // After the underscore match above, orderID is either empty or
                                // exactly 16 digits, so this check skips the SMS only in the empty
                                // case.
                                if (StringOP.ExecuteRegIsMatch(orderID, "^[\\d]{16}$"))
                                {
                                    if (WebConfig.IsPayMsM)
                                    {
                                        OAService.ClientService clientServices = new ClientService(ConfigurationManager.AppSettings["InvokeUserName"], ConfigurationManager.AppSettings["InvokeUserPwd"]);
                                        // The client is looked up by the order ID, and its Mobile
                                        // field is read from the returned table.
                                        DataTable frontCaseInfoTable = clientServices.ReadClientByBsnID(orderID);
                                        string mobile = ReadTableField.GetStringT1Row(frontCaseInfoTable, "Mobile");
                                        //发送短信到手机

                                        string msg = string.Format("温馨提示：您的订单{0}完成一笔支付，金额￥{1}元，如有疑问请联系客服{2}【{3}】", orderID, total_fee, WebConfig.DefaultPhone, ConfigurationManager.AppSettings["SiteTitleName"]);
                                        //同一个手机号，短信接口1分钟内只能发一条短信，故此，这个短信和其它短信，如客户点击预订产生的短信，避免1分钟内发二次，采用不同接口。
                                        ObneBex.Front.Web.Controllers.Help.WebUI.SendSmsTemplate(mobile, msg, "12"); //来自回调
                                    }
                                }


                            }
                            else
                            {
                                // Marks the notice for a fail reply; the returned text and the
                                // full request URL go to the App_Data/logs folder.
                                recordFailed = true;
                                Obrobex.Function.FilesOP.WriteErrLog(
                                             returnValue + "\r\n Url:" + Request.Url.AbsoluteUri,
                                             Server.MapPath("~/App_Data/logs/"), true, true
                                             );
                            }

                        }
                        catch (Exception ex)
                        {
                            // The try covers service creation, recording, client lookup and SMS
                            // sending, so an exception in the SMS step after a successful record
                            // still produces a fail reply.
                            recordFailed = true;
                            Obrobex.Function.FilesOP.WriteErrLog(
                                          ex.ToString(),
                                          Server.MapPath("~/App_Data/logs/"), true, true
                                          );
                        }
                    }

                    // Answered "fail" when recording failed or threw, so the notice is sent
                    // again.
                    Response.Write(recordFailed ? "fail" : "success");	//请不要修改或删除
                }
                else//验证失败
                {
                    // A notice that fails verification records nothing.
                    Response.Write("fail");

                }
            }
            else
            {
                Response.Write("无通知参数");
            }
        }

        /// <summary>
        /// 获取支付宝POST过来通知消息，并以“参数名=参数值”的形式组成数组
        /// </summary>
        /// <returns>request回来的信息组成的数组</returns>
        public SortedDictionary<string, string> GetRequestPost()
        {
            // Copies each form field into a SortedDictionary keyed by field name, so Verify sees
            // the fields in name order whatever order they were posted in.
            int i = 0;
            SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
            NameValueCollection coll;
            //Load Form variables into NameValueCollection variable.
            coll = Request.Form;

            // Get names of all forms into a string array.
            String[] requestItem = coll.AllKeys;

            for (i = 0; i < requestItem.Length; i++)
            {
                // A name posted more than once appears once in AllKeys, and the form indexer
                // returns its values joined by commas.
                sArray.Add(requestItem[i], Request.Form[requestItem[i]]);
            }

            return sArray;
        }
    }
}
