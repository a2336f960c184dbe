/*
 * Runs the car-rental search and booking page through one action, with the step chosen by the
 * query value "a". Option-list steps write HTML fragments straight to the response and return
 * null. The searchcar and choosecar steps fill every dropdown into ViewData and render the "list"
 * view with supplier results from AlamoBLL. The ordercar step posts the form to AlamoBLL and, on
 * success, passes the rebuilt form to OrderToOA. OrderToOA sends it as a DataTable to the OA
 * business service and treats a 16-digit reply as the booking number. It then stores that number
 * in session, in an application table keyed by a cookie, and in the shop's booking records.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using System.Data;
using System.Collections.Specialized;
using Obrobex.Function;
using Obrobex.DBUtility;
using ObneBex.Front.COM;
using ObneBex.Front.BLL.Car;

namespace ObneBex.Front.Web.Controllers
{
    /// <summary>
    /// 租车
    /// </summary>
    public class CarController : BaseCtl
    {

        /// <summary>
        /// 查询/预约
        /// </summary>
        /// <returns></returns>
        public ActionResult SearchCar()
        {
            //加载全局变量
            ViewModel<DataTable> model = this.GetModel<DataTable>();

            // Returns null, meaning an empty response, when the model has no ShopEntity.
            if (model.ShopEntity == null)
            {
                return null;
            }

            //接收参数
            string action = RequestParameter.QueryString("a", "").Trim().ToLower();

            //页面提交的参数
            string _brank = RequestParameter.QueryStringForm("brank", "");
            string _country = RequestParameter.QueryStringForm("country", "");
            string _area = RequestParameter.QueryStringForm("area", "");
            string _pickup_area = RequestParameter.QueryStringForm("pickup_area", "");
            string _dropoff_area = RequestParameter.QueryStringForm("dropoff_area", "");
            string _pickup_address = RequestParameter.QueryStringForm("pickup_address", "");
            string _pickupdate = RequestParameter.QueryStringForm("pickupdate", "");
            string _pickuptime = RequestParameter.QueryStringForm("pickuptime", "");
            string _dropoff_address = RequestParameter.QueryStringForm("dropoff_address", "");
            string _dropoffdate = RequestParameter.QueryStringForm("dropoffdate", "");
            string _dropofftime = RequestParameter.QueryStringForm("dropofftime", "");
            string _contractName = RequestParameter.QueryStringForm("contractName", "");
            string _driverAge = RequestParameter.QueryStringForm("driverAge", "");
            string _typeName = RequestParameter.QueryStringForm("typeName", "");
            string _code = RequestParameter.QueryStringForm("code", "");

            //跳转步骤情况
            ViewData["pickupdate"] = _pickupdate;
            ViewData["dropoffdate"] = _dropoffdate;
            ViewData["pickup_address"] = _pickup_address;
            ViewData["dropoff_address"] = _dropoff_address;
            ViewData["contractName"] = _contractName;
            ViewData["typeName"] = _typeName;
            ViewData["action"] = action;

            // The view flags are strings "false" or "true"; later steps switch them to "true" to
            // show more sections.
            ViewData["package"] = "false";
            ViewData["step"] = "false";
            ViewData["summary"] = "false";

            ViewData["country2"] = _country;

            // The condition string from QueryParameters.CondList is passed to every lookup helper
            // below.
            string conn_pool = QueryParameters.CondList();

            switch (action)
            {
                // Each of these steps writes an HTML fragment and returns null, so no view is
                // rendered.
                case "country":    //区域 - 国家
                    this.Response.Write(Country.GetOptionStr(conn_pool, _country));
                    return null;

                case "area":       //区域 - 地区
                    this.Response.Write(Area.GetOptionStr(conn_pool, _area));
                    return null;

                case "address":    //区域 - 地点
                    // Location options come from the list for the chosen country and area, with
                    // _code passed along.
                    this.Response.Write(Address.GetAddressOptionStr(Address.LocList(_country, _area), _code));
                    return null;

                case "package":    //租车合同列表
                    this.Response.Write(Package.GetOptionByCountry(conn_pool, _country, _contractName));
                    return null;

                case "package_explain":    //租车合同说明
                    this.Response.Write(Package.GetPackageExplain(conn_pool, _country, _typeName));
                    return null;

                case "desc":    //该地区相关特殊描述
                    this.Response.Write(Desc.GetHtmlStr(conn_pool));
                    return null;

                // searchcar and choosecar share the dropdown and summary setup, then branch on the
                // action.
                case "searchcar":   //查询汽车
                case "choosecar":   //选择汽车

                    //参数部分
                    ViewData["select_pickupdate"] = _pickupdate + " " + _pickuptime;
                    ViewData["select_dropoffdate"] = _dropoffdate + " " + _dropofftime;
                    // Address codes are turned into names using the location list of each one's
                    // own area.
                    ViewData["select_pickup_address"] = Address.GetAddressCodeToName(Address.LocList(_country, _pickup_area), _pickup_address);
                    ViewData["select_dropoff_address"] = Address.GetAddressCodeToName(Address.LocList(_country, _dropoff_area), _dropoff_address);

                    ViewData["pickup_address"] = _pickup_address;
                    ViewData["dropoff_address"] = _dropoff_address;

                    ViewData["country"] = Country.GetOptionStr(conn_pool, _country);
                    ViewData["pickup_area"] = Area.GetOptionStr(conn_pool, _pickup_area);
                    ViewData["dropoff_area"] = Area.GetOptionStr(conn_pool, _dropoff_area);

                    ViewData["pickuptime"] = PickTime.GetOptionStr(conn_pool, _pickuptime);
                    ViewData["dropofftime"] = PickTime.GetOptionStr(conn_pool, _dropofftime);

                    ViewData["driverAge"] = Age.GetOptionStr(conn_pool, _driverAge); //年龄段
                    ViewData["desc"] = Desc.GetHtmlStr(conn_pool); //该地区相关特殊描述

                    if (action == "searchcar")
                    {
                        //查询
                        if (!string.IsNullOrWhiteSpace(_pickupdate) && !string.IsNullOrWhiteSpace(_dropoffdate))
                        {
                            // The search reads Request.Form directly, so query-string values for
                            // these fields are not sent to the supplier.
                            ViewData["SearchCarData"] = model.serviceBLL.AlamoBLL.ParseSearchCarToHtml(model.serviceBLL.AlamoBLL.SearchCar(base.Request.Form));
                            ViewData["step"] = "true";
                            ViewData["summary"] = "true";
                        }
                        return View("list", model);
                    }
                    else if (action == "choosecar")
                    {

                        ViewData["pickup_area_val"] = _pickup_area;
                        ViewData["dropoff_area_val"] = _dropoff_area;

                        //选择车辆
                        var batchid = RequestParameter.QueryString("batchid", "");
                        var carid = RequestParameter.QueryString("carid", "");
                        var pic = RequestParameter.QueryString("pic", "");
                        var price = RequestParameter.QueryString("price", "");
                        var agent_price = RequestParameter.QueryString("agent_price", "");
                        var currency = RequestParameter.QueryString("currency", "");
                        var name = RequestParameter.QueryString("name", "");
                        var desc = RequestParameter.QueryString("desc", "");
                        var countryName = Country.GetsValToTxt(conn_pool, _country);

                        ViewData["batchid"] = batchid;
                        ViewData["id"] = carid;
                        ViewData["pic"] = pic;
                        ViewData["price"] = price;
                        ViewData["agent_price"] = agent_price;
                        ViewData["currency"] = currency;
                        ViewData["name"] = name;
                        ViewData["desc"] = desc;
                        ViewData["countryName"] = countryName;
                        ViewData["ChooseCarData"] = model.serviceBLL.AlamoBLL.ParseChooseCarToHtml(model.serviceBLL.AlamoBLL.ChooseCar(batchid,carid, _pickup_address, _dropoff_address));
                        ViewData["step"] = "true";
                        ViewData["summary"] = "true";
                        return View("list", model);
                    }

                    break;

                case "ordercar": //下单
                    //获取表单
                    NameValueCollection form = new NameValueCollection(base.Request.Form);
                    string result = model.serviceBLL.AlamoBLL.OrderCar(form);
                    if (model.serviceBLL.AlamoBLL.IsOrderSuccess(result))
                    {
                        // Both refNum and bookingId are taken from the same OrderCar reply.
                        var refNum = model.serviceBLL.AlamoBLL.GetOrderRefNum(result, "refNum");
                        
                        //获取加密以后的参数
                        form["refNum"] = refNum;
                        form["bookingId"] = model.serviceBLL.AlamoBLL.GetOrderRefNum(result, "bookingId");
                        NameValueCollection newform = model.serviceBLL.AlamoBLL.OrderCarForm(form);
                        //保存入本地库
                        string numstr = OrderToOA(newform, model);
                        // "True" is written only for a 16-digit booking number. A failed supplier
                        // order writes nothing here, while a failed OA save has its error text
                        // written inside OrderToOA.
                        if (StringOP.ExecuteRegIsMatch(numstr, @"^\d{16}$"))
                        {
                            Response.Write("True");
                        }
                    }
                    return null;
                   
            }

            // Any other or empty action renders the search form with all dropdowns and the package
            // section visible.
            ViewData["country"] = Country.GetOptionStr(conn_pool, _country);
            ViewData["pickup_area"] = Area.GetOptionStr(conn_pool, _pickup_area);
            ViewData["dropoff_area"] = Area.GetOptionStr(conn_pool, _dropoff_area);
            ViewData["pickuptime"] = PickTime.GetOptionStr(conn_pool, _pickuptime);
            ViewData["dropofftime"] = PickTime.GetOptionStr(conn_pool, _dropofftime);

            ViewData["driverAge"] = Age.GetOptionStr(conn_pool, _driverAge); //年龄段
            ViewData["desc"] = Desc.GetHtmlStr(conn_pool); //该地区相关特殊描述
            ViewData["package"] = "true";

            return View("list", model);
        }

        public string OrderToOA(NameValueCollection newForm, ViewModel model)
        {
            // The client is created with the configured invoke user name and password.
            OAService.BusinessService ServiceClient = new OAService.BusinessService(WebConfig.InvokeUserName, WebConfig.InvokeUserPwd);
            string Referrer = "";
            string strPro = "ZD01";
            string strC = "";

            // Pads the product ID to six digits after the "ZD01" prefix; e.g. pid "123" runs the
            // loop three times and gives "ZD01000123". An ID of six or more digits gets no zeros.
            var pid = newForm["ProductID"].ToString();
            for (int i = 1; i <= 6 - pid.Length; i++)
            {
                strPro += "0";
            }
            strPro += pid;

            // Every car booking is tagged with product group "23".
            newForm["groupID"] = "23"; //产品类型

            //追加新渠道信息
            
            if (string.IsNullOrWhiteSpace(Referrer))
            {
                Referrer = model.ShopUrl.CarSearch();
            }
            newForm["Referrer"] = Referrer;
            // Swaps the "ZD" marker for the configured product number, e.g. "ZD01000123" becomes
            // productNumber followed by "01000123".
            strPro = strPro.Replace("ZD", WebConfig.productNumber);
            if (!string.IsNullOrWhiteSpace(strC)) //改写产品编号
            {
                newForm["ProductID"] = strPro;                     
            }

            // The service takes a DataTable, so the form is converted and named "table" before
            // sending.
            DataTable fromTable = ReadTableField.NameValueToTable(newForm);
            fromTable.TableName = "table";
            string strRet = ServiceClient.AddBusinessByTable(fromTable);

            //判断是否类似：1502021250561658，如果是则为成功；否则为错误信息
            if (!StringOP.ExecuteRegIsMatch(strRet, @"^\d{16}$"))
            {
                string str1 = "\r\n来源地址：{0}";
                string str2 = "\r\n当前地址：{0}";
                string str3 = "\r\n浏览器类型：{0}";
                string str4 = "\r\nIP：{0}";
                // Both address lines record the car search URL when the request has the matching
                // value, and "null" otherwise.
                if (Request.UrlReferrer != null)
                {
                    str1 = string.Format(str1, model.ShopUrl.CarSearch());
                }
                else
                {
                    str1 = string.Format(str1, "null");
                }

                if (this.Request.Url != null)
                {
                    str2 = string.Format(str2, model.ShopUrl.CarSearch());
                }
                else
                {
                    str2 = string.Format(str2, "null");
                }

                str3 = string.Format(str3, this.Request.UserAgent);
                str4 = string.Format(str4, this.Request.UserHostAddress);
                // The error text, the form as JSON and the request details are mailed and written
                // to the log folder under installDir. The reply is then written to the client and
                // null is returned.
                Help.MailSend.SendMailErr("订单保存错误：" + strRet + "\r\n" + fromTable.ToJson() + str1 + str2 + str3 + str4);
                FilesOP.WriteErrLog("保存订单异常：" + strRet + "\r\n" + fromTable.ToJson() + str1 + str2 + str3 + str4, Server.MapPath(WebConfig.installDir + WebConfig.logsDir));
                Response.Write(strRet);

                return null;
            }

            // The booking number is kept under two session keys.
            Session["bsnID"] = strRet;
            Session["newBnsID"] = strRet; 

            //Cooike记录订单号
            string cookiename = Guid.NewGuid().ToString();
            HttpCookie a = new HttpCookie("bsn");
            a.Value = cookiename;
            // The cookie domain drops everything up to the first dot, e.g. host "a.b.c" gives
            // "b.c". A host with no dot gets IndexOf -1, plus 1 is 0, so the whole host is used.
            a.Domain = Request.Url.Host.Substring(Request.Url.Host.IndexOf('.') + 1);
            Help.WebUI.AppHT[cookiename] = strRet;
            Response.Cookies.Add(a);

            //记录订单
            NameValueCollection nv1 = new NameValueCollection();
            // Prefixing the session ID with the application start time, formatted yyyyMMddHHmm,
            // keeps IDs reused after a restart distinct.
            nv1["SessionID"] = MvcApplication.StartDateTime.ToString("yyyyMMddHHmm") + Session.SessionID; //记录使用系统启动开始时间，避免重启后重复
            nv1["Product"] = newForm["Product"];
            nv1["ProductUrl"] = model.ShopUrl.CarSearch();
            nv1["CName"] = newForm["CName"];
            nv1["CPhone"] = newForm["CPhone"];
            nv1["Number"] = newForm["PeopleNum"];
            nv1["StartOff"] = newForm["StartOff"];
            nv1["PriceCount"] = newForm["Amount"];
            nv1["BsnID"] = strRet;
            nv1["IP"] = Request.UserHostAddress;
            // Saves a booking summary built from the form's contact, product and amount fields
            // together with the booking number and client IP.
            model.serviceBLL.ShopBLL.SaveBook(nv1);

            return strRet;
        }
    }
}
