/*
 * Handles the YeePay payment callback. Each request is first logged through Buy.logstr, then the
 * thirteen r-, p1- and hmac parameters are passed to Buy.VerifyCallback. A result with no error
 * and R1_Code "1" counts as paid. For R9_BType "1", the payment is recorded with
 * BusinessService.InsertPayRecord, an SMS is optionally sent, and an HTML summary is written. For
 * R9_BType "2", the page writes SUCCESS followed by the same summary. A failed code writes a
 * failure summary, and a verification error is logged with every parameter and echoed back
 * HTML-encoded.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using com.yeepay.icc;
using OAService;
using Obrobex.Function;
using Obrobex.DBUtility;
using ObneBex.Front.Web.Controllers.Help;
using ObneBex.Front.COM;

public partial class ICCCallback : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // When ASP.NET treats the request as a postback, nothing is logged, verified or written.
        if (!IsPostBack)
        {
            /*********************************************************
             * 回调简要说明：
             * 1.回调参数进行报文校验
             * 2.记录日志便于排查单款问题
             * ********************************************************/
            Buy.logstr(Request["r6_Order"], Request.Url.Query, "");

            // 验证数据的正实性
            BuyCallbackResult result = Buy.VerifyCallback(Request["p1_MerId"],
                Request["r0_Cmd"],
                Request["r1_Code"],
                Request["r2_TrxId"],
                Request["r3_Amt"],
                Request["r4_Cur"],
                Request["r5_Pid"],
                Request["r6_Order"],
                Request["r7_Uid"],
                Request["r8_MP"],
                Request["r9_BType"],
                Request["rp_PayDate"],
                Request["hmac"]);

            // An empty ErrMsg is the sole signal that the callback passed verification, and the
            // result fields are read only on this branch.
            if (string.IsNullOrEmpty(result.ErrMsg))
            {
                // 说明：
                // 1 在线交易取值 R9_BType==1 ，必须响应页面返回"SUCCESS"字符串
                // 2 如果返回的字符串不是"SUCCESS"，易宝支付服务器会认为通知失败，会通过
                //   邮件的方式通知商户，要求对此次失败的通知进行确认

                if (result.R1_Code == "1")
                {

                    // 浏览器跳转接受
                    if (result.R9_BType == "1")
                    {
                        try
                        {
                            // The order and amount are read from the raw request, not from the
                            // verified result object.
                            string orderId = Request["r6_Order"];
                            // r6_Order must be 16 digits, an underscore and more digits; e.g.
                            // 1234567890123456_2 gives 1234567890123456, and any other shape
                            // leaves orderId empty, which is still passed to InsertPayRecord.
                            if (!Obrobex.Function.StringOP.ExecuteRegIsMatch(orderId, @"^(\d{16})_\d+$"))
                            {
                                orderId = "";
                            }
                            else
                            {
                                orderId = orderId.Substring(0, 16);//第三方支付为16位，后面的为微店的记录号
                            }
                            string batch_no = Request["r2_TrxId"];
                            string trade_status = Request["trade_status"];
                            // decimal.Parse throws on a missing or malformed r3_Amt; that
                            // exception lands in the catch below, so the summary is still written.
                            decimal total_fee = decimal.Parse(Request["r3_Amt"]);

                            OAService.BusinessService businessService = new BusinessService(ConfigurationManager.AppSettings["InvokeUserName"], ConfigurationManager.AppSettings["InvokeUserPwd"]);
                            // The merchant ID from p1_MerId is the first argument, where the
                            // Alipay notice page passes its partner setting, and the numeric
                            // argument differs from that page's value.
                            string returnValue = businessService.InsertPayRecord(Request["p1_MerId"], batch_no, 6, orderId, total_fee);

                            // Only the literal "True" counts as recorded; any other returned text
                            // is logged with the request URL.
                            if (returnValue == "True")
                            {
                                string tips = string.Format("易宝支付在线支付成功。交易单号：{0}，金额：{1}元。", batch_no, total_fee);

                                // After the underscore match above, orderId is either empty or
                                // exactly 16 digits, so only the empty case skips the SMS.
                                if (StringOP.ExecuteRegIsMatch(orderId, "^[\\d]{16}$"))
                                {
                                    if (WebConfig.IsPayMsM)
                                    {
                                        // The client is looked up by the order ID, and its Mobile
                                        // field supplies the SMS number.
                                        OAService.ClientService clientServices = new ClientService(ConfigurationManager.AppSettings["InvokeUserName"], ConfigurationManager.AppSettings["InvokeUserPwd"]);
                                        DataTable frontCaseInfoTable = clientServices.ReadClientByBsnID(orderId);
                                        string mobile = ReadTableField.GetStringT1Row(frontCaseInfoTable, "Mobile");
                                        //发送短信到手机

                                        string msg = string.Format("温馨提示：您的订单{0}完成一笔支付，金额￥{1}元，如有疑问请联系客服{2}【{3}】", orderId, total_fee, WebConfig.DefaultPhone, ConfigurationManager.AppSettings["SiteTitleName"]);
                                        //同一个手机号，短信接口1分钟内只能发一条短信，故此，这个短信和其它短信，如客户点击预订产生的短信，避免1分钟内发二次，采用不同接口。
                                        ObneBex.Front.Web.Controllers.Help.WebUI.SendSmsTemplate(mobile, msg, "12"); //来自回调
                                    }
                                }


                            }
                            else
                            {
                                // A rejected record is logged only, and the success summary below
                                // is still written to the page.
                                Obrobex.Function.FilesOP.WriteErrLog(
                                             returnValue + "\r\n Url:" + Request.Url.AbsoluteUri,
                                             Server.MapPath("~/App_Data/logs/"), true, true
                                             );
                            }

                        }
                        catch (Exception ex)
                        {
                            // Failures in parsing, recording, client lookup or SMS are logged to
                            // App_Data/logs, and the summary below is written regardless.
                            Obrobex.Function.FilesOP.WriteErrLog(
                                          ex.ToString(),
                                          Server.MapPath("~/App_Data/logs/"), true, true
                                          );
                        }

                        // The summary is built from the verified result fields; ErrMsg is empty on
                        // this branch.
                        Response.Write("支付成功!<br>接口类型:" + result.R0_Cmd
                            + "<br>返回码:" + result.R1_Code
                            + "<br>交易流水号:" + result.R2_TrxId
                            + "<br>商户订单号:" + result.R6_Order
                            + "<br>交易金额:" + result.R3_Amt
                            + "<br>交易币种:" + result.R4_Cur
                            + "<br>订单完成时间:" + result.Rp_PayDate
                            + "<br>回调方式:" + result.R9_BType
                            + "<br>错误信息:" + result.ErrMsg
                            + "<BR>"
                        );
                    }
                    // 点对点接受
                    else if (result.R9_BType == "2")
                    {
                        // 点对点接受需要返回一个 SUCCESS ，否侧会被认为是没有成功收到  
                        Response.Write("SUCCESS");

                        // The summary is appended after SUCCESS in the same body. A paid result
                        // whose R9_BType is neither 1 nor 2 writes nothing, and payments are
                        // recorded only on the type 1 path above.
                        Response.Write("支付成功!<br>接口类型:" + result.R0_Cmd
                            + "<br>返回码:" + result.R1_Code
                            + "<br>交易流水号:" + result.R2_TrxId
                            + "<br>商户订单号:" + result.R6_Order
                            + "<br>交易金额:" + result.R3_Amt
                            + "<br>交易币种:" + result.R4_Cur
                            + "<br>订单完成时间:" + result.Rp_PayDate
                            + "<br>回调方式:" + result.R9_BType
                            + "<br>错误信息:" + result.ErrMsg
                            + "<BR>"
                        );
                    }
                }
                else
                {
                    // 说明支付失败
                    Response.Write("支付失败!<br>接口类型:" + result.R0_Cmd
                        + "<br>返回码:" + result.R1_Code
                        + "<br>交易流水号:" + result.R2_TrxId
                        + "<br>商户订单号:" + result.R6_Order
                        + "<br>交易金额:" + result.R3_Amt
                        + "<br>交易币种:" + result.R4_Cur
                        + "<br>订单完成时间:" + result.Rp_PayDate
                        + "<br>回调方式:" + result.R9_BType
                        + "<br>错误信息:" + result.ErrMsg
                        + "<BR>"
                    );
                }
            }
            else
            {
                // Each of the thirteen parameters given to VerifyCallback, including hmac, is
                // logged with ErrMsg, so a rejected callback can be traced afterwards.
                Obrobex.Function.FilesOP.WriteErrLog(
                          "易宝支付：" + result.ErrMsg +
                            " p1_MerId=" + Request["p1_MerId"] +
                            " r0_Cmd=" + Request["r0_Cmd"] +
                            " r1_Code=" + Request["r1_Code"] +
                            " r2_TrxId=" + Request["r2_TrxId"] +
                            " r3_Amt=" + Request["r3_Amt"] +
                            " r4_Cur=" + Request["r4_Cur"] +
                            " r5_Pid=" + Request["r5_Pid"] +
                            " r6_Order=" + Request["r6_Order"] +
                            " r7_Uid=" + Request["r7_Uid"] +
                            " r8_MP=" + Request["r8_MP"] +
                            " r9_BType=" + Request["r9_BType"] +
                            " rp_PayDate=" + Request["rp_PayDate"] +
                            " hmac=" + Request["hmac"],
                          Server.MapPath("~/App_Data/logs/"), true, true
                         );

                // 交易签名校验出错
                Response.Write("交易签名无效!"
                   + "<br>接口类型:" + HttpUtility.HtmlEncode(Request["r0_Cmd"])
                   + "<br>返回码:" + HttpUtility.HtmlEncode(Request["r1_Code"])
                   + "<br>商户号:" + HttpUtility.HtmlEncode(Request["p1_MerId"])
                   + "<br>交易流水号:" + HttpUtility.HtmlEncode(Request["r2_TrxId"])
                   + "<br>商户订单号:" + HttpUtility.HtmlEncode(Request["r6_Order"])
                   + "<br>交易金额:" + HttpUtility.HtmlEncode(Request["r3_Amt"])
                   + "<br>交易币种:" + HttpUtility.HtmlEncode(Request["r4_Cur"])
                   + "<br>订单完成时间:" + HttpUtility.HtmlEncode(Request["rp_PayDate"])
               );
            }
        }
    }
}
