/*
 * Builds the per-request view model for the front site. CreateModel resolves the shop from the
 * request host through Config.GetShopEntity, then builds the ServiceBLL and ShopUrl from that
 * shop. When no shop matches, it sets a 404 response and returns a partly filled model instead.
 * The model creates the ClientService, BusinessService and WebSafeCache lazily on first use, and
 * its helpers turn stored values into option HTML or display names, with card types cached under
 * one WebCache key. ViewModel<T> adds a data payload built by the same creation steps, and
 * HeaderModel is a plain holder for header search results.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using ObneBex.Front.COM;
using ObneBex.Front.Web.Controllers.Help;
using ObneBex.Front.Web.Controllers;
using ObneBex.Front.BLL;
using Obrobex.Function;
using System.Web.Mvc;
using Obrobex.DBUtility;
using Obrobex.CacheCls;
using System.Security.Cryptography;
using DorroDex;


namespace ObneBex.Front.Web.Controllers
{
    /// <summary>
    /// Holds the shop, service and URL objects a view needs for the shop addressed by the current
    /// request.
    /// </summary>
    public class ViewModel
    {
        public ServiceBLL serviceBLL = null;
        public ShopEntity ShopEntity = null;
        public ShopUrl ShopUrl = null;
        /// <summary>
        /// 用户请求的域名，根域名即HOST部分，不带泛解析子域名如：dd.rrr.ee.com  不带冒号端口号
        /// </summary>
        public string RequestDomain = string.Empty;

        /// <summary>
        /// Backing value for StartCity, kept so the getter does not depend on ShopUrl.
        /// </summary>
        private string _startCity = string.Empty;

        public string StartCity
        {
            get { return _startCity; }
            set
            {
                _startCity = value;
                // Setting StartCity also copies the value to ShopUrl, so it must not be set on a
                // model returned from the 404 branch, where ShopUrl is null and this line would
                // throw.
                ShopUrl.StartCity = _startCity;
            }
        }

        /// <summary>
        /// Lazily created by the ClientService property; stays null until first read.
        /// </summary>
        OAService.ClientService clientService = null;

        OAService.BusinessService businessService = null;

 
        IWebSafe websafe = null;

 

        /// <summary>
        /// Protected, so callers build models through CreateModel; the derived ViewModel&lt;T&gt;
        /// reaches it as well.
        /// </summary>
        protected ViewModel()
        {

        }

        public static ViewModel CreateModel()
        {
            ViewModel model = new ViewModel();
            // Url.Host carries no port, and lower-casing makes the shop lookup ignore the case of
            // the host the browser sent.
            model.RequestDomain = HttpContext.Current.Request.Url.Host.ToLower();
            model.ShopEntity  = Config.GetShopEntity(model.RequestDomain);
            // On this branch serviceBLL and ShopUrl stay null, so callers must check ShopEntity
            // before using the model.
            if (model.ShopEntity == null)
            {
                HttpContext.Current.Response.StatusCode = 404;
                HttpContext.Current.Response.Write("您访问的域名不存在！" + model.RequestDomain);
                return model;
            }
            model.serviceBLL = new ServiceBLL(model.ShopEntity);
            // The shop URL is built as http with a trailing slash from the shop's configured
            // ShopDomain, not from the request host.
            model.ShopUrl = new ShopUrl("http://" + model.ShopEntity.ShopDomain + "/");
            model.ShopUrl.IsMobile = model.ShopEntity.IsMobile;
            return model;
        }

        /// <summary>
        /// 客户相关接口
        /// </summary>
        public OAService.ClientService ClientService
        {
            get
            {
                // Created on first read with the configured credentials and reused for the
                // lifetime of this model.
                clientService = clientService ?? new OAService.ClientService(WebConfig.InvokeUserName, WebConfig.InvokeUserPwd);
                return clientService;
            }
        }

        /// <summary>
        /// 业务相关接口
        /// </summary>
        public OAService.BusinessService BusinessService
        {
            get
            {
                businessService =  businessService ?? new OAService.BusinessService(WebConfig.InvokeUserName, WebConfig.InvokeUserPwd);
                return businessService;
            }
        }


        /// <summary>
        /// 登录相关服务，SMS组件
        /// </summary>
        public IWebSafe webSafe
        {
            get
            {
                if (websafe == null)
                {
                    // A 60-second offset, built with the days-hours-minutes-seconds constructor,
                    // is passed with two false flags to WebSafeCache, which is created once per
                    // model.
                    var offset = new TimeSpan(0, 0, 0, 60);
                    websafe = new WebSafeCache(WebConfig.InvokeUserName, WebConfig.InvokeUserPwd, offset, false, false);

                }
                return websafe;
            }
        }

        /// <summary>
        /// 获取性别选项
        /// </summary>
        /// <param name="v">DataBase 中存储的记录数值</param>
        public string SexOption(object v)
        {
            // Unlike the other option helpers, which pass 0, this one passes -1 as GetInt's second
            // argument.
            return ClientService.SexOption(ReadTableField.GetInt(v, -1));

 
        }
        /// <summary>
        /// 获取性别选项
        /// </summary>
        public string GetSexOption(object v)
        {
            // Male is never marked selected; only a value whose text is "2" selects the female
            // option, and a null v throws at ToString.
            string option = "<option value='1'>男</option>";
            if (v.ToString() == "2")
            {
                option += "<option value='2' selected>女</option>";
            }
            else
            {
                option += "<option value='2'>女</option>";

            }
            return option;
        }
        /// <summary>
        /// 获取性别的名称
        /// </summary>
        public string GetSexName(object v)
        {
            string sexName = "";
            // null, DBNull, or any value other than 1 or 2 gives an empty name.
            if (v != null && v != DBNull.Value)
            {
                switch (v.ToString())
                {
                    case "1":
                        sexName = "男";
                        break;
                    case "2":
                        sexName = "女";
                        break;
                }
            }
            return sexName;
        }

        /// <summary>
        /// 证件部分，类型选项值
        /// </summary>
        public string CardTypeOption(object v)
        {
            return Obrobex.Function.WebUI.GetOption(ReadTableField.GetInt(v).ToString(), "CardID", "CardName", GetCardTypeTable());
        }

        /// <summary>
        /// 读取证件名称
        /// </summary>
        public string GetCardTypeName(object o)
        {
            string str = "";
            if (o != null && o != DBNull.Value)
            {
                var dt = GetCardTypeTable();

                // The value's text is concatenated into a DataTable.Select expression; e.g. 3
                // gives "CardID=3", and text the expression parser cannot read as a number or
                // column makes Select throw.
                var rows = dt.Select("CardID=" + o.ToString());
                if (rows.Length > 0)
                {
                    str = rows[0]["CardName"].ToString();
                }
            }
            return str;
        }

        /// <summary>
        /// Loads card types from ClientService on a cache miss, stores them under the
        /// OA_CardTypeTable key, and serves later calls from the cache while the entry is present.
        /// </summary>
        private DataTable GetCardTypeTable()
        {

            object cacheObj = WebCache.GetCache("OA_CardTypeTable");
            DataTable dt = null;
            if (cacheObj == null)
            {
                dt = ClientService.ListCardType();

                WebCache.SetCache("OA_CardTypeTable", dt);

            }
            else
            {
                dt = (DataTable)cacheObj;
            }
            return dt;

        }

        /// <summary>
        /// 职业名称  客户
        /// </summary>
        public string ProfessionOption(object v)
        {
            return ClientService.ProfessionOption(ReadTableField.GetInt(v, 0));
        }
        /// <summary>
        /// 客户职务名称
        /// </summary>
        public string PostOption(object v)
        {
            return ClientService.PostOption(ReadTableField.GetInt(v, 0));
        }

        /// <summary>
        /// 获取客户状态选中项
        /// </summary>
        public string GetClientStatOption(object v)
        {
            return ClientService.GetClientStatOption(ReadTableField.GetInt(v, 0));

        }
        /// <summary>
        /// 获取字串安全
        /// </summary>
        public string GetString(object o)
        {
            // null and DBNull both become an empty string; any other value uses its ToString text.
            string str = "";
            if (o != null && o != DBNull.Value)
            {
                str = o.ToString();
            }
            return str;
        }
    }


    public class ViewModel<T> : ViewModel
    {
        private T data;
        protected ViewModel()
        {

        }

        /// <summary>
        /// Within CreateModel&lt;T&gt;, T is the method's own type parameter, so the model's type
        /// comes from the method call, not from the class it is called on; e.g.
        /// ViewModel&lt;A&gt;.CreateModel&lt;B&gt;() returns a ViewModel&lt;B&gt;.
        /// </summary>
        public static ViewModel<T> CreateModel<T>()
        {
            ViewModel<T> model = new ViewModel<T>();
            // Repeats the lookup and 404 handling of ViewModel.CreateModel on the derived type, so
            // the same null checks apply to its result.
            model.RequestDomain = HttpContext.Current.Request.Url.Host.ToLower();
            model.ShopEntity = Config.GetShopEntity(model.RequestDomain);
            if (model.ShopEntity == null)
            {
                HttpContext.Current.Response.StatusCode = 404;
                HttpContext.Current.Response.Write("您访问的域名不存在！" + model.RequestDomain);
                return model;
            }
            model.serviceBLL = new ServiceBLL(model.ShopEntity);
            model.ShopUrl = new ShopUrl("http://" + model.ShopEntity.ShopDomain + "/");
            model.ShopUrl.IsMobile = model.ShopEntity.IsMobile;
            return model;
        }

        /// <summary>
        /// Payload for the view; CreateModel leaves it at default(T).
        /// </summary>
        public T Data { get => data; set => data = value; }

    }


    /// <summary>
    /// 用于提交查询头部搜索页面结果数据
    /// </summary>
    public class HeaderModel
    {
        /// <summary>
        /// Backing fields for the properties below; each property only reads or writes its own
        /// field.
        /// </summary>
        bool homeStatus1;
        string reContent1;
        string headTitle1;
        string homeUrl1;
        string navigation1;
        /// <summary>
        /// 1、首页的标志，2、base中需要使用返回值
        /// </summary>
        public bool homeStatus
        {
            get { return homeStatus1; }
            set { homeStatus1 = value; }
        }

        public string reContent
        {
            get { return reContent1; }
            set { reContent1 = value; }
        }

        public string headTitle
        {
            get { return headTitle1; }
            set { headTitle1 = value; }
        }

        public string homeUrl
        {
            get { return homeUrl1; }
            set { homeUrl1 = value; }
        }

        public string navigation
        {
            get { return navigation1; }
            set { navigation1 = value; }
        }
    }
}
