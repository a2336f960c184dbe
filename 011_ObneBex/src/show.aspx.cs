/*
 * Payment result page that reads msg, orderId, orderAmount, dealId and orderTime from the query
 * string, trims each, and stores them in public fields that the page markup can output.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class show : System.Web.UI.Page
{
    public string msg = "";
    public string orderId = "";
    public string orderAmount = "";
    public string dealId = "";
    public string orderTime = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        //为了实现支付功能模块增加所有则取参数
        msg = Request.QueryString["msg"].ToString().Trim();
        orderId = Request.QueryString["orderId"].ToString().Trim();
        orderAmount = Request.QueryString["orderAmount"].ToString().Trim();
        dealId = Request.QueryString["dealId"].ToString().Trim();
        orderTime = Request.QueryString["orderTime"].ToString().Trim();

    }
}
