/*
 * Handles the browser return from a WAP payment gateway. It checks the response signature with the
 * merchant key. Only when the signature holds and pay_result is "0" does it convert the amount
 * from fen to yuan and record the payment through the business service. A recorded payment
 * redirects to /Pay/Succeed with the order ID and amount; every other outcome writes a failure
 * message and redirects to the error page.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using tenpayWap;
using OAService;

namespace ObneBex.Front.Web.TenPayWap
{
	public class payCallbackUrl : System.Web.UI.Page
	{
		protected HtmlForm form1;

		protected void Page_Load(object sender, EventArgs e)
		{
			string key = ObneBex.Front.COM.WebConfig.tenPayBargainorKey;//财付通密钥
			WapPayPageResponseHandler  resHandler = new WapPayPageResponseHandler (Context);
			resHandler.setKey(key);

			//判断签名
			if (resHandler.isTenpaySign())
			{
				//商户号
				string partner = resHandler.getParameter("bargainor_id");
				//支付状态成功为0
				string pay_result = resHandler.getParameter("pay_result");
				//商户订单号
				string out_trade_no = resHandler.getParameter("sp_billno");
				//财付通交易号
				string transaction_id = resHandler.getParameter("transaction_id");

				//金额,以分为单位
				string total_fee = resHandler.getParameter("total_fee");
				//支付返回结果显示在页面上（支付成功只表示财付通接受交易请求成功，还不代表资金到账（除即时到账方式外）

				if ("0".Equals(pay_result))
				{
					// total_fee arrives in fen, so "12345" becomes 123.45; a non-numeric value
					// makes decimal.Parse throw.
					decimal totalPrice = decimal.Parse(total_fee) / 100;

					total_fee = total_fee.Trim();

					BusinessService businessService = new BusinessService(ConfigurationManager.AppSettings["InvokeUserName"], ConfigurationManager.AppSettings["InvokeUserPwd"]);
					string insertRV = businessService.InsertPayRecord(partner, transaction_id, 1, out_trade_no, totalPrice);
					// Only the exact string "True" counts as a recorded payment; any other return
					// value takes the failure branch.
					if (insertRV == "True")
					{
						string recordStr = string.Format("财富通在线支付成功。交易单号：{0}，金额：{1}元。", transaction_id, totalPrice);
						resHandler.doShow("http://" + Request.Url.Authority + "/Pay/Succeed?bsnID=" + out_trade_no + "&paytotal=" + totalPrice + "&payname=财付通");
						Response.Write("支付成功,sp_billno=" + out_trade_no);
					}
					else
					{
						Response.Write("支付失败");
						resHandler.doShow("http://" + Request.Url.Authority + "/tenpaywap/Error.aspx");
					}
				}
				else
				{
					Response.Write("支付失败");
					resHandler.doShow("http://" + Request.Url.Authority + "/tenpaywap/Error.aspx");
				}
			}
			else
			{
				Response.Write("认证签名失败");
				resHandler.doShow("http://" + Request.Url.Authority + "/tenpaywap/Error.aspx");
			}

		}
	}
}
