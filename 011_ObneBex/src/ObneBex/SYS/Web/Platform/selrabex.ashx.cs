/*
 * Holds two HTTP handlers for the platform's price features. selrabex reads an action and, for
 * 'updateproduct', asks PriceControlBLL to update prices for a product type and product ID. Every
 * request, whatever its action, has its URL and result logged under App_Data/SELRABEX/Notice and
 * echoed as plain text. OPJS requires a logged-in user who passes the '8|9' role check. It builds
 * an HTML block of supplier tools for a line or a yacht and returns it wrapped in a JavaScript
 * document.write call, so a page can embed the block with a script tag.
 */
using System;
using System.Linq;
using System.Text;
using Obrobex.Function;
using Obrobex.DBUtility;
using System.Data;
using ObneBex.SYS.ViewModel;
using ObneBex.SYS.Config;

//线路价格变动后产生通知
namespace ObneBex.SYS.Web.Platform
{
    /// <summary>
    /// Handles price-change notifications; the only recognised action is 'updateproduct'.
    /// </summary>
    public class selrabex : System.Web.IHttpHandler
    {

        public void ProcessRequest(System.Web.HttpContext context)
        {

            context.Response.ContentType = "text/plain";
            ViewOpModel model = new ViewOpModel();
            string action = RequestParameter.QueryString("a");
            // Trim and ToLower make the match ignore case and surrounding spaces, so '
            // UpdateProduct ' selects the update branch.
            action = action.Trim().ToLower();
            string ProductTypeID = RequestParameter.QueryStringForm("ProductTypeID");
            string WProductID = RequestParameter.QueryStringForm("WProductID");
            string resul = "";
            switch (action)
            {
                case "updateproduct":
                    resul = model.PriceControlBLL.UpDateProductPrice(ProductTypeID,WProductID);
                    break;
                default:
                    // Any other action returns the fixed notice text without calling the BLL.
                    resul = "通知";
                    break;
            }
            // Each log entry pairs the full request URL with the result and is written through
            // FilesOP.WriteErrLog into the Notice folder.
            FilesOP.WriteErrLog(context.Request.Url.AbsoluteUri + "\r\n" + resul, context.Server.MapPath("/App_Data/SELRABEX/Notice/"));
            context.Response.Write(resul);
        }

        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET create a new handler instance for each request.
                return false;
            }
        }
    }

    //专给第三方提供的价格修改后自动生成的js
    //专供前台的
    [System.Web.Services.WebServiceBinding(ConformsTo = System.Web.Services.WsiProfiles.BasicProfile1_1)]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://tempuri.org/")]
    public class OPJS : System.Web.IHttpHandler
    {

        public void ProcessRequest(System.Web.HttpContext context)
        {
            ViewOpModel model = new ViewOpModel();
            // When either check fails, an empty document.write call is sent and the response ends,
            // so the including page renders nothing.
            if (!model.WebSafe.UserIsLogin() || !model.WebSafe.UserIsContainRole("8|9"))
            {
                context.Response.Write("document.write('')");
                context.Response.End();
            }
            context.Response.ContentType = "application/x-javascript";
            var SuppliersDT = (DataTable)null;
            var fileName = (String)null;
            string myRemark = "";
            //获取供应商sids
            String lineID = context.Request.QueryString["lineID"];
            String yachtID = context.Request.QueryString["yachtID"];
            // lineID takes precedence over yachtID. With neither, the handler returns with an
            // empty body.
            if (!String.IsNullOrEmpty(lineID))
            {
                // A line passes lineID as a named query value to the price page and also loads the
                // line's myRemark column for display.
                fileName = "SetLinePrice.htm?lineID=" + lineID;
                SuppliersDT = model.LineBLL.ListSuppliers(lineID);
                var DT= model.LineBLL.Read(lineID);
                myRemark = ReadTableField.GetStringT1Row((DataTable)DT, "myRemark");
            }
            else if (!String.IsNullOrEmpty(yachtID))
            {
                // A yacht's ID is appended after '?' without a parameter name, and myRemark stays
                // empty for yachts.
                fileName = "SetYachtPrice.htm?" + yachtID;
                SuppliersDT = model.YachtBLL.ListSuppliers(yachtID);
            }
            else
            {
                return;
            }
            StringBuilder strBuilder = GetJS(context, model, SuppliersDT,fileName, myRemark,lineID);
            // Double quotes are backslash-escaped and CRLF pairs become <br />, so the whole HTML
            // block fits inside one double-quoted JavaScript string.
            context.Response.Write("document.write(\"" + strBuilder.ToString().Replace("\"","\\\"").Replace("\r\n","<br />") + "\")");
        }
        private StringBuilder GetJS(System.Web.HttpContext context, ViewOpModel model, DataTable dt, String fileName, String myRemark,String lineID)
        {
            StringBuilder ListSuppliersSB = new StringBuilder();
            String sids = string.Empty;
            // Supplier IDs are joined with commas. Rows with SID 3 and 7 build ',3,7', and
            // Substring(1) drops the leading comma to leave '3,7'; no rows leave an empty string.
            foreach (DataRow item in dt.Rows)
            {
                sids += "," + item["SID"].ToString();
            }
            sids = String.IsNullOrEmpty(sids) ? sids : sids.Substring(1);


            ListSuppliersSB.Append("<style type=\"text/css\">");
            ListSuppliersSB.Append("#ListSuppliersID .show{width:100%; border:solid 1px #7EB544;border-collapse:collapse;}");
            ListSuppliersSB.Append("#ListSuppliersID .show th{border:solid 1px #7EB544; text-align:center; height:25px; background:#7EB544; color:White; }");
            ListSuppliersSB.Append("#ListSuppliersID .show td{border:solid 1px #7EB544;text-align:left; height:23px; padding:3px 5px; line-height:25px; vertical-align:middle;}");
            ListSuppliersSB.Append("</style>");
            ListSuppliersSB.Append("<table style=\"font-size:12px; text-align:left; width:900px;\" align=\"center\" bgcolor=\"#dddddd\" cellpadding=\"5\" cellspacing=\"1\">");
            ListSuppliersSB.Append("<tr><td colspan=\"10\" align=\"center\"   bgcolor=\"#ffffff\">");
            // TObjectAPIDomain is set before TObjectAPI.js.aspx loads from ConfigConst.OAURL.
            // tobjectAPI.Init then runs in jQuery's ready handler with the container ID and the
            // supplier list, and without jQuery a notice is written instead.
            ListSuppliersSB.Append("<script type=\"text/javascript\">var TObjectAPIDomain='" + ConfigConst.OAURL + "';</script>");
            ListSuppliersSB.Append("<script type=\"text/javascript\" src=\"" + ConfigConst.OAURL + "JavaScript/TObjectAPI.js.aspx\"></script>");
            ListSuppliersSB.Append("<div id=\"ListSuppliersID\">");
            ListSuppliersSB.Append("<script type=\"text/javascript\">");
            ListSuppliersSB.Append("if(window.$){$(function() {\ttobjectAPI.Init(\"ListSuppliersID\",\"" + sids + "\",true);});}else{document.write(\"缺少jQuery支持！\");}");
            ListSuppliersSB.Append("</script>");
            ListSuppliersSB.Append("</div>");
            ListSuppliersSB.Append("</td></tr>");
            if (!String.IsNullOrWhiteSpace(myRemark))
            {
                // A non-blank remark gets its own red row above the conversion link.
                ListSuppliersSB.AppendFormat("<tr><td colspan=\"10\" style='color:red;line-height:25px;' align=\"center\">{0}</td></tr>", myRemark);
            }
            // The conversion link targets ConvertTobject.ashx on the current host, with the line
            // ID escaped by Uri.EscapeDataString.
            ListSuppliersSB.AppendFormat("<tr><td colspan=\"10\" style='font-weight:bold;height:25px;' align=\"center\"><a href=\"http://" + context.Request.Url.Host + "/Platform/ConvertTobject.ashx?lineid={0}\" target=\"_blank\">供应商编号转化</a></td></tr>", Uri.EscapeDataString(lineID));
            // The iframe uses Url.Authority, which keeps the port, whereas the link above uses
            // Host only.
            ListSuppliersSB.Append("<tr><td colspan=\"10\" align=\"center\"   bgcolor=\"#ffffff\"><iframe scrolling='auto'   width='890' height='570' frameborder='0' src='http://" + context.Request.Url.Authority + "/Platform/" + fileName + "'></iframe>");
            ListSuppliersSB.Append("</td></tr>");
            ListSuppliersSB.Append("</table>");
            return ListSuppliersSB;
        }





        /// <summary>
        /// Returning false makes each request get a fresh handler instance.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
