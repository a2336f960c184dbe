/*
 * Builds a direct-pay request for a payment gateway from query-string values and writes the HTML
 * that Submit.BuildRequest returns into the page. Pay combines Config settings, callback URLs
 * built from the current host, and the order values bsnID, name and total into a dictionary sorted
 * by key. It runs on every page load and again from the button's click handler.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class _Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Pay();
    }

    private void Pay()
    {
        //支付类型
        string payment_type = "1"; //必填，不能修改
        //服务器异步通知页面路径
        string notify_url = "http://" + Request.Url.Authority + "/alipay/notify_url.aspx"; //需http://格式的完整路径，不能加?id=123这类自定义参数

        //页面跳转同步通知页面路径
        string return_url = "http://" + Request.Url.Authority + "/alipay/return_url.aspx"; //需http://格式的完整路径，不能加?id=123这类自定义参数，不能写成http://localhost/

        //卖家支付宝账户
        string seller_email = Com.Alipay.Config.Email;
        //商户订单号
        string out_trade_no = string.IsNullOrWhiteSpace(Request.QueryString["bsnID"]) ? "alipay" + DateTime.Now.ToString("yyyyMMddHHmmssyyy") : Request.QueryString["bsnID"].Trim() + "_" + DateTime.Now.ToString("yyyyMMddHHmmssyyy");
        //订单名称
        string subject = string.IsNullOrWhiteSpace(Request.QueryString["name"]) ? "" : Request.QueryString["name"].Trim(); ;
        //付款金额
        string total_fee = string.IsNullOrWhiteSpace(Request.QueryString["total"]) ? "0" : Request.QueryString["total"].Trim();

        //商品展示地址
        string show_url = "";
        //防钓鱼时间戳
        string anti_phishing_key = "";
        //客户端的IP地址
        string exter_invoke_ip = "";


        // The SortedDictionary keeps the keys ordered whatever the insertion order, and each key
        // is added exactly once, since Add throws on a duplicate.
        SortedDictionary<string, string> sPara = new SortedDictionary<string, string>();
        sPara.Add("partner", Com.Alipay.Config.Partner);
        sPara.Add("_input_charset", Com.Alipay.Config.Input_charset.ToLower());
        sPara.Add("service", "create_direct_pay_by_user");
        sPara.Add("payment_type", payment_type);
        sPara.Add("notify_url", notify_url);
        sPara.Add("return_url", return_url);
        sPara.Add("seller_email", seller_email);
        sPara.Add("out_trade_no", out_trade_no);
        sPara.Add("subject", subject);
        sPara.Add("total_fee", total_fee);
        sPara.Add("body", "");
        sPara.Add("show_url", show_url);
        sPara.Add("anti_phishing_key", anti_phishing_key);
        sPara.Add("exter_invoke_ip", exter_invoke_ip);

        //构造请求地址
        string sHtmlText = Com.Alipay.Submit.BuildRequest(sPara, "get", "确认");
        // BuildRequest's HTML is written unchanged into the page output.
        Response.Write(sHtmlText);

    }

    protected void BtnAlipay_Click(object sender, EventArgs e)
    {
        Pay();
    }

}
