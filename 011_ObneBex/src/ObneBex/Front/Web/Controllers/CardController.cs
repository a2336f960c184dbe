/*
 * Serves a shop front's card pages. Index either renders its view or, when a is "checkcode",
 * streams a 4-character verification image and stores its text in session under checkCodeName.
 * ShowPart compares the posted CC field with that stored text before it calls BusinessService to
 * pay by card, set a new card password or read card data. The stored text is cleared on every
 * check, so each image allows one submission. Pay and SetPassword only pass values to their views,
 * and every action returns null when GetModel gives no shop entity.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ObneBex.Front.Web;
using Obrobex.Function;
using OAService;
using ObneBex.Front.COM;

namespace ObneBex.Front.Web.Controllers
{
    public class CardController : BaseCtl
    {
        /// <summary>
        /// Session key that Index writes and ShowPart reads and clears; both must use the same key.
        /// </summary>
        string checkCodeName = "brivimexCardCheckCode";

        public ActionResult Index()
        {
            ViewModel model = GetModel();
            if (model.ShopEntity == null) { return null; }
            string action = RequestParameter.QueryString("a").ToLower();
            if (action == "checkcode")
            {
                Response.ClearContent();
                Response.ContentType = "image/Gif";
                string str = CheckCode.MakeCode(4);
                // Stored lowercased, and ShowPart lowercases the posted CC, so the check ignores
                // case.
                Session[checkCodeName] = str.ToLower();
                Response.BinaryWrite(CheckCode.CreateCodeImg(str, 12).ToArray());
                return null;
            }
            return View(model);
        }

        /// <summary>
        /// 卡在线支付
        /// </summary>
        public ActionResult Pay() {
            ViewModel model = GetModel();
            if (model.ShopEntity == null) { return null; }
            
            string bsnID = RequestParameter.QueryString("bsnID");
            string Amount = RequestParameter.QueryString("Amount");

            // bsnID reaches the view only if it is exactly 16 digits, and Amount only if it is all
            // digits; otherwise the ViewData key is left unset.
            if (Obrobex.Function.StringOP.ExecuteRegIsMatch(bsnID, @"^\d{16}$"))
            {
                ViewData["bsnID"] = bsnID;
            }
            if (Obrobex.Function.StringOP.ExecuteRegIsMatch(Amount, @"^\d+$"))
            {
                ViewData["amount"] = Amount;
            }

            return View(model);
        }

        /// <summary>
        /// 设置新密码页面
        /// </summary>
        public ActionResult SetPassword()
        {
            ViewModel model = GetModel();
            if (model.ShopEntity == null) { return null; }
            return View(model);
        }

        public ActionResult ShowPart() {
            ViewModel<DataSet> model = GetModel<DataSet>();
            if (model.ShopEntity == null) { return null; }

            string action = RequestParameter.QueryString("a").ToLower();
            string CheckCode = RequestParameter.Form("CC").ToLower();
            // A missing session value fails this test and goes to the error branch, as does a
            // wrong code.
            if (Session[checkCodeName] != null && Session[checkCodeName].ToString() == CheckCode)
            {
                // Cleared before any service call, so the same code cannot be submitted twice.
                Session[checkCodeName] = null;
                BusinessService OABLL = new BusinessService(WebConfig.InvokeUserName, WebConfig.InvokeUserPwd);
                string tmp;
                string CardID = RequestParameter.Form("CardID");
                string CardPW = RequestParameter.Form("CardPW");
                

                //支付
                if (action == "zhifu")
                {
                    string bsnID = RequestParameter.Form("bsnID");
                    string Amount = RequestParameter.Form("Amount");
                    tmp = OABLL.CardOnlinePay(bsnID, Amount, CardID, CardPW);
                    // The service signals success with the string "True"; any other string is
                    // shown as the error. On success control falls through to ReadCardAll, so the
                    // view shows the card's data after paying.
                    if (tmp == "True") { }
                    else {
                        ViewData["err"] = tmp;
                        return View(model);
                    }
                }
                //设置新密码
                if (action == "setpassword") {
                    string NewCardPW = RequestParameter.Form("NewCardPW");
                    tmp = OABLL.SetNewCardPW(CardID, CardPW, NewCardPW);
                    if (tmp == "True")
                    {
                        ViewData["err"] = "密码设置成功！";
                    }
                    else
                    {
                        ViewData["err"] = tmp;
                    }
                    // Returns here, so a password change never reads card data.
                    return View(model);
                }
                
                DataSet ds = OABLL.ReadCardAll(CardID, CardPW);
                // A null DataSet is taken as a wrong card number or password; model.Data is still
                // set to that null below.
                if (ds == null)
                {
                    ViewData["err"] = "卡号或密码错误！";
                }

                model.Data = ds;
            }
            else
            {
                Session[checkCodeName] = null;
                ViewData["err"] = "验证码错误！";
            }
            
            return View(model);
        }


    }
}
