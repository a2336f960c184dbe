using System;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using Obrobex.DBUtility;
using Obrobex.Function;
using Obrobex.Safe;
using ObneBex.SYS.BLL;
using ObneBex.Front.COM;
using ObneBex.Front.Web.Controllers.Help;
using WebUI = ObneBex.Front.Web.Controllers.Help.WebUI;

namespace ObneBex.Front.Web.Controllers
{
    public class MemberController : BaseCtl
    {
        
        /// <summary>
        /// Session key for the picture check code. Reg?a=checkcode sets it, and Login and Reg's
        /// checkregmobile branch compare against it case-insensitively.
        /// </summary>
        private string checkCodeName = "zdMemberCheckCode";
        /// <summary>
        /// Name of the member login cookie. "OA" plus this name is the OA cookie, and Myinfo writes
        /// to the literal "MenberIdentifier", which matches this default value.
        /// </summary>
        public string cooCkieName = "MenberIdentifier";

        # region Rijndael SafeString
        /// <summary>
        /// Created lazily and kept for the life of the controller instance. SetIdentifier,
        /// SetOAIdentifier and GetIdentifier all go through this one instance, so values it
        /// encrypts can be read back by the same key and IV.
        /// </summary>
        private Rijndael rijndael = null;
        private Rijndael Rijndael
        {
            get
            {
                // OALogin decrypts its link parameters with a separate instance built from
                // WebConfig.RijndaelKey and WebConfig.RijndaelVi, not with this one.
                rijndael = rijndael ?? new Rijndael("<RIJNDAEL_KEY>", "<RIJNDAEL_IV>");
                return rijndael;
            }
        }
        #endregion


