/*
 * Serves a page that shows, edits and saves the visitor name list for one order, and saves the
 * client remark for it. Page_Load builds the services, reads the order ID and action from the
 * query string and checks ownership before anything else runs. It then dispatches on the action:
 * list and edit fill nameListDT for the markup, while save and saveremark write the service result
 * and end the response. The public helpers build option lists from the fields Page_Load sets.
 */
using System;
using System.Data;
using System.Configuration;
using Obrobex.Function;
using Obrobex.CacheCls;
using Obrobex.DBUtility;
using System.Web.UI;
using OAService;
using ObneBex.Front.BLL;


namespace ObneBex.Front.Web.Inc
{
    public class VisitorsList : Page
    {
        /// <summary>
        /// Overwritten from the "totalPeople" query value, which falls back to "2"; a non-numeric
        /// value makes Convert.ToInt32 throw.
        /// </summary>
        public int totalPeople = 2;
        public string action = "";
        public DataTable nameListDT = null;
        public string bsnID = "";
        public ServiceBLL serviceBLL = null;
        public ClientService clientService = null;
        private BusinessService businessService = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            //初始化业务层服务
            businessService = new BusinessService(ConfigurationManager.AppSettings["InvokeUserName"], ConfigurationManager.AppSettings["InvokeUserPwd"]);
            clientService = new ClientService(ConfigurationManager.AppSettings["InvokeUserName"], ConfigurationManager.AppSettings["InvokeUserPwd"]);

            serviceBLL = new ServiceBLL();


            totalPeople = Convert.ToInt32(RequestParameter.QueryString("totalPeople", "2"));
            action = RequestParameter.QueryString("a").ToLower();
            bsnID = RequestParameter.QueryString("bsnid");
            //只能查看、修改本人的订单：会员自己的订单或本次会话刚下的订单
            if (!bsnID.Equals(Session["bsnID"]) && !new Controllers.MemberController { ControllerContext = new System.Web.Mvc.ControllerContext { HttpContext = new System.Web.HttpContextWrapper(Context) } }.IsOwnOrder(businessService.Read(bsnID)))
            {
                // Reached only when bsnID differs from the session's bsnID and the order read for
                // it is not the member's own; Response.End stops the page, so the switch never
                // runs.
                Response.Write("False");
                Response.End();
            }

            // The action is lower-cased, so "Save" and "save" match; any other value leaves
            // nameListDT null.
            switch (action)
            {
                case "list":
                    nameListDT = businessService.ListName(bsnID);
                    break;
                // Edit loads the same data as list.
                case "edit":
                    nameListDT = businessService.ListName(bsnID);
                    break;
                case "save":
                    Save();
                    break;
                case "saveremark":
                    Response.Write(businessService.SetClientRemark(bsnID, RequestParameter.Form("remark")));
                    Response.End();
                    break;

            }
        }

        /// <summary>
        /// 保存人员名称信息
        /// </summary>
        private void Save()
        {
            // Only row 0 gets the order ID, so this needs the form to yield at least one row.
            DataTable nameTable = ReadTableField.NameValueToTable(Request.Form);
            nameTable.Columns.Add("bsnid");
            nameTable.Rows[0]["bsnid"] = bsnID;
            nameTable.TableName = "nameList";
            Response.Write(businessService.SaveName(nameTable));
            Response.End();
        }

        /// <summary>
        /// 证件类型选项
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public string CardTypeOption(object v)
        {
            //证件类别：
            return WebUI.GetOption(ReadTableField.GetInt(v, 0).ToString(), "CardID", "CardName", GetCardTypeTable());
        }
        /// <summary>
        /// 获取性别选项
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public string GetSexOption(object v)
        {
            string r = "<option value='1'>男</option>";
            // Only "2" selects the female option; any other value leaves male first and shown by
            // default.
            if (v.ToString() == "2")
            {
                r += "<option value='2' selected>女</option>";
            }
            else
            {
                r += "<option value='2'>女</option>";
            }
            return r;
        }
        private DataTable GetCardTypeTable()
        {
            // The card type table is cached under one key; on a miss it is fetched once from
            // clientService and stored for later calls.
            object dt = WebCache.GetCache("OA_CardTypeTable");
            DataTable dtable = null;
            if (dt == null)
            {
                dtable = clientService.ListCardType();
                WebCache.SetCache("OA_CardTypeTable", dtable);
            }
            else
            {
                dtable = (DataTable)dt;
            }
            return dtable;
        }
    }
}
