/*
 * Serves the front-end payment pages: an index, a pay page for a given business ID, and the page
 * that payment callbacks redirect to after paying. Each action first builds the shared view model
 * from the base controller and renders nothing when that model has no shop entity. Succeed reads
 * the order by its 16-digit ID and works out how much is already paid from the total and the
 * amount still owed. It then picks the order-pay view or the completion view. Every failure path
 * writes a script alert with a redirect instead of a view.
 */
using System;
using System.Data;
using System.Web.Mvc;
using Obrobex.DBUtility;
using Obrobex.Function;
using OAService;
using ObneBex.Front.BLL;

namespace ObneBex.Front.Web.Controllers
{
    public class PayController : BaseCtl
    {
        // GET: /Pay/    

        [CompressFilter]
        public ActionResult Index()
        {
            ViewModel _model = GetModel();
            if (_model.ShopEntity == null) return null;
            return View(_model);
        }

        [CompressFilter]
        public ActionResult Pay()
        {
            ViewModel _model = GetModel();

            if (_model.ShopEntity == null) return null;

            string bsnID = RequestParameter.QueryString("bsnID");
            // Without a bsnID the default Pay view is shown; with one, the ID is handed to the
            // OrderPay view through ViewData.
            if (string.IsNullOrEmpty(bsnID)) return View(_model);

            ViewData["bsnID"] = bsnID;
            
            return View("OrderPay",_model);
        }

        [CompressFilter]
        public ActionResult Succeed()
        {

            try
            {
                var _model = GetModel();

                if (_model.ShopEntity == null) return null;

                string bsnID = RequestParameter.QueryString("bsnID");
                ViewData["bsnID"] = bsnID;

                // Only an ID of exactly 16 digits is looked up; anything else, including an empty
                // value, ends in an alert and a redirect to the home page.
                if (!(StringOP.ExecuteRegIsMatch(bsnID, @"^[\d]{16}$")))
                {
                    Response.Write(WebUI.JsOutPrint("alert('支付完成！');location='/'"));
                    return null;
                }

                DataTable dt = _model.BusinessService.Read(bsnID);
                if (dt.Rows.Count > 0)
                {
                    decimal orderTotalPrice = ReadTableField.GetDecimalT1Row(dt, "TotalMoney");
                    decimal orderShouldpay = ReadTableField.GetDecimalT1Row(dt, "ShouldPay");

                    if (orderTotalPrice <= 0)
                    {
                        Response.Write(WebUI.JsOutPrint("alert('支付完成，总团款为零！');location='/'"));
                        return null;
                    }

                    // The amount already paid is the total minus what is still owed, e.g.
                    // TotalMoney 1000 and ShouldPay 300 give 700.
                    decimal PaidTotal = orderTotalPrice - orderShouldpay;
                    ViewData["paidTotal"] = PaidTotal;

                    // A positive balance sends the user back to OrderPay along with the latest
                    // payment amount; zero or less shows the completed order with its row data.
                    if (orderShouldpay > 0)
                    {
                        ViewData["paytotal"] = RequestParameter.QueryString("paytotal"); //最近一次成交记录
                        return View("OrderPay", _model);
                    }
                    else
                    {
                        ViewData["OrderDT"] = dt;
                        return View("OrderComplete", _model);
                    }
                }
                else
                {
                    Response.Write(WebUI.JsOutPrint("alert('支付完成，订单不存在！');location='/Member/orderlist'"));
                    return null;
                }
            }
            catch (Exception)
            {
                Response.Write(WebUI.JsOutPrint("alert('支付完成，请联系我公司手动查询！');location='/Member/orderlist'"));
                return null;
            }
        }


    }
}