        /// <summary>
        /// True only when the member cookie exists and has a non-empty MemberID subkey. The value
        /// is not decrypted or checked here, and the OA cookie never makes this true.
        /// </summary>
        public bool LoginState
        {
            get
            {
                HttpCookie myCookie = HttpContext.Request.Cookies[cooCkieName];

                if (myCookie != null && !string.IsNullOrEmpty(myCookie["MemberID"]))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public ActionResult Index()
        {
            // IsLogin either returns true or redirects to the login page, and that redirect ends
            // the response, so only logged-in members or OA users reach the view.
            IsLogin();
            ViewModel model = GetModel();
            // Returning null from an MVC action produces an empty result, so a request without a
            // shop gets an empty page.
            if (model.ShopEntity == null)
                return null;

            ViewData["toolsmenu"] = "member";

            return View(model);
        }

        ///// <summary>
        ///// OA用户登录，设置cookie
        ///// </summary>
        ///// <returns></returns>
        public ActionResult OALogin()
        {
            // Parameter "c" carries the encrypted client ID and "v" an encrypted time. userID
            // starts as the raw "c" value and is replaced by the decrypted ID only once the time
            // check passes.
            string userID = Request["c"];
            if (!string.IsNullOrWhiteSpace(Request["c"]) && 
                !string.IsNullOrWhiteSpace(Request["v"]))
            {
                Rijndael _wr = new Rijndael(WebConfig.RijndaelKey, WebConfig.RijndaelVi);
                DateTime loginTime=ReadTableField.GetDateTime(_wr.Decrypto(Request["v"]));
                // The decrypted "v" works as an expiry: the link is accepted only while that time
                // is later than the server clock. Once it has passed, the request falls through to
                // the login redirect.
                if (loginTime > DateTime.Now)
                {
                    userID = _wr.Decrypto(Request["c"]);
                    // The client ID was decrypted with the WebConfig key and is re-encrypted here
                    // with the controller's Rijndael instance, which is the one GetIdentifier
                    // later uses to read it.
                    SetOAIdentifier(userID);
                    
                    // Response.Redirect ends the response, so the following return only satisfies
                    // the compiler.
                    Response.Redirect("/Member/orderList");
                    return null;
                }
                
            }
            Response.Redirect("/Member/login");
            return null;
           
        }

        /// <summary>
        /// Writes the OA cookie without an Expires value, so it lasts only for the browser session.
        /// The client ID is encrypted and then URL-encoded, which is the reverse of the
        /// UrlDecode-then-Decrypto order in GetIdentifier.
        /// </summary>
        public void SetOAIdentifier(string clientID)
        {
            HttpCookie myCookie = new HttpCookie("OA" + cooCkieName);
            myCookie["clientID"] = HttpUtility.UrlEncode(Rijndael.Encrypto(clientID));
            // Cookies are set on WebConfig.CookieDomain. LoginOut must expire them on that same
            // domain, or the browser keeps the original cookie.
            myCookie.Domain = WebConfig.CookieDomain;
            HttpContext.Response.Cookies.Add(myCookie);
        }
        
        #region Login
        /// <summary>
        /// A GET renders the login page or handles the "a" actions. A POST is an ajax login that
        /// writes "True", "False" or "ccerr" and returns no view.
        /// </summary>
        [CompressFilter()]
        public ActionResult Login(string strurl = null)
        {
            Response.ContentType = "text/html";

            // The post-login target is chosen in order: the strurl argument, then the referrer,
            // then "orderList". For example, with no argument and no referrer, ViewData["url"]
            // becomes "orderList".
            if (string.IsNullOrWhiteSpace(strurl))
                strurl = Request.UrlReferrer == null ? "" : Request.UrlReferrer.ToString();
            if (string.IsNullOrWhiteSpace(strurl))
                strurl = "orderList";
            ViewData["url"] = strurl;
            ViewData["toolsmenu"] = "member";
            ViewModel model = GetModel();
            if (model.ShopEntity == null)
                return null;
            if (Request.RequestType == "POST")
            {
                string loginName = RequestParameter.QueryStringForm("loginName");
                string loginPW = RequestParameter.QueryStringForm("loginPW");
                string loginState = RequestParameter.QueryStringForm("loginState");
                string code = RequestParameter.Form("CC");
                // The check fails, and the response is "ccerr", when no code is in session (never
                // generated or already used) or when the typed code differs after lowercasing both
                // sides.
                if (Session[checkCodeName] != null && code.ToLower() == Session[checkCodeName].ToString().ToLower())
                {
                    // The code is removed before the password is checked, so each picture code
                    // allows one login attempt and a wrong password needs a fresh image.
                    Session.Remove(checkCodeName);
                    if (DoLogin(loginName, loginPW))
                    {
                        // "Keep me logged in": DoLogin has just added the member cookie to
                        // Response.Cookies, so this indexer returns that same cookie and turns it
                        // from a session cookie into a persistent one. Moving this above DoLogin
                        // would change a different, empty cookie.
                        if (loginState == "1")
                        {
                            Response.Cookies[cooCkieName].Expires = DateTime.MaxValue;
                        }
                        // The "bsn" cookie value keys an entry in WebUI.AppHT holding pending
                        // business data. After a login it is saved under the ClientID found by
                        // mobile, and the entry is then set to null so a later login does not save
                        // it again.
                        if (Request.Cookies["bsn"] != null && WebUI.AppHT[Request.Cookies["bsn"].Value] != null)
                        {
                            DataTable memDt = model.ClientService.ReadByMobile(loginName);
                            string memberID = ReadTableField.GetStringT1Row(memDt, "ClientID");
                            model.BusinessService.BusinessSave(memberID, WebUI.AppHT[Request.Cookies["bsn"].Value].ToString());
                            WebUI.AppHT[Request.Cookies["bsn"].Value] = null;
                        }
                        Response.Write("True");
                    }
                    else
                    {
                        Response.Write("False");
                    }
                }
                else
                {
                    Response.Write("ccerr");
                }
                return null;
            }
            else
            {
                // On GET, a=loginOut logs out and a=ref records the referrer. When ReUrl is "Now",
                // the code then redirects back to the referring page.
                if (RequestParameter.QueryStringForm("a") == "loginOut")
                {
                    // LoginOut itself already redirects to the referrer when a member cookie was
                    // present, which ends the response. The ReUrl branch below therefore only
                    // matters when there was no member cookie.
                    LoginOut();
                    string reUrl = RequestParameter.QueryString("ReUrl");
                    switch (reUrl)
                    {
                        case "Now":
                            if (Request.UrlReferrer != null)
                            {
                                Response.Redirect(Request.UrlReferrer.AbsoluteUri);
                            }
                            break;
                    }
                }
                else if (RequestParameter.QueryStringForm("a") == "ref")
                {
                    // The referrer is stored in the "ref" cookie only when its URL does not
                    // contain "member" (checked after lowercasing), so pages inside the member
                    // area are never recorded as the return point.
                    if (Request.UrlReferrer != null && Request.UrlReferrer.AbsoluteUri.ToLower().IndexOf("member") == -1)
                    {
                        HttpCookie myCookie = Request.Cookies["ref"];
                        if (myCookie == null)
                        {
                            myCookie = new HttpCookie("ref");
                        }
                        myCookie.Value = Request.UrlReferrer.AbsoluteUri;
                        Response.Cookies.Add(myCookie);
                    }
                }
                return View(model);
            }
        }
        /// <summary>
        /// 执行用户登陆
        /// </summary>
        /// <param name="loginName">手机号</param>
        /// <param name="loginPW">登陆密码</param>
        /// <returns>是否成功</returns>
        public bool DoLogin(string loginName, string loginPW)
        {
            if (string.IsNullOrEmpty(loginName))
            {
                return false;
            }
            ViewModel model = this.GetModel();
            if (model.ShopEntity == null)
                return false;

            DataTable dt = model.ClientService.ReadByMobile(loginName);
            if ((dt.Rows.Count > 0 && !string.IsNullOrEmpty(loginPW) && dt.Rows[0]["MemberPW"].ToString() == loginPW))
            {
                SetIdentifier(dt.Rows[0]["ClientID"].ToString(), loginName, ReadTableField.GetStringT1Row(dt, "name", loginName));
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 用户退出登陆
        /// </summary>
        public void LoginOut()
        {
            HttpCookie oaCookie = HttpContext.Request.Cookies["OA" + cooCkieName];
            if (oaCookie != null)
            {
                oaCookie.Values.Clear();
                oaCookie.Expires = DateTime.MinValue;
                oaCookie.Domain = WebConfig.CookieDomain;
                HttpContext.Response.Cookies.Add(oaCookie);
            }
            HttpCookie myCookie = HttpContext.Request.Cookies[cooCkieName];
            if (myCookie != null && myCookie["MemberID"] != null)
            {
                myCookie.Values.Clear();
                myCookie.Expires = DateTime.MinValue;
                myCookie.Domain = WebConfig.CookieDomain;
                HttpContext.Response.Cookies.Add(myCookie);
                if (Request.UrlReferrer != null)
                {
                    Response.Redirect(Request.UrlReferrer.AbsoluteUri);
                }
            }
        }
        #endregion
        #region 注册
        /// <summary>
        /// The "a" value is lowercased before matching, so "checkCode" and "checkcode" reach the
        /// same branch. Without a recognised "a", or after the ref branch, the registration view is
        /// rendered.
        /// </summary>
        public ActionResult Reg()
        {
            ViewModel model = GetModel();
            if (model.ShopEntity == null)
                return null;

            string actionStr = RequestParameter.QueryString("a").ToLower();
            ViewData["toolsmenu"] = "member";
            if (actionStr == "checkcode")
            {
                // Clears any buffered output, stores a four-character code in session and writes
                // it as a GIF image. Login and checkregmobile later compare against this session
                // value.
                Response.ClearContent();
                Response.ContentType = "image/Gif";
                String text = CheckCode.MakeCode(4);
                Session[checkCodeName] = text;
                Response.BinaryWrite(CheckCode.CreateCodeImg(text, 14).ToArray());
                return null;
            }
            else if (actionStr == "ref")
            {
                // Unlike Login's ref branch, this always creates a new "ref" cookie rather than
                // reusing the incoming one. The same "member" filter applies.
                if (Request.UrlReferrer != null && Request.UrlReferrer.AbsoluteUri.ToLower().IndexOf("member") == -1)
                {
                    HttpCookie myCookie = new HttpCookie("ref");
                    myCookie.Value = Request.UrlReferrer.AbsoluteUri;
                    Response.Cookies.Add(myCookie);
                }
            } 
            else if (actionStr == "checkregmobile")
            {
                string mobile = RequestParameter.Form("mobile");
                DataTable existsM = model.ClientService.ReadByMobile(mobile);
                // A mobile is refused only when a row with a non-empty MemberPW exists. A row
                // without a password can still register, and AddUser or Reg2 then fill in that
                // existing client.
                if (existsM.Rows.Count > 0 && !string.IsNullOrWhiteSpace(ReadTableField.GetStringT1Row(existsM, "MemberPW")))
                {
                    Response.Write("False");
                    return null;
                }
                string PW = RequestParameter.Form("PW");
                string code = RequestParameter.Form("CC");
                if (Session[checkCodeName] != null && code.ToLower() == Session[checkCodeName].ToString().ToLower())
                {
                    // With SMS enabled, SendValidate saves mobile, password and code in session
                    // and sends the code. Success falls through to "True", and the account is
                    // created later by Reg2?a=CheckValidate. With SMS disabled, AddUser creates
                    // the account at once and answers "ok" or its error text.
                    if (WebConfig.ShortMessage)
                    {
                        if (!SendValidate(mobile, PW, "", model.ShopEntity.TopShopEntity.BrandName, model.ShopEntity.TopShopEntity.TitleName))
                        {
                            Response.Write("smserr");
                            return null;
                        }
                    }
                    else
                    {
                        string addRes = AddUser(mobile, PW);	//手机验证码关闭
                        Response.Write(addRes == "True" ? "ok" : addRes);
                        return null;
                    }
                }
                else
                {
                    Response.Write("ccerr");
                    return null;
                }

                Response.Write("True");
                return null;
            }

            return View(model);
        }
        
        /// <summary>
        /// Second registration step, entered after Reg's checkregmobile has sent an SMS code. Its
        /// CheckValidate branch answers "Null" when no registration is pending in session.
        /// </summary>
        public ActionResult Reg2()
        {
            ViewModel model = GetModel();
            if (model.ShopEntity == null)
                return null;

            string actionStr = Request.QueryString["a"];
            ViewData["toolsmenu"] = "member";
            if (actionStr == "CheckValidate")
            {
                if (Session["regInfo"] != null)
                {
                    string validate = RequestParameter.QueryString("Validate");
                    NameValueCollection nvc = (NameValueCollection)Session["regInfo"];
                    DataTable dt = model.ClientService.ReadByMobile(nvc["Mobile"]);
                    // Registration is re-checked here because the mobile may have gained a
                    // password since the code was sent. In that case nothing is written to the
                    // response.
                    if (dt.Rows.Count == 0 || string.IsNullOrEmpty(ReadTableField.GetStringT1Row(dt, "MemberPW")))
                    {
                        string memberID = ReadTableField.GetStringT1Row(dt, "ClientID");
                        if (CheckValidate(nvc, validate))
                        {
                            DataTable userDt = new DataTable("newUser");
                            userDt.Columns.Add("ClientID");
                            userDt.Columns.Add("Mobile");
                            userDt.Columns.Add("MemberPW");
                            userDt.Columns.Add("GroupID");
                            userDt.Columns.Add("StatID");
                            userDt.Columns.Add("UserGroupID");
                            // Columns in order: ClientID ("0" for a new client, otherwise the
                            // existing ID), mobile, password, GroupID "2", StatID "4" and the
                            // shop's GroupID as UserGroupID.
                            object[] obj = new object[] { string.IsNullOrEmpty(memberID) ? "0" : memberID, nvc["Mobile"], nvc["PW"], "2", "4", model.ShopEntity.GroupID.ToString() };
                            userDt.Rows.Add(obj);
                            // A new client goes through UpdateUser, which returns the new ID. An
                            // existing passwordless client is updated through SaveUpdate with
                            // memberID passed by ref.
                            if (string.IsNullOrEmpty(memberID))
                            {
                                memberID = model.ClientService.UpdateUser(memberID, userDt, "8", "0");
                            }
                            else
                            {
                                model.ClientService.SaveUpdate(null, ref memberID, userDt);
                            }
                            // Anything other than an all-digit ID is taken as an error message,
                            // written as is, and Response.End stops the request there.
                            if (!StringOP.ExecuteRegIsMatch(memberID, @"^\d+$"))
                            {
                                Response.Write(memberID);
                                Response.End();
                            }
                            if (Request.Cookies["bsn"] != null && WebUI.AppHT[Request.Cookies["bsn"].Value] != null)
                            {
                                model.BusinessService.BusinessSave(memberID, WebUI.AppHT[Request.Cookies["bsn"].Value].ToString());
                                Session["newBnsID"] = null;
                            }
                            Response.Write("True");
                        }
                        else
                        {
                            Response.Write("验证码错误，请重新输入！");
                        }
                    }
                }
                else
                {
                    Response.Write("Null");
                }
                return null;
            }

            return View(model);
        }
        #endregion
        #region OrderList
        /// <summary>
        /// Lists the member's orders 20 per page and, with a=cancel, first cancels one of them. A
        /// failed cancel shows the reason in a script alert and goes back.
        /// </summary>
        [CompressFilter()]
        public ActionResult OrderList()
        {
            Response.ContentType = "text/html";
            ViewModel<DataTable> model = GetModel<DataTable>();
            if (model.ShopEntity == null)
                return null;

            IsLogin();
            ViewData["toolsmenu"] = "member";
            ViewData["menu"] = "orderlist";

            string action = RequestParameter.QueryString("a");
            string CID = RequestParameter.QueryString("bsnID");
            if (action == "cancel")
            {
                // Order IDs must be exactly 16 digits. Any other value returns an empty page
                // before the database is touched.
                if (!StringOP.ExecuteRegIsMatch(CID, @"^\d{16}$"))
                    return null;
                // The order is read and its ownership checked before SetBusinessDelete is called.
                // Anything other than "True" is a failure reason, and "订单不存在" is used when the
                // order belongs to someone else.
                string delAct = IsOwnOrder(model.BusinessService.Read(CID)) ? model.BusinessService.SetBusinessDelete(CID) : "订单不存在";
                if (delAct != "True")
                {
                    Response.Write("<script>alert('取消失败：" + delAct + "');history.back()</script>");
                    return null;
                }
            }

            // "page" defaults to "1", and Convert.ToInt32 throws on non-numeric input. The second
            // table of the returned DataSet holds the rows for the requested page.
            int PageIndex = Convert.ToInt32(RequestParameter.QueryString("page", "1"));
            DataSet ds = model.BusinessService.BusinesstListPage(GetIdentifier(), PageIndex.ToString(), "20");

            model.Data = ds.Tables[1];
            return View(model);
        }
        #endregion

        #region orderView
        /// <summary>
        /// Shows one order only when the ID is 16 digits and IsOwnOrder matches it to the current
        /// member or OA client. Otherwise the page is empty.
        /// </summary>
        [CompressFilter()]
        public ActionResult OrderView()
        {
            ViewModel model = GetModel();
            if (model.ShopEntity == null)
                return null;
            IsLogin();
            string bsnID = RequestParameter.QueryString("bsnID");
            if (!StringOP.ExecuteRegIsMatch(bsnID, @"^\d{16}$"))
                return null;
            DataTable orderDt = model.BusinessService.Read(bsnID);
            if (!IsOwnOrder(orderDt))
                return null;
            ViewData["orderDt"] = orderDt;
            ViewData["bsnID"] = bsnID;
            ViewData["toolsmenu"] = "member";
            ViewData["menu"] = "orderlist";

            string action = RequestParameter.QueryString("a");
            return View(model);
        }
        #endregion


        #region 签协议
        /// <summary>
        /// Renders the contract page for an order. With a=AgreeContract it records agreement, with
        /// the caller's IP and user agent as the evidence string, and writes the outcome.
        /// </summary>
        [CompressFilter()]
        public ActionResult Signed()
        {
            ViewModel model = GetModel();
            if (model.ShopEntity == null)
                return null;
            IsLogin();

            string bsnID = RequestParameter.QueryString("bsnID");
            if (!StringOP.ExecuteRegIsMatch(bsnID, @"^\d{16}$"))
                return null;
            ViewData["bsnID"] = bsnID;
            ViewData["Identifier"] = GetIdentifier();

            //协议签字
            string a = RequestParameter.QueryString("a");
            if (a == "AgreeContract")
            {
                DataTable dt = model.BusinessService.Read(bsnID);
                string ip = HttpContext.Request.UserHostAddress.Trim();
                string agent = Request.UserAgent;
                // Agreement is recorded only for the member's own order, and the result text is
                // "订单不存在" otherwise.
                string res = IsOwnOrder(dt) ? model.BusinessService.AgreeContract(bsnID, "IP:" + ip + " ; UserAgent:" + agent) : "订单不存在";
                // When the order's ShouldPay is 0 the response is "nopay" instead of the agreement
                // result. The agreement has already been attempted by then, so "nopay" does not
                // mean nothing was saved.
                if (ReadTableField.GetDecimalT1Row(dt, "ShouldPay") == 0)
                {
                    Response.Write("nopay");
                }
                else
                {
                    Response.Write(res);
                }
                return null;
            }

            return View(model);
        }
        #endregion

        #region 用户注册
        /// <summary>
        /// Same account creation as Reg2 but without an SMS code, returning a string instead of
        /// writing one. It returns "True" on success, a non-numeric ID as the error text, and
        /// "该手机号已经注册！" when the mobile already has a password.
        /// </summary>
        private string AddUser(string Mobile, string PW)
        {
            ViewModel model = GetModel();
            if (model.ShopEntity == null)
                return null;

            DataTable dt = model.ClientService.ReadByMobile(Mobile);
            if (dt.Rows.Count == 0 || (string.IsNullOrEmpty(ReadTableField.GetStringT1Row(dt, "MemberPW"))))
            {
                string memberID = ReadTableField.GetStringT1Row(dt, "ClientID");

                DataTable userData = new DataTable("newUser");
                userData.Columns.Add("ClientID");
                userData.Columns.Add("Mobile");
                userData.Columns.Add("MemberPW");
                userData.Columns.Add("GroupID");
                userData.Columns.Add("StatID");
                userData.Columns.Add("UserGroupID");
                object[] obj = new object[] { string.IsNullOrEmpty(memberID) ? "0" : memberID, Mobile, PW, "2", "4", model.ShopEntity.GroupID.ToString() };
                userData.Rows.Add(obj);
                if (string.IsNullOrEmpty(memberID))
                {
                    memberID = model.ClientService.UpdateUser(memberID, userData, "8", "0");
                }
                else
                {
                    model.ClientService.SaveUpdate(null, ref memberID, userData);
                }
                if (!StringOP.ExecuteRegIsMatch(memberID, @"^\d+$"))
                {
                    return memberID;
                }
                // A pending business entry keyed by the "bsn" cookie is saved under the new
                // member. Unlike Login, the WebUI.AppHT entry is left in place.
                if (Request.Cookies["bsn"] != null && WebUI.AppHT[Request.Cookies["bsn"].Value] != null)
                {
                    model.BusinessService.BusinessSave(memberID, WebUI.AppHT[Request.Cookies["bsn"].Value].ToString());
                }
                return "True";
            }
            return "该手机号已经注册！";
        }
        #endregion
        #region 发送短信验证码
        /// <summary>
        /// 发送短信验证码
        /// </summary>
        /// <param name="mobile">手机号</param>
        /// <param name="password">登陆密码</param>
        /// <param name="validate">可以为空，空则随机数生成</param>
        /// <returns>是否成功</returns>
        private bool SendValidate(string mobile, string password, string validate, string ShortName, string TitleName)
        {
            if (string.IsNullOrEmpty(validate))
            {
                //生成验证码
                byte[] randomBytes = new byte[4];
                using (System.Security.Cryptography.RNGCryptoServiceProvider autoRdm = new System.Security.Cryptography.RNGCryptoServiceProvider())
                {
                    autoRdm.GetBytes(randomBytes);
                }
                // The four random bytes become a code from 100000 to 999998. For example, the
                // value 1000000 gives 1000000 % 899999 = 100001, plus 100000, which is "200001".
                validate = (100000 + (int)(BitConverter.ToUInt32(randomBytes, 0) % 899999)).ToString();
            }

            NameValueCollection nvc = new NameValueCollection();
            nvc["Validate"] = validate;
            nvc["Mobile"] = mobile;
            nvc["PW"] = password;
            Session["regInfo"] = nvc;

            return WebUI.SendSmsTemplate(mobile, "欢迎注册" + TitleName + "会员，您的激活码是" + validate, "7", ShortName);
        }

        /// <summary>
        /// 核对短信验证码，核对成功或输错5次后验证码作废
        /// </summary>
        private bool CheckValidate(NameValueCollection nvc, string validate)
        {
            nvc["Tries"] = (ReadTableField.GetInt(nvc["Tries"], 0) + 1).ToString();
            bool ok = nvc["Validate"] == validate;
            if (ok || nvc["Tries"] == "5")
            {
                Session["regInfo"] = null;
            }
            return ok;
        }
        #endregion

        #region SetIdentifier / GetIdentifier 设置/返回唯一标识
        /// <summary>
        /// Replaces the member cookie with a new one holding the encrypted, URL-encoded client ID
        /// and the URL-encoded mobile and name. It has no expiry unless Login's "keep me logged in"
        /// sets one afterwards.
        /// </summary>
        public void SetIdentifier(string clientID, string mobile, string name)
        {
            HttpCookie myCookie = new HttpCookie(cooCkieName);
            myCookie["MemberID"] = HttpUtility.UrlEncode(Rijndael.Encrypto(clientID));
            myCookie["mobile"] = HttpUtility.UrlEncode(mobile);
            myCookie["name"] = HttpUtility.UrlEncode(name);

            myCookie.Domain = WebConfig.CookieDomain;
            HttpContext.Response.Cookies.Add(myCookie);
        }
        /// <summary>
        /// 获得用户ID
        /// </summary>
        /// <returns></returns>
        public string GetIdentifier()
        {
            string clientID = "";
            if (LoginState)
            {
                HttpCookie myCookie = HttpContext.Request.Cookies[cooCkieName];
                if (myCookie != null && myCookie["MemberID"] != null)
                {
                    clientID = Rijndael.Decrypto(HttpUtility.UrlDecode(myCookie["MemberID"]));
                }
            }
            else
            {
                HttpCookie myCookie = HttpContext.Request.Cookies["OA" + cooCkieName];
                if (myCookie != null && myCookie["clientID"] != null)
                {
                    clientID = Rijndael.Decrypto(HttpUtility.UrlDecode(myCookie["clientID"]));
                }
            }
            return clientID;
        }

        /// <summary>
        /// 订单是否是当前会员的
        /// </summary>
        public bool IsOwnOrder(DataTable orderDt)
        {
            string clientID = GetIdentifier();
            return clientID != "" && ReadTableField.GetStringT1Row(orderDt, "ClientID") == clientID;
        }
        #endregion


        /// <summary>
        /// Accepts either a member cookie or an OA cookie that yields a client ID. Otherwise it
        /// redirects to the relative URL "login", which from /Member/OrderList resolves to
        /// /Member/login, and the redirect ends the response.
        /// </summary>
        public bool IsLogin()
        {
            if (LoginState)
            {
                return true;
            }

            if (!string.IsNullOrWhiteSpace(GetIdentifier()))
            {
                return true;
            }

            HttpContext.Response.Redirect("login");
            return false;
        }
        
        #region Myinfo 修改个人资料
        [CompressFilter()]
        public ActionResult Myinfo()
        {
            ViewModel<DataTable> model = GetModel<DataTable>();
            if (model.ShopEntity == null)
                return null;
            Response.ContentType = "text/html";
            IsLogin();
            ViewData["toolsmenu"] = "member";
            ViewData["menu"] = "myinfo";
            model.Data = model.ClientService.ReadClient(GetIdentifier());
            // The POST saves the profile fields into a one-row table keyed by the current client
            // ID. The SaveUpdate result is not checked, so the reply is always "True".
            if (Request.RequestType == "POST")
            {
                #region save
                DataTable UserInfo = new DataTable("UserInfo");
                UserInfo.Columns.Add("ClientID");
                UserInfo.Columns.Add("name");
                UserInfo.Columns.Add("sex");
                UserInfo.Columns.Add("birthDay");
                UserInfo.Columns.Add("CardID");
                UserInfo.Columns.Add("CardTxt");
                UserInfo.Columns.Add("Phone");
                UserInfo.Columns.Add("Fax");
                UserInfo.Columns.Add("QQ");
                UserInfo.Columns.Add("Email");
                UserInfo.Columns.Add("MSN");
                UserInfo.Columns.Add("Address");
                UserInfo.Columns.Add("PostCode");
                UserInfo.Columns.Add("UserGroupID");
                UserInfo.Rows.Add(new object[UserInfo.Columns.Count]);
                DataRow dr = UserInfo.Rows[0];
                dr["name"] = RequestParameter.QueryStringForm("name");
                dr["sex"] = RequestParameter.QueryStringForm("sex");
                dr["birthDay"] = RequestParameter.QueryStringForm("birthDay");
                dr["CardID"] = RequestParameter.QueryStringForm("CardID");
                dr["CardTxt"] = RequestParameter.QueryStringForm("CardTxt");
                dr["Phone"] = RequestParameter.QueryStringForm("Phone");
                dr["Fax"] = RequestParameter.QueryStringForm("Fax");
                dr["QQ"] = RequestParameter.QueryStringForm("QQ");
                dr["Email"] = RequestParameter.QueryStringForm("Email");
                dr["MSN"] = RequestParameter.QueryStringForm("MSN");
                dr["Address"] = RequestParameter.QueryStringForm("Address");
                dr["PostCode"] = RequestParameter.QueryStringForm("PostCode");
                // Each save also rewrites UserGroupID with the current shop's GroupID.
                dr["UserGroupID"] = model.ShopEntity.GroupID.ToString();

                string memberID = GetIdentifier();
                UserInfo.Rows[0]["ClientID"] = memberID;
                bool result = model.ClientService.SaveUpdate(null, ref memberID, UserInfo);

                Request.Cookies["MenberIdentifier"]["name"] = HttpUtility.UrlEncode(RequestParameter.QueryStringForm("name"));

                Response.Write("True");

                #endregion
                return null;
            }
            string actionStr = Request.QueryString["a"];
            // To change the mobile, the new number must not appear in any client row, which is
            // stricter than registration, where a row without a password is allowed. SendValidate
            // then stores the number and code in "regInfo".
            if (actionStr == "SendValidate")
            {
                string newMobile = Request.QueryString["newMobile"];
                if (model.ClientService.ReadByMobile(newMobile).Rows.Count > 0)
                {
                    Response.Write("手机号 " + HttpUtility.HtmlEncode(newMobile) + " 已经被注册！");
                    return null;
                }
                if (SendValidate(newMobile, "", "", model.ShopEntity.TopShopEntity.BrandName, model.ShopEntity.TopShopEntity.TitleName))
                {
                    Response.Write("True");
                }
                else
                {
                    Response.Write("验证码发送失败！");
                }
                return null;
            }
            // After the code is checked, only the Mobile column of the current client is updated.
            // The number is re-checked first, because another client may have taken it since the
            // code was sent.
            if (actionStr == "CheckValidate")
            {
                string validate = Request.QueryString["validate"];
                if (Session["regInfo"] != null)
                {
                    NameValueCollection nvc = (NameValueCollection)Session["regInfo"];
                    if (model.ClientService.ReadByMobile(nvc["Mobile"]).Rows.Count == 0)
                    {
                        if (CheckValidate(nvc, validate))
                        {
                            DataTable UserInfo = new DataTable("UserInfo");
                            UserInfo.Columns.Add("ClientID");
                            UserInfo.Columns.Add("Mobile");
                            UserInfo.Rows.Add(new object[UserInfo.Columns.Count]);
                            DataRow dr = UserInfo.Rows[0];
                            dr["Mobile"] = nvc["Mobile"];
                            string memberID = GetIdentifier();
                            UserInfo.Rows[0]["ClientID"] = memberID;
                            bool result = model.ClientService.SaveUpdate(null, ref memberID, UserInfo);
                            Response.Write("True");
                        }
                        else
                        {
                            Response.Write("验证码错误，请重新输入！");
                        }
                    }
                    else
                    {
                        Response.Write("手机号" + nvc["Mobile"] + "已经注册！");
                    }
                }
                else
                {
                    Response.Write("Null");
                }
                return null;
            }
            return View(model);
        }
        #endregion

        #region 找回密码
        [CompressFilter()]
        public ActionResult GetPw()
        {
            ViewModel model = GetModel();
            if (model.ShopEntity == null)
                return null;
            string actionStr = Request.QueryString["a"];
            string UserName = Request.QueryString["mobile"];
            ViewData["toolsmenu"] = "member";
            // Recovery runs only for a=GetPw with an 11-digit mobile. A missing client or an empty
            // stored password answers "False".
            if (actionStr == "GetPw" && !string.IsNullOrEmpty(UserName) && StringOP.ExecuteRegIsMatch(UserName, @"^\d{11}$"))
            {
                string pw = "";
                DataTable dt = model.ClientService.ReadByMobile(UserName);
                if (dt.Rows.Count > 0)
                {
                    pw = ReadTableField.GetStringT1Row(dt, "MemberPW");
                    if (string.IsNullOrEmpty(pw.Trim()))
                    {
                        Response.Write("False");
                        return null;
                    }
                    string msg = "欢迎使用" + WebConfig.SiteTitleName + "会员密码找回功能。您的密码是" + pw;
                    // With SMS enabled the message goes to the mobile. Otherwise exactly one
                    // client row must exist for the mobile and the "mail" parameter must equal the
                    // stored Email string exactly before an email is sent.
                    if (WebConfig.ShortMessage)
                    {
                        if (WebUI.SendSmsTemplate(UserName, msg, "9"))
                        {
                            Response.Write("True");
                        }
                        else
                        {
                            Response.Write("短息发送失败！");
                        }
                    }
                    else
                    {
                        DataTable dtmsg = model.ClientService.ReadByMobile(UserName);
                        if (dtmsg.Rows.Count == 1)
                        {
                            string _mail = ReadTableField.GetStringT1Row(dt, "Email");
                            string findmail = Request.QueryString["mail"];
                            if (_mail == findmail)
                            {
                                if (MailSend.SendMail(WebConfig.SiteTitleName + "找回密码", msg, findmail))
                                {
                                    Response.Write("True");
                                }
                                else
                                {
                                    Response.Write("邮件发送失败，请联系客服。");
                                }
                            }
                            else
                            {
                                Response.Write("邮箱与注册邮箱不匹配！");
                            }
                        }
                        else
                        {
                            Response.Write("手机号码和邮箱不匹配！");
                        }
                    }
                }
                else
                {
                    Response.Write("False");
                }
                return null;
            }
            // The page used depends on the same WebConfig.ShortMessage switch: the default view
            // for SMS recovery and "MailGetPw" for email recovery.
            if (WebConfig.ShortMessage)
                 return View(model);
           else
                 return View("MailGetPw", model);
        }
        #endregion
        #region 修改密码
        [CompressFilter()]
        public ActionResult SetPassword()
        {
            Response.ContentType = "text/html";
            IsLogin();
            ViewData["toolsmenu"] = "member";
            ViewData["menu"] = "setpassword";
            ViewModel<DataTable> model = GetModel<DataTable>();
            if (model.ShopEntity == null)
                return null;
            // The POST needs the stored password of the current client to equal oldPW, and
            // "旧密码错误！" is also the answer when no client row is found. The new password must be
            // non-empty, and only MemberPW and UserGroupID are written.
            if (Request.RequestType == "POST")
            {
                DataTable dt = model.ClientService.ReadClient(GetIdentifier());
                if (dt.Rows.Count > 0 && dt.Rows[0]["MemberPW"].ToString() == RequestParameter.QueryStringForm("oldPW"))
                {
                    string MemberPW = RequestParameter.QueryStringForm("MemberPW");
                    if (!string.IsNullOrEmpty(MemberPW))
                    {
                        DataTable UserInfo = new DataTable("UserInfo");
                        UserInfo.Columns.Add("ClientID");
                        UserInfo.Columns.Add("MemberPW");
                        UserInfo.Columns.Add("UserGroupID");
                        UserInfo.Rows.Add(new object[UserInfo.Columns.Count]);
                        DataRow dr = UserInfo.Rows[0];
                        dr["MemberPW"] = MemberPW;
                        dr["UserGroupID"] = model.ShopEntity.GroupID.ToString();

                        string memberID = GetIdentifier();
                        UserInfo.Rows[0]["ClientID"] = memberID;
                        bool result = model.ClientService.SaveUpdate(null, ref memberID, UserInfo);

                        Response.Write("True");
                    }
                    else
                    {
                        Response.Write("新密码不能为空！");
                    }
                }
                else
                {
                    Response.Write("旧密码错误！");
                }

                return null;
            }

            return View(model);
        }
        #endregion
        #region 在线付款
        [CompressFilter()]
        public ActionResult Pay()
        {
            ViewModel model = GetModel();
            if (model.ShopEntity == null)
                return null;
            string bsnID = RequestParameter.QueryString("bsnID");
            ViewData["toolsmenu"] = "member";
            ViewData["bsnID"] = bsnID;
            // Both branches return the default view with bsnID in ViewData, so an empty bsnID
            // still renders the page.
            if (string.IsNullOrEmpty(bsnID))
            {
                return View(model);
            }

            ViewData["bsnID"] = bsnID;
            return View(model);
        }
        #endregion

        [CompressFilter()]
        public ActionResult HtView(int orderId = 0, string bsnID = null)
        {
            ViewModel model = GetModel();
            if (model.ShopEntity == null)
                return null;
            IsLogin();
            // The contract list is read only after ownership of bsnID is confirmed, and an empty
            // list gives an empty page.
            if (!IsOwnOrder(model.BusinessService.Read(bsnID)))
                return null;
            DataTable dt = model.BusinessService.ListContract(bsnID);
            if (dt == null || dt.Rows.Count == 0)
                return null;
            DataRow dr = dt.Rows[0];
            // orderId selects which contract row to show. A negative or too-large index falls back
            // to the first row while ViewData["orderId"] keeps the requested number. For example,
            // with 3 contracts and orderId 5, row 0 is shown and 5 is passed on.
            if (orderId >= 0 && dt.Rows.Count > orderId)
            {
                dr = dt.Rows[orderId];
            }

            ViewData["dr"] = dr;
            ViewData["bsnID"] = bsnID;
            ViewData["orderId"] = orderId;
            ViewData["toolsmenu"] = "member";
            return View(model);
        }

        #region 咨询
        /// <summary>
        /// Needs no login. It loads the shop's contact list with an empty argument and names the
        /// "ZiXun" view explicitly.
        /// </summary>
        [CompressFilter()]
        public ActionResult ZiXun()
        {
            ViewModel<DataTable> model = GetModel<DataTable>();
            if (model.ShopEntity == null)
                return null;
            ViewData["toolsmenu"] = "zixun";
            model.Data = model.serviceBLL.ShopBLL.ContactList("");
            return View("ZiXun",model);
        }
        #endregion

        [CompressFilter()]
        public ActionResult PrepaidCard()
        {
            Response.ContentType = "text/html";
            // The login check runs before GetModel here, so a visitor who is not logged in is
            // redirected even when there is no shop.
            IsLogin();
            ViewModel model = GetModel();
            if (model.ShopEntity == null)
                return null;
            ViewData["clientID"] = GetIdentifier();
            return View(model);
        }
    }
}
