/*
 * Handles the browser's return from an Alipay payment. GetRequestGet copies all query parameters
 * into a sorted dictionary, which is verified together with notify_id and sign. A verified
 * successful trade is recorded through the OA business service and may trigger an SMS to the
 * client, after which the user is sent to the success page. Unverified calls, and calls without
 * parameters, are logged and sent to an error page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;

public partial class return_url : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Sorted by key, so the full parameter set reaches the verifier as one ordered collection.
        SortedDictionary<string, string> sArray = GetRequestGet();


        if (sArray.Count > 0)//判断是否有带返回参数
        {

            Com.Alipay.Notify aliNotify = new Com.Alipay.Notify();
            bool verifyResult = aliNotify.Verify(sArray, Request.QueryString["notify_id"], Request.QueryString["sign"]);


            //验证成功
            if (verifyResult)
            {
                //商户订单号
                string out_trade_no = Request.QueryString["out_trade_no"];
                //取出上面使用"_"连接起来的订单号和商品数量
                if (!Obrobex.Function.StringOP.ExecuteRegIsMatch(out_trade_no, @"^(\d{16})_\d+$"))
                {
                    // The order number must be 16 digits followed by an underscore and a count.
                    // For example, 1234567890123456_2 yields 1234567890123456; any other value
                    // becomes empty.
                    out_trade_no = "";
                }
                else
                {
                    out_trade_no = out_trade_no.Substring(0, 16);
                }
                //支付宝交易号
                string trade_no = Request.QueryString["trade_no"];
                //交易状态
                string trade_status = Request.QueryString["trade_status"];
                //交易总价格
                decimal total_fee = decimal.Parse(Request.QueryString["total_fee"]);

                

                // Only TRADE_FINISHED and TRADE_SUCCESS record a payment; any other status is only
                // logged.
                if (Request.QueryString["trade_status"] == "TRADE_FINISHED" || Request.QueryString["trade_status"] == "TRADE_SUCCESS")
                {
                    try
                    {
                        OAService.BusinessService b = new OAService.BusinessService(System.Configuration.ConfigurationManager.AppSettings["InvokeUserName"], System.Configuration.ConfigurationManager.AppSettings["InvokeUserPwd"]);
                        string r = b.InsertPayRecord(Com.Alipay.Config.Partner, trade_no, 4, out_trade_no, total_fee);
                        // The OA service answers with text, and only the exact string True counts
                        // as success; any other answer is logged with the request URL.
                        if (r == "True")
                        {
                            string payRemark = string.Format("支付宝在线支付成功。交易单号：{0}，金额：{1}元。", trade_no, total_fee);
                            // An empty order number fails this test, so no SMS is attempted for
                            // it.
                            if (Obrobex.Function.StringOP.ExecuteRegIsMatch(out_trade_no, @"^[\d]{16}$"))
                            {
                                //短信通知
                                if (ObneBex.Front.COM.WebConfig.IsPayMsM)
                                {
                                    OAService.ClientService ClientService = new OAService.ClientService(System.Configuration.ConfigurationManager.AppSettings["InvokeUserName"], System.Configuration.ConfigurationManager.AppSettings["InvokeUserPwd"]);
                                    DataTable dt = ClientService.ReadClientByBsnID(out_trade_no);
                                    string mobile = Obrobex.DBUtility.ReadTableField.GetStringT1Row(dt, "Mobile");

                                    string mContent = string.Format("温馨提示：您的订单{0}完成一笔支付，金额￥{1}元，如有疑问请联系客服{2}【{3}】", out_trade_no, total_fee, ObneBex.Front.COM.WebConfig.DefaultPhone, System.Configuration.ConfigurationManager.AppSettings["SiteTitleName"]);
                                    // The message is sent with template 12 to the mobile number
                                    // read from this order's client record.
                                    ObneBex.Front.Web.Controllers.Help.WebUI.SendSmsTemplate(mobile, mContent, "12");
                                }
                            }
                        }
                        else
                        {
                            Obrobex.Function.FilesOP.WriteErrLog(r + "\r\n Url:" + Request.Url.AbsoluteUri, Server.MapPath("~/App_Data/logs/"), true, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the service calls or the SMS is logged and swallowed,
                        // so the redirect below still happens.
                        Obrobex.Function.FilesOP.WriteErrLog(ex.ToString(), Server.MapPath("~/App_Data/logs/"), true, true);
                    }

                }
                else
                {
                    Obrobex.Function.FilesOP.WriteErrLog("trade_status=" + Request.QueryString["trade_status"], Server.MapPath("~/App_Data/logs/"), true, true);
                }

                // This redirect runs for every verified return, whether or not the payment was
                // recorded. It carries the order number, the amount and the payer name.
                Response.Redirect("http://" + Request.Url.Authority + "/Pay/Succeed?bsnID=" + out_trade_no + "&paytotal=" + total_fee.ToString() + "&payname=支付宝");
            }
            else
            {
                Obrobex.Function.FilesOP.WriteErrLog("验证失败", Server.MapPath("~/App_Data/logs/"), true, true);
                Response.Redirect("http://" + Request.Url.Authority + "/tenpay/Error.aspx?msg=验证失败");
            }
        }
        else//如果没有返回参数
        {
            Obrobex.Function.FilesOP.WriteErrLog("msg=无返回参数", Server.MapPath("~/App_Data/logs/"), true, true);
            Response.Redirect("http://" + Request.Url.Authority + "/tenpay/Error.aspx?msg=无返回参数");
        }
    }

    public SortedDictionary<string, string> GetRequestGet()
    {
        int i = 0;
        SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
        NameValueCollection coll;

        coll = Request.QueryString;
        String[] requestItem = coll.AllKeys;
        for (i = 0; i < requestItem.Length; i++)
        {
            // A key repeated in the query string appears once, with its values joined by commas by
            // QueryString.
            sArray.Add(requestItem[i], Request.QueryString[requestItem[i]]);
        }

        return sArray;
    }

    
}
