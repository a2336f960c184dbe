/*
 * Handles the payment gateway's server-to-server notification. It collects every posted form field
 * into a sorted dictionary and verifies them against the notify ID and signature. For a
 * TRADE_FINISHED status it records the payment against the 16-digit order number. The plain-text
 * reply "success" or "fail" is the page's whole response to the notifier, and recording errors are
 * written to the App_Data logs folder.
 */
using System;
using System.Collections.Generic;
using Com.Alipay;
using Obrobex.Function;
using System.Configuration;
 
using System.Collections.Specialized;
using OAService; 


public class notify_url : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //服务器异步通知页面程序
        SortedDictionary<string, string> sPara = GetRequestPost(); //获取支付宝POST过来反馈信息

        // An empty post means no notification parameters were sent.
        if (sPara.Count > 0)//判断是否有带返回参数
        {
            Notify aliNotify = new Notify();
            bool verifyResult = aliNotify.Verify(sPara, Request.Form["notify_id"], Request.Form["sign"]);

            if (verifyResult)//验证成功
            {
                //商户订单号：本系统简述格式为：0401311428360262_1，所以要将最后的“_\d+”截掉

                string out_trade_no = Request.Form["out_trade_no"];
                // A number that does not match becomes an empty order number and is still passed
                // on to InsertPayRecord.
                if ((StringOP.ExecuteRegIsMatch(out_trade_no, @"^(\d{16})_\d+$")))
                {
                    out_trade_no = out_trade_no.Substring(0, 16);
                }
                else
                {
                    out_trade_no = "";
                }


                //支付宝交易号
                string trade_no = Request.Form["trade_no"];

                //交易状态
                string trade_status = Request.Form["trade_status"];

                //支付金额
                decimal amounts = decimal.Parse(Request.Form["total_fee"]);

                // Only TRADE_FINISHED records a payment; TRADE_SUCCESS and every other verified
                // status still get "success" without a record.
                if (Request.Form["trade_status"] == "TRADE_FINISHED")
                {
                    try
                    {

                        BusinessService businessService = new BusinessService(ConfigurationManager.AppSettings["InvokeUserName"], ConfigurationManager.AppSettings["InvokeUserPwd"]);
                        string insertRV = businessService.InsertPayRecord(Config.Partner, trade_no, 4, out_trade_no, amounts);
                        // Any return value other than "True" is logged with the request URL and
                        // answered with "fail", as is any exception.
                        if (insertRV == "True")
                        {
                            string recordStr = string.Format("支付宝在线支付成功。交易单号：{0}，金额：{1}元。", trade_no, amounts);
                        }
                        else
                        {
                            FilesOP.WriteErrLog(insertRV + "\r\n Url:" + Request.Url.AbsoluteUri, Server.MapPath("~/App_Data/logs/"), true, true);
                            Response.Write("fail");
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        FilesOP.WriteErrLog(ex.ToString(), Server.MapPath("~/App_Data/logs/"), true, true);
                        Response.Write("fail");
                        return;
                    }
                }
                else if (Request.Form["trade_status"] == "TRADE_SUCCESS")
                {
                    //本系统不支持
                }

                
                // Reached for each verified notification whose recording succeeded or was skipped.
                Response.Write("success");
            }
            else//验证失败
            {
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
        // Each key in AllKeys appears once, with repeated fields already joined by commas in its
        // value, so Add sees no duplicate key.
        int i = 0;
        SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
        NameValueCollection coll;
        //Load Form variables into NameValueCollection variable.
        coll = Request.Form;

        // Get names of all forms into a string array.
        String[] requestItem = coll.AllKeys;

        for (i = 0; i < requestItem.Length; i++)
        {
            sArray.Add(requestItem[i], Request.Form[requestItem[i]]);
        }

        return sArray;
    }

}
