/*
 * Builds and submits booking orders for several product kinds, and shows the order success page.
 * Index maps BSortID to a product type and reads that product through viewModel.serviceBLL, then
 * fills ViewData. Unless the query action is "save", it records a visit and renders the
 * product-specific view. With "save" it copies the posted form and adds server-side fields, then
 * sends the order to BusinessService, or mails it when WebSafeLocalData is "true". It stores the
 * order number in Session and a cookie and writes back either a payment URL or that number as
 * plain text. Success shows an order only when its bsnID matches the one Index stored in Session.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ObneBex.Front.COM;
using Obrobex.DBUtility;
using Obrobex.Function;
using ObneBex.SYS.Config;
using System.Collections.Specialized;
using System.Net.Json;
using System.Data;
using ObneBex.Front.Web.Controllers.Help;
using OAService;

namespace ObneBex.Front.Web.Controllers
{
    public class OrderController : BaseCtl
    {
        /// <summary>
        /// BSortID selects the product kind and ID is the product key; ID must be non-null on every
        /// non-Ajax call because its Length is read when the product number is padded.
        /// </summary>
        public ActionResult Index(string BSortID, string ID)
        {
            ViewModel<DataTable> viewModel = GetModel<DataTable>();
            // Without a shop entity the action returns null and nothing further runs.
            if (viewModel.ShopEntity == null)
            {
                return null;
            }
            string Action = RequestParameter.QueryString("a");
            DataTable dt = null;
            string zdType = "";//追踪类型
            string path = "Order";
            string pName = "";
            string DNum = "";
            string PID = "";
            string UserName = "";
            string Days = "";
            string defaultUserName = "";
            string Referrer = "";
            string startOff = ""; //出发日期
            string oIDList = ""; //供应商ID列表
            string DegreeNum = null;//年级号
            switch (Action)
            {
                // This query writes the line's price for the given start date straight into the
                // response and returns before any product lookup or visit logging.
                case "GetLineDegreePrice":
                    string curStartOff = RequestParameter.QueryString("StartOff");
                    Response.Write(viewModel.serviceBLL.LineBLL.GetLineDegreePrice(ID, curStartOff));//index.cshtml中调用
                    return null;
            }
            startOff = RequestParameter.QueryString("StartOff");
            DegreeNum = RequestParameter.QueryString("DegreeNum", "");
            // StartOff is kept only as a four-digit year, a one- or two-digit month and a one- or
            // two-digit day joined by hyphens; anything else becomes empty.
            if (!StringOP.ExecuteRegIsMatch(startOff, @"^\d{4}-\d{1,2}-\d{1,2}$"))
            {
                startOff = "";
            }
            // The browser referrer is only a default; the product branches may replace it with the
            // product's own show URL.
            if (Request.UrlReferrer != null)
            {
                Referrer = Request.UrlReferrer.AbsoluteUri;
            }
            // BSortID 6, 18 and 20 are line products; 6 is tracked as "gn", 18 and 20 as "cj". A
            // BSortID that no branch matches leaves path as Order, dt null and DNum empty before
            // padding.
            if (BSortID == "6" || BSortID == "18" || BSortID == "20")
            {
                //A07001 跟团,A07002 自由行
                if (BSortID == "6")
                {
                    //B04001 batour 跟团线路
                    zdType = "gn";
                }
                else
                {
                    //不然就是自由行,自由行 B04002 batour_sc
                    zdType = "cj";
                }
                dt = viewModel.serviceBLL.LineBLL.ReadAllInfo(ID).Tables[0];
                // Lines flagged IsTour, or with a defaultPrice of zero or less, use the LineTD
                // view; all others use line.
                if (ReadTableField.GetBooleanT1Row(dt, "IsTour") || ReadTableField.GetIntT1Row(dt, "defaultPrice") <= 0)
                {
                    path = "LineTD";
                }
                else
                {
                    path = "line";
                }
                ViewData["IsTour"] = ReadTableField.GetBooleanT1Row(dt, "IsTour");
                pName = ReadTableField.GetStringT1Row(dt, "LineID");
                PID = ReadTableField.GetStringT1Row(dt, "LTitle");
                Days = ReadTableField.GetStringT1Row(dt, "Days");
                DNum = "ZD01"; //ProductID
                UserName = ReadTableField.GetStringT1Row(dt, "UserName");
                ViewData["ShopID"] = ReadTableField.GetStringT1Row(dt, "ShopID");

                //获取产品关联供应商id
                DataTable TOidDt = viewModel.serviceBLL.LineBLL.ListSupplier(ID);
                // Supplier IDs are joined with commas and the trailing comma is trimmed, so SIDs 3
                // and 7 give "3,7" and no suppliers give an empty string; this list is sent as
                // TOjID on save.
                foreach (DataRow TOidRow in TOidDt.Rows)
                {
                    oIDList += ReadTableField.GetString(TOidRow["SID"])+",";
                }
                oIDList = oIDList.TrimEnd(',');

                defaultUserName = UserName;
                // For line products the referrer is always replaced by the line show URL, whereas
                // the hotel and cruise branches fill it only when it is blank.
                Referrer = viewModel.ShopUrl.LineShow(ReadTableField.GetStringT1Row(dt, "UrlTypeID"), ID);
            }
            else if (BSortID == "9")
            {
                zdType = "jd";
                path = "Hotel";
                dt = viewModel.serviceBLL.HotelBLL.Read(ID);
                DNum = "ZD03";
                pName = "JD" + ID;
                PID = ReadTableField.GetStringT1Row(dt, "HotelName");
                ViewData["ShopID"] = ReadTableField.GetStringT1Row(dt, "ShopID");
                if (string.IsNullOrWhiteSpace(Referrer))
                {
                    Referrer = viewModel.ShopUrl.HotelShow((ID));
                }
            }
            else if (BSortID == "10")
            {
                //游艇订单
                zdType = "sx";
                string yachtID = ID;
                ViewData["yachtID"] = ID;
                //开始订单处理逻辑
                DNum = "ZD02";
                path = "Yacht";
                dt = viewModel.serviceBLL.YachtBLL.Read(ID);
                pName = "YC" + ID;
                PID = ReadTableField.GetStringT1Row(dt, "YachtName");
                //查找出港港口---
                DataRow[] downRows = viewModel.serviceBLL.YachtBLL.ListSelectedPort(yachtID, "1").Select();
                // Outbound ports are shown first to last and return ports last to first, each only
                // when at least one port row exists.
                if (downRows.Length > 0)
                {
                    ViewData["DownPortName"] = ReadTableField.GetString(downRows[0]["YPName"]) + " → " + ReadTableField.GetString(downRows[downRows.Length - 1]["YPName"]);
                }
                //查找回程港口---
                DataRow[] upRows = viewModel.serviceBLL.YachtBLL.ListSelectedPort(yachtID, "0").Select();
                if (upRows.Length > 0)
                {
                    ViewData["UpPortName"] = ReadTableField.GetString(upRows[upRows.Length - 1]["YPName"]) + " → " + ReadTableField.GetString(upRows[0]["YPName"]);
                }
            }
            else if (BSortID == "25")
            {
                zdType = "qz";
                path = "Visa";
                dt = viewModel.serviceBLL.VisaBLL.Read(ID);
                DNum = "ZD04";
                pName = "QZ" + ID;
                ViewData["price"] = ReadTableField.GetIntT1Row(dt, "price");
                PID = ReadTableField.GetStringT1Row(dt, "VisaName");
                if (string.IsNullOrWhiteSpace(Referrer))
                {
                    Referrer = viewModel.ShopUrl.HotelShow((ID));//目前签证页面不需要
                }
            }
            else if (BSortID == "33")
            {

                //游轮订单
                zdType = "yl";
                path = "Cruise";
                dt = viewModel.serviceBLL.CruiseBLL.Read(ID);
                DNum = "ZD05";
                pName = "YL" + ID;
                PID = ReadTableField.GetStringT1Row(dt, "CruiseName");
                if (string.IsNullOrWhiteSpace(Referrer))
                {
                    Referrer = viewModel.ShopUrl.CruiseShow((ID));
                }
            }
            // Zeros pad ID to six characters after the prefix: ID "42" with prefix ZD01 gives
            // ZD01000042, and an ID of six or more characters gets no padding.
            for (int i = 1; i <= 6 - ID.Length; i++) //很重要的产品编号
            {
                DNum += "0";
            }
            DNum += ID;
            ViewData["ID"] = ID; //原始编号
            ViewData["Referrer"] = Referrer;
            ViewData["BSortID"] = BSortID;
            ViewData["ProductNum"] = pName;
            ViewData["Product"] = PID;
            ViewData["ProductID"] = DNum;
            ViewData["DaysNum"] = Days;
            ViewData["productPerson"] = UserName;
            ViewData["defaultUserName"] = defaultUserName;
            ViewData["StartOff"] = startOff;
            ViewData["DegreeNum"] = DegreeNum;
            // Only action "save" submits an order; every other request goes to the else branch,
            // which logs a visit and renders the view.
            if (Action == "save")
            {
                
                try
                {
                    BusinessService orderService = new BusinessService(WebConfig.InvokeUserName, WebConfig.InvokeUserPwd);

                    string orderSource = ""; //订单来源
                    // The posted form is copied, then groupID, BSortID, TOjID and Referrer are
                    // overwritten with server values, so posted fields with those names are
                    // replaced.
                    NameValueCollection nv = new NameValueCollection(Request.Form);
                    nv["groupID"] = viewModel.ShopEntity.GroupID.ToString();
                    nv["BSortID"] = BSortID;
                    nv["TOjID"] = oIDList;
                    if (string.IsNullOrWhiteSpace(Referrer) && Request.UrlReferrer != null)
                    {
                        Referrer = Request.UrlReferrer.AbsoluteUri;
                    }
                    nv["Referrer"] = Referrer;
                    // Product and ProductID from the form are replaced only when the product
                    // lookup found a name.
                    if (!string.IsNullOrWhiteSpace(PID))
                    {
                        nv["Product"] = PID;
                    }
                    // The ZD prefix is swapped for the configured product number prefix; this
                    // swapped DNum is also the value looked up later to decide on online payment.
                    DNum = DNum.Replace("ZD", WebConfig.productNumber); //替换新的编号开头
                    if (!string.IsNullOrWhiteSpace(PID))
                    {
                        nv["ProductID"] = DNum;
                    }
                    DataTable orderDt = ReadTableField.NameValueToTable(nv);
                    orderDt.TableName = "table";

                    // The timestamp is the order number only when WebSafeLocalData is "true". It
                    // has 14 digits, so it never passes the 16-digit check further down, and that
                    // path ends by writing it back as plain text.
                    string BsnID = DateTime.Now.ToString("yyyyMMddHHmmss");
                    if (ObneBex.SYS.Config.ConfigConst.WebSafeLocalData != "true")
                    {
                        BsnID = orderService.AddBusinessByTable(orderDt);
                        // The service's reply counts as an order number only if it is exactly 16
                        // digits; any other reply is treated as an error message. It is mailed and
                        // logged together with the order data, request URLs, user agent and IP,
                        // and written back to the client.
                        if (!StringOP.ExecuteRegIsMatch(BsnID, @"^\d{16}$"))
                        {
                            //异常数据存储
                            string UrlReferrerStr = "\r\n来源地址：{0}";
                            string UrlStr = "\r\n当前地址：{0}";
                            string UserAgentStr = "\r\n浏览器类型：{0}";
                            string IpStr = "\r\nIP：{0}";
                            if (Request.UrlReferrer != null)
                            {
                                UrlReferrerStr = String.Format(UrlReferrerStr, Request.UrlReferrer.AbsoluteUri);
                            }
                            else
                            {
                                UrlReferrerStr = String.Format(UrlReferrerStr, "null");
                            }
                            if (Request.Url != null)
                            {
                                UrlStr = String.Format(UrlStr, Request.Url.AbsoluteUri);
                            }
                            else
                            {
                                UrlStr = String.Format(UrlStr, "null");
                            }
                            UserAgentStr = String.Format(UserAgentStr, Request.UserAgent);
                            IpStr = String.Format(IpStr, Request.UserHostAddress);
                            MailSend.SendMailErr("订单保存错误："+BsnID + "\r\n" + Obrobex.Function.WebUI.ToJson(orderDt) + UrlReferrerStr + UrlStr + UserAgentStr + IpStr); 
                            FilesOP.WriteErrLog("保存订单异常：" + BsnID + "\r\n" + Obrobex.Function.WebUI.ToJson(orderDt) + UrlReferrerStr + UrlStr + UserAgentStr + IpStr, Server.MapPath(WebConfig.installDir + WebConfig.logsDir));
                            Response.Write(BsnID); //报错误 并且 提示订单失败
                            return null;
                        }
                        try
                        {
                            // The SMS receipt needs both a customer phone and IsOrderMsM; a
                            // failure while sending is only logged, so the saved order still goes
                            // ahead.
                            if (!string.IsNullOrWhiteSpace(nv["CPhone"]))
                            {
                                //注此为预订发送短信回执
                                if (WebConfig.IsOrderMsM)//是否发送短信
                                {
                                    string msg = string.Format("您预定的{0}{1}已提交成功，客服将尽快和您取得联系，请保持电话畅通，祝您生活愉快。客服电话：{2}", nv["StartOff"], PID, viewModel.ShopEntity.DefaultPhone);
                                    Help.WebUI.SendSmsTemplate(nv["CPhone"], msg, "12", viewModel.ShopEntity.BrandName);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            FilesOP.WriteErrLog(ex.ToString(), Server.MapPath(WebConfig.installDir + WebConfig.logsDir));
                        }
                        // A MemberController sharing this request's ControllerContext reports the
                        // login state, and a logged-in member gets the order attached to their
                        // identifier.
                        MemberController memberCtl = new MemberController { ControllerContext = ControllerContext };
                        if (memberCtl.LoginState) //登录状态
                        {
                            viewModel.BusinessService.BusinessSave(memberCtl.GetIdentifier(), BsnID);
                        }
                    }
                    else
                    {
                        // In local-data mode the order is not sent to the service; its JSON is
                        // mailed to the shop's address instead.
                        MailSend.SendMail("订单提醒", "订单提醒：" + Obrobex.Function.WebUI.ToJson(orderDt), viewModel.ShopEntity.Mail);
                    }
                    // Success compares its bsnID query value with Session bsnID, so this value
                    // must be set before the client is sent there.
                    Session["bsnID"] = BsnID; //备注订单成功后，订单号
                    Session["newBnsID"] = BsnID;
                    string cookieID = Guid.NewGuid().ToString();
                    HttpCookie cookie = new HttpCookie("bsn");
                    cookie.Value = cookieID;
                    cookie.Domain = Request.Url.Host.Substring(Request.Url.Host.IndexOf('.')+1);
                    // AppHT maps the random cookie value to the order number.
                    Help.WebUI.AppHT[cookieID] = BsnID;
                    Response.Cookies.Add(cookie);
                    NameValueCollection nvc = new NameValueCollection();
                    // The session key joins the application start time, to the minute, with the
                    // ASP.NET session ID.
                    nvc["SessionID"] = MvcApplication.StartDateTime.ToString("yyyyMMddHHmm") + Session.SessionID;
                    nvc["Product"] = PID;
                    nvc["ProductUrl"] = Referrer;
                    nvc["CName"] = nv["CName"];
                    nvc["CPhone"] = nv["CPhone"];
                    nvc["Number"] = nv["PeopleNum"];
                    nvc["StartOff"] = nv["StartOff"];
                    nvc["PriceCount"] = nv["Amount"];
                    nvc["BsnID"] = BsnID;
                    nvc["IP"] = Request.UserHostAddress;
                    viewModel.serviceBLL.ShopBLL.SaveBook(nvc);
                    string msg2 =  string.Format("产品名称：{0}\r\n", PID);
                    msg2 += string.Format("订单来源：{0}\r\n", orderSource);
                    
                    // Records an order event ("xd") under the product's tracking type.
                    viewModel.serviceBLL.AnalysisBLL.TongJi(GetClientID(), "xd", zdType, ID);
                    // A payment URL is returned only when the order number is 16 digits and DNum
                    // resolves to a line whose row can be read. Mobile shops get the member pay
                    // URL on the mobile domain; other shops get the pay URL on the shop domain.
                    if (StringOP.ExecuteRegIsMatch(BsnID, @"^\d{16}$")) //验证数据库返回id 是否符合要求
                    {
                        string OrderID = viewModel.serviceBLL.LineBLL.GetProductIDToLineID(DNum);
                        DataTable Table = null;
                        if (!string.IsNullOrWhiteSpace(OrderID))
                        {
                            Table = viewModel.serviceBLL.LineBLL.Read(OrderID);
                        }
                        if (Table != null && Table.Rows.Count >0)
                        {
                            //在线支付
                            if (viewModel.ShopEntity.IsMobile)
                            {
                                Response.Write(String.Format("http://{0}/Member/pay?clientID=&bsnID={1}", viewModel.ShopEntity.MobileDomain, BsnID));
                                return null;
                            }
                            Response.Write(String.Format("http://{0}/pay/pay?bsnID={1}", viewModel.ShopEntity.ShopDomain, BsnID));
                            return null;
                        }
                    }
                    // In every other case the client receives the order number or the service's
                    // message as plain text.
                    Response.Write(BsnID); //报错误 并且 提示订单失败
                }
                catch (Exception ex)
                {
                    // An exception anywhere in saving is mailed and logged, and the response then
                    // holds only what had been written before it.
                    MailSend.SendMailErr("订单保存异常：" + ex.Message);
                    FilesOP.WriteErrLog("保存订单异常：" + ex.ToString(), Server.MapPath(WebConfig.installDir + WebConfig.logsDir));
                }
                return null;
            }
            else
            {
                // A plain page view also calls SaveBook, with empty customer fields and a random
                // Number from 2 to 9, since Next excludes its upper bound.
                NameValueCollection nvc = new NameValueCollection();
                nvc["SessionID"] = MvcApplication.StartDateTime.ToString("yyyyMMddHHmm") + Session.SessionID;
                nvc["Product"] = PID;
                nvc["ProductUrl"] = Referrer;
                nvc["CName"] = "";
                nvc["CPhone"] = "";
                nvc["Number"] = new Random().Next(2, 10).ToString();
                nvc["StartOff"] = "";
                nvc["PriceCount"] = "";
                nvc["BsnID"] = "";
                nvc["IP"] = Request.UserHostAddress;
                viewModel.serviceBLL.ShopBLL.SaveBook(nvc);
                return View(path, viewModel);
            }
        }

        /// <summary>
        /// The order is loaded only when the bsnID query value equals Session bsnID and is exactly
        /// 16 digits; otherwise the view gets a model without Data.
        /// </summary>
        public ActionResult Success()
        {
            ViewModel<DataRow> viewModel = GetModel<DataRow>();
            if (viewModel.ShopEntity == null)
            {
                return null;
            }
            string BsnID = Request.QueryString["bsnID"];
            if (Session["bsnID"] != null && !string.IsNullOrWhiteSpace(BsnID) && BsnID == Session["bsnID"].ToString() && StringOP.ExecuteRegIsMatch(BsnID, @"^\d{16}$"))
            {

                BusinessService orderService = new BusinessService(WebConfig.InvokeUserName, WebConfig.InvokeUserPwd);
                DataTable Table = orderService.Read(BsnID);
                // Expects Read to return at least one row for a matching order number.
                viewModel.Data = Table.Rows[0];
            }
            return View(viewModel);
        }
    }

}
