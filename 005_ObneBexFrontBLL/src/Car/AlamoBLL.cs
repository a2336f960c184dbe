/*
 * Wraps a remote car-rental HTTP API and turns its JSON replies into HTML fragments or order
 * fields for this site. SearchCar, ChooseCar and OrderCar each send the shared static token plus
 * caller values through HttpHelper to the configured domain and a fixed path, and return the raw
 * response body. The caller passes that body on: search results go to ParseSearchCarToHtml, whose
 * links carry the batch id and car id back to the site; choose results go to ParseChooseCarToHtml;
 * order results go to IsOrderSuccess. OrderCarForm maps posted booking values into fields for a
 * local order. Every parser treats status "1" as success and logs any other status through
 * GetStatusToMsg.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web;
using Obrobex.DBUtility;
using Obrobex.Function;
using ObneBex.Front.BLL;
using ObneBex.Front.BLL.HttpUtil;
using ObneBex.Front.COM;
using ObneBex.Front.DAL;
using System.Net.Json;
using System.Collections.Generic;
namespace ObneBex.Front.BLL.Car
{
    /// <summary>
    /// 阿拉莫服务类
    /// </summary>
    public class AlamoBLL : BaseBLL
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AlamoBLL(ObneBex.Front.BLL.ServiceBLL _serviceBLL)
            : base(_serviceBLL)
        {
            // Both are left empty, so any base-class member that builds SQL from the table name or
            // key has nothing to act on here.
            tbName = "";
            pk = "";
        }
        /// <summary>
        /// Static readonly fields are read from app settings once per AppDomain and shared by every
        /// instance; only the domain has a fallback when its key is absent.
        /// </summary>
        private static readonly string Domain = System.Configuration.ConfigurationManager.AppSettings["AlamoDomain"] ?? "http://www.chinaholidaytours.com";

        /// <summary>
        /// No fallback is given, so if the key is absent the login request sends a null account
        /// value.
        /// </summary>
        private static readonly string account = System.Configuration.ConfigurationManager.AppSettings["AlamoAccount"];

        private static readonly string password = System.Configuration.ConfigurationManager.AppSettings["AlamoPassword"];

        /// <summary>
        /// Every request method sends this value as its token parameter.
        /// </summary>
        private static string Token = "YOUR_TOKEN";//login.htm

        /// <summary>
        /// 取出登录之后得到的Token
        /// </summary>
        /// <returns></returns>
        public static string GetToken()
        {
            // Returns the static field as it stands; Login does not write to it.
            return Token;
        }
        public static string GetDomain() { return Domain; }

        /// <summary>
        /// 登录
        /// </summary>
        public string Login()
        {
            // A new helper and parameter object are built per call, so no HTTP state is shared
            // between requests.
            HttpHelper http = new HttpHelper();
            HttpParameter parameter = new HttpParameter();

            parameter.Method = "POST";
            // The credentials go into GetParameter even though the method is POST; how HttpHelper
            // places them depends on that class.
            parameter.URL = GetDomain() + "/mob/user/login.htm";
            IDictionary<string, string> GetPostParameter = new Dictionary<string, string>();
            GetPostParameter.Add("account", account);
            GetPostParameter.Add("password", password);
            parameter.GetParameter = GetPostParameter;

            // The reply body is returned unparsed; the caller must read it to get the token.
            HttpResult response = http.GetHtml(parameter);

            return response.Html;
        }
        /// <summary>
        /// 租车
        /// </summary>
        public string SearchCar(NameValueCollection values)
        {
            // All fourteen parameters are added unconditionally; Dictionary accepts null values,
            // so keys missing from the collection are passed on as null.
            HttpHelper http = new HttpHelper();
            HttpParameter parameter = new HttpParameter();

            parameter.Method = "GET";
            parameter.URL = GetDomain() + "/mob/car/searchCar.htm";
            IDictionary<string, string> GetPostParameter = new Dictionary<string, string>();
            GetPostParameter.Add("token", GetToken());
            GetPostParameter.Add("country", values["country"]);
            // The supplier is fixed here regardless of what the caller posts.
            GetPostParameter.Add("supplier", "Alamo");//目前只实现Alamo的
            GetPostParameter.Add("pickup_area", values["pickup_area"]);
            GetPostParameter.Add("pickup_address", values["pickup_address"]);
            GetPostParameter.Add("pickupdate", values["pickupdate"]);
            GetPostParameter.Add("pickuptime", values["pickuptime"]);
            GetPostParameter.Add("dropoff_area", values["dropoff_area"]);
            GetPostParameter.Add("dropoff_address", values["dropoff_address"]);
            GetPostParameter.Add("dropoffdate", values["dropoffdate"]);
            GetPostParameter.Add("dropofftime", values["dropofftime"]);
            GetPostParameter.Add("contractName", values["contractName"]);
            GetPostParameter.Add("driverAge", values["driverAge"]);
            GetPostParameter.Add("typeName", values["typeName"]);

            parameter.GetParameter = GetPostParameter;
            // Only this request sets UTF-8 explicitly, which matters for non-ASCII area and
            // address text; the other requests use HttpHelper's default.
            parameter.Encoding = Encoding.UTF8;
            HttpResult response = http.GetHtml(parameter);

            return response.Html;
        }
        /// <summary>
        /// 选择租赁车类型
        /// </summary>
        public string ChooseCar(string batchid, string id, string pickup_address, string dropoff_address)
        {
            // Guards the four values the choose endpoint needs; an empty or whitespace value
            // returns a plain message instead of making the request.
            if (string.IsNullOrWhiteSpace(batchid) || string.IsNullOrWhiteSpace(id) || string.IsNullOrWhiteSpace(pickup_address) || string.IsNullOrWhiteSpace(dropoff_address))
            {
                // This text is returned where callers otherwise expect a JSON body, so passing it
                // to ParseChooseCarToHtml fails parsing and yields its failure message.
                return "batchid|id|pickup_address|dropoff_address参数不能为空";
            }

            HttpHelper http = new HttpHelper();
            HttpParameter parameter = new HttpParameter();
            parameter.Method = "GET";
            IDictionary<string, string> GetPostParameter = new Dictionary<string, string>();
            GetPostParameter.Add("token", GetToken());
            GetPostParameter.Add("batchid", batchid);
            GetPostParameter.Add("id", id);
            GetPostParameter.Add("pickup_address", pickup_address);
            GetPostParameter.Add("dropoff_address", dropoff_address);

            parameter.GetParameter = GetPostParameter;
            // The URL is set after the parameters here, which makes no difference because the
            // request is only sent by GetHtml.
            parameter.URL = GetDomain() + "/mob/car/chooseCar.htm";
            HttpResult response = http.GetHtml(parameter);

            return response.Html;
        }

        /// <summary>
        /// 立即预订
        /// </summary>
        public string OrderCar(NameValueCollection values)
        {
            // Unlike ChooseCar, no field is checked here; missing values are sent as null.
            HttpHelper http = new HttpHelper();
            HttpParameter parameter = new HttpParameter();

            parameter.Method = "GET";
            IDictionary<string, string> GetPostParameter = new Dictionary<string, string>();
            GetPostParameter.Add("token", GetToken());
            GetPostParameter.Add("batchid", values["batchid"]);
            GetPostParameter.Add("id", values["id"]);
            GetPostParameter.Add("pickup_address", values["pickup_address"]);
            GetPostParameter.Add("dropoff_address", values["dropoff_address"]);
            GetPostParameter.Add("sname", values["sname"]);
            GetPostParameter.Add("lname", values["lname"]);
            GetPostParameter.Add("email", values["email"]);
            GetPostParameter.Add("equipId", values["equipId"]);
            GetPostParameter.Add("age", values["age"]);
            GetPostParameter.Add("oper", values["oper"]);
            parameter.GetParameter = GetPostParameter;

            // IsOrderSuccess reads the refNum field from this endpoint's reply.
            parameter.URL = GetDomain() + "/mob/car/orderCar.htm";
            HttpResult response = http.GetHtml(parameter);

            return response.Html;
        }

        /// <summary>
        /// Builds a local order record from posted booking fields; nothing here calls the remote
        /// API.
        /// </summary>
        public NameValueCollection OrderCarForm(NameValueCollection values)
        {
            NameValueCollection nameValues = new NameValueCollection();
            // These constants are fixed for every Alamo order.
            nameValues["BSortID"] = "32";
            nameValues["PeopleNum"] = "1";
            nameValues["ChildNum"] = "0";
            nameValues["InfantNum"] = "0";
            nameValues["NumRoom"] = "0";
            // Concatenation treats a null country as empty, whereas the Remarks below call
            // ToString and throw if any used key is missing.
            nameValues["Product"] = values["countryName"] + "Alamo租车";
            nameValues["ProductID"] = values["bookingId"];
            // TimeSpan.Days counts only whole days: a pickup at 10:00 and a drop-off three
            // calendar days later at 09:00 gives 2. Both dates must parse with Convert.ToDateTime
            // or a FormatException is thrown.
            nameValues["DaysNum"] = (Convert.ToDateTime(values["select_dropoffdate"].ToString()) - Convert.ToDateTime(values["select_pickupdate"].ToString())).Days.ToString();
            // Each line of the remark is built with ToString on the posted values, so any of these
            // keys absent from the collection throws NullReferenceException.
            nameValues["Remarks"] = "国家：" + values["countryName"].ToString() + "\r\n" +
                                     "取车地点：" + values["pickup_area_val"].ToString() + " " + values["select_pickup_address"].ToString() + " 取车时间：" + values["select_pickupdate"].ToString() + "\r\n" +
                                     "还车地点：" + values["dropoff_area_val"].ToString() + " " + values["select_dropoff_address"].ToString() + " 还车时间：" + values["select_dropoffdate"].ToString() + "\r\n" +
                                     "车辆信息：" + values["name"].ToString() + " " + values["desc"].ToString() + "\r\n" +
                                     "驾驶员年龄:" + values["age"].ToString() + "\r\n" +
                                     "总价格：" + values["price"].ToString();
            nameValues["productPerson"] = "";
            nameValues["defaultUserName"] = "staffuser";
            nameValues["Amount"] = values["price"];
            nameValues["Referrer"] = "";
            // Needs a live HttpContext; called outside a web request this throws.
            nameValues["IP"] = HttpContext.Current.Request.UserHostAddress;
            nameValues["fromID"] = "15";
            // Only the date part of the pickup value is kept.
            nameValues["StartOff"] = Convert.ToDateTime(values["select_pickupdate"].ToString()).ToString("yyyy-MM-dd");
            // Surname and given name are joined with no separator, for example sname "Li" and
            // lname "Ming" give "LiMing".
            nameValues["CName"] = values["sname"] + values["lname"];
            nameValues["CPhone"] = values["CPhone"];
            nameValues["ClientRemark"] = values["ClientRemark"];

            return nameValues;
        }
        /// <summary>
        ///  解析接口数据，返回 .net 的WebSite和MVCSite需要的html
        /// </summary>
        /// <returns></returns>
        public string ParseSearchCarToHtml(string json)
        {
            // Every path that finds no cars appends the same no-match message, except when val
            // holds no car array, which leaves the result empty.
            StringBuilder htmlSB = new StringBuilder();
            try
            {
                JsonTextParser jsonParser = new JsonTextParser();
                JsonObjectCollection jsonContainer = (JsonObjectCollection)jsonParser.Parse(json);

                // Any status other than "1", including a missing-token or expired-login status, is
                // treated as no results and logged.
                string status = jsonContainer["status"].String();
                if (status == "1")
                {
                    JsonObjectCollection valContainer = (jsonContainer["val"] as JsonObjectCollection);
                    if (valContainer != null)
                    {
                        JsonArrayCollection cardetail = (valContainer["car"] as JsonArrayCollection);
                        // The batch id is shared by all cars in one search result and is copied
                        // into every detail link.
                        string batchid = valContainer["batchid"].String();
                        if (cardetail != null)
                        {
                            if (cardetail.Count > 0)
                            {
                                // Placeholders: 0 image, 1 name, 2 description, 3 currency, 4
                                // price, 5 detail link used twice.
                                string li = "<li><div class=\"car_pic\"><a href=\"{5}\"><img src=\"{0}\"></a><span>{1}</span></div><div class=\"car_info\"><p class=\"mes\"><a href=\"{5}\">{2}</a></p><p class=\"price\">{3}&nbsp;{4}</p></div></li>";
                                foreach (JsonObjectCollection item in cardetail)
                                {
                                    //车辆详情
                                    string href = new StringBuilder("/Car/SearchCar?a=choosecar")
                                        .Append("&batchid=").Append(HttpUtility.UrlEncode(batchid)).Append("&carid=").Append(HttpUtility.UrlEncode(item["carid"].String()))
                                        .Append("&pic=").Append(HttpUtility.UrlEncode(item["pic"].String())).Append("&price=").Append(HttpUtility.UrlEncode(item["price"].String()))
                                        .Append("&agent_price=").Append(HttpUtility.UrlEncode(item["agent_price"].String())).Append("&currency=").Append(HttpUtility.UrlEncode(item["currency"].String()))
                                        .Append("&name=").Append(HttpUtility.UrlEncode(item["name"].String())).Append("&desc=").Append(HttpUtility.UrlEncode(item["desc"].String())).ToString();

                                    // Each value is HTML-encoded; the link's query values were
                                    // URL-encoded first, so the href is encoded twice at different
                                    // levels, keeping both the URL and the attribute intact.
                                    htmlSB.AppendFormat(li, HttpUtility.HtmlEncode(item["pic"].String()), HttpUtility.HtmlEncode(item["name"].String()), HttpUtility.HtmlEncode(item["desc"].String()), HttpUtility.HtmlEncode(item["currency"].String()), HttpUtility.HtmlEncode(item["price"].String()), HttpUtility.HtmlEncode(href));
                                }

                            }
                            else { htmlSB.Append("没有符合条件的车辆"); }
                        }

                    }
                    else
                    {
                        // Reached when status is "1" but val is not a JSON object.
                        htmlSB.Append("没有符合条件的车辆");
                    }
                }
                else
                {
                    htmlSB.Append("没有符合条件的车辆");
                    // The full reply is written to the log alongside the mapped status text.
                    FilesOP.WriteErrLog(GetStatusToMsg(status) + "-解析租车列表-" + json, COM.WebConfig.AlamoLogsDir, true, true);
                }
            }
            catch (Exception ex)
            {
                // Any failure during parsing, such as a reply that is not a JSON object or a car
                // entry missing a key, discards nothing already built and appends the message
                // after it.
                htmlSB.Append("没有符合条件的车辆");
                FilesOP.WriteErrLog(ex.ToString() + "-解析租车列表-" + json, COM.WebConfig.AlamoLogsDir, true, true);
            }
            return htmlSB.ToString();
        }
        /// <summary>
        ///  解析接口数据，返回 .net 的WebSite和MVCSite需要的html
        /// </summary>
        /// <returns></returns>
        public string ParseChooseCarToHtml(string json)
        {
            // Builds two definition lists: info2 becomes checkboxes, while info1 and info3 share
            // the second list as numbered text.
            StringBuilder htmlSB = new StringBuilder();
            try
            {
                JsonTextParser jsonParser = new JsonTextParser();
                JsonObjectCollection jsonContainer = (JsonObjectCollection)jsonParser.Parse(json);

                string status = jsonContainer["status"].String();
                if (status == "1")
                {
                    JsonObjectCollection valContainer = (jsonContainer["val"] as JsonObjectCollection);
                    if (valContainer != null)
                    {
                        // The outer tags are written even when info2, info1 and info3 are all
                        // absent, so a success reply never reaches the empty-result fallback
                        // below.
                        htmlSB.Append("<dl class=\"info2\">");
                        JsonObjectCollection info2Container = (valContainer["info2"] as JsonObjectCollection);
                        JsonArrayCollection dataContainer;
                        if (info2Container != null)
                        {
                            // The two dt rows hold the section title and its description.
                            htmlSB.AppendFormat("<dt class=\"title\">{0}</dt><dt class=\"red\">{1}</dt>", HttpUtility.HtmlEncode(info2Container["title"].String()), HttpUtility.HtmlEncode(info2Container["desc"].String()));

                            dataContainer = (info2Container["data"] as JsonArrayCollection);
                            // If data is missing the cast yields null and foreach throws, which
                            // sends control to the catch block with partial markup kept.
                            foreach (JsonObjectCollection item in dataContainer)
                            {
                                // Each option posts its sVal under the field name given by sParam,
                                // so checked boxes reach the form as name/value pairs chosen by
                                // the remote reply.
                                htmlSB.AppendFormat("<dd> <input name=\"{2}\" value=\"{0}\" type=\"checkbox\">{1}</dd>", HttpUtility.HtmlEncode(item["sVal"].String()), HttpUtility.HtmlEncode(item["sTxt"].String()), HttpUtility.HtmlEncode(item["sParam"].String()));
                            }
                        }
                        // Closing info2 and opening info1 happen even when info2 is absent,
                        // keeping the list structure balanced.
                        htmlSB.Append("</dl><dl class=\"info1\">");
                        JsonObjectCollection info1Container = (valContainer["info1"] as JsonObjectCollection);
                        // Numbering restarts at 1 for info1 and again for info3, for example three
                        // info1 items give 1, 2, 3 and info3 starts again at 1.
                        int i = 0;
                        if (info1Container != null)
                        {
                            htmlSB.AppendFormat("<dt class=\"title\">{0}</dt><dt class=\"red\">{1}</dt>", HttpUtility.HtmlEncode(info1Container["title"].String()), HttpUtility.HtmlEncode(info1Container["desc"].String()));

                            dataContainer = (info1Container["data"] as JsonArrayCollection);
                            foreach (JsonObjectCollection item in dataContainer)
                            {
                                i++;
                                htmlSB.AppendFormat("<dd>{0}、{1}</dd>", i, HttpUtility.HtmlEncode(item["sTxt"].String()));
                            }
                        }

                        JsonObjectCollection info3Container = (valContainer["info3"] as JsonObjectCollection);
                        i = 0;
                        if (info3Container != null)
                        {
                            htmlSB.AppendFormat("<dt class=\"title\">{0}</dt><dt class=\"red\">{1}</dt>", HttpUtility.HtmlEncode(info3Container["title"].String()), HttpUtility.HtmlEncode(info3Container["desc"].String()));

                            dataContainer = (info3Container["data"] as JsonArrayCollection);
                            foreach (JsonObjectCollection item in dataContainer)
                            {
                                i++;
                                htmlSB.AppendFormat("<dd>{0}、{1}</dd>", i, HttpUtility.HtmlEncode(item["sTxt"].String()));
                            }
                        }

                        // info3 has no list of its own and is closed together with info1.
                        htmlSB.Append("</dl>");
                    }

                }
                else
                {
                    // No markup is appended on a failed status, which lets the empty check below
                    // supply the failure text.
                    FilesOP.WriteErrLog(GetStatusToMsg(status) + "-解析选择车辆-" + json, COM.WebConfig.AlamoLogsDir, true, true);
                }
                // Covers both a failed status and a success reply without val.
                if (string.IsNullOrWhiteSpace(htmlSB.ToString()))
                {
                    htmlSB.Append("选择车辆失败！");
                }
            }
            catch (Exception ex)
            {
                // Appended after any markup already written before the exception.
                htmlSB.Append("选择车辆失败！");
                FilesOP.WriteErrLog(ex.ToString() + "-解析选择车辆-" + json, COM.WebConfig.AlamoLogsDir, true, true);
            }

            return htmlSB.ToString();
        }
        /// <summary>
        /// 解析预订状态
        /// </summary>
        public string GetOrderRefNum(string json, string name)
        {
            // Declared outside the try so the catch block can still log the status; if parsing
            // failed it is still empty and the log shows the unknown-status text.
            string status = "";
            try
            {
                JsonTextParser jsonParser = new JsonTextParser();
                JsonObjectCollection jsonContainer = (JsonObjectCollection)jsonParser.Parse(json);

                status = jsonContainer["status"].String();
                if (status == "1")
                {
                    JsonObjectCollection valContainer = (jsonContainer["val"] as JsonObjectCollection);
                    if (valContainer != null)
                    {
                        // Returns whichever field the caller names, such as refNum from
                        // IsOrderSuccess.
                        return valContainer[name].String();
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    FilesOP.WriteErrLog(GetStatusToMsg(status) + "-解析预订状态-" + json, COM.WebConfig.AlamoLogsDir, true, true);
                    // On failure the mapped message is returned in place of the field value, so
                    // callers must check its form rather than just test for empty.
                    return GetStatusToMsg(status);
                }
            }
            catch (Exception e)
            {
                // Exceptions return an empty string, which IsOrderSuccess reads as failure.
                FilesOP.WriteErrLog(GetStatusToMsg(status) + "-解析预订状态-" + json + e.ToString(), COM.WebConfig.AlamoLogsDir, true, true);
                return "";
            }
        }

        /// <summary>
        /// Success depends only on the shape of refNum, not on the status text.
        /// </summary>
        public bool IsOrderSuccess(string json)
        {
            string refNum = GetOrderRefNum(json, "refNum");
            // Matches C followed by exactly fourteen digits, fifteen characters in all; an empty
            // string or any status message returned by GetOrderRefNum fails the match.
            if (StringOP.ExecuteRegIsMatch(refNum, @"^C\d{14}$"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps the API's status codes to readable text for logs and return values.
        /// </summary>
        public static string GetStatusToMsg(string status)
        {
            switch (status)
            {
                case "1":
                    return "操作成功";
                case "-1":
                    return "必传递参数错";
                case "-2":
                    return "版本不支持";
                case "-5":
                    return "参数错误";
                case "-11":
                    return "需要登录";
                case "-12":
                    return "登录凭证过期";
                case "-13":
                    return "帐号密码错";
                case "-14":
                    return "用户被限制，不能登录";
                case "-21":
                    return "支付密码错";
                case "-22":
                    return "余额不足";
                case "-23":
                    return "原支付密码为空";
                case "-31":
                    return "下订单出错";
                case "-32":
                    return "取消订单出错";
                case "-33":
                    return "无效订单";
                case "-34":
                    return "订单不需要处理";
                case "-35":
                    return "订单超过取消时限";
                case "-36":
                    return "订单超过支付时限";
                case "-41":
                    return "接口查询失败";
                case "-42":
                    return "数据超时，请重新查询";
                case "-99":
                    return "系统错误";
            }
            // Any unlisted code, including an empty or null status, falls through to this message
            // with the raw value appended.
            return "未知错误,错误Status=" + status;
        }
    }
}
