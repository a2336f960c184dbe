// Stand-in for the Alipay SDK's request builder and notice checker (Com.Alipay and Com.AliPayCyberBank
// Submit/Notify), written from their callers in this project (011 alipay and AliPayCyberBank pages).
// Signing: the parameters but sign, sign_type and empty values, sorted by name (ordinal), joined as
// name=value&..., signed by the project's own AlipayMD5 with the configured key. The gateway address is
// the appSetting AliPayGatewayUrl.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Configuration;

namespace Com.Alipay
{
    /// <summary>Builds the form that sends the customer to the gateway.</summary>
    public static class Submit
    {
        public static string BuildRequest(SortedDictionary<string, string> sParaTemp, string strMethod, string strButtonValue)
        {
            return AlipayCore.BuildForm(sParaTemp, strMethod, strButtonValue, Config.Key, Config.Input_charset, Config.Sign_type);
        }
    }

    /// <summary>Checks the signature of a notice the gateway sent.</summary>
    public class Notify
    {
        public bool Verify(SortedDictionary<string, string> inputPara, string notify_id, string sign)
        {
            return AlipayMD5.Verify(AlipayCore.LinkString(inputPara), sign, Config.Key, Config.Input_charset);
        }
    }

    /// <summary>The signing rules both Alipay namespaces share.</summary>
    internal static class AlipayCore
    {
        /// <summary>name=value&amp;... over the parameters to sign.</summary>
        public static string LinkString(IDictionary<string, string> para)
        {
            return string.Join("&", para.Where(p => p.Key != "sign" && p.Key != "sign_type" && !string.IsNullOrEmpty(p.Value))
                .OrderBy(p => p.Key, System.StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
        }

        public static string BuildForm(IDictionary<string, string> para, string method, string button, string key, string charset, string signType)
        {
            var sb = new StringBuilder();
            sb.Append("<form id=\"alipaysubmit\" name=\"alipaysubmit\" action=\"" + WebConfigurationManager.AppSettings["AliPayGatewayUrl"]
                + "?_input_charset=" + charset + "\" method=\"" + method + "\">");
            var all = para.Where(p => !string.IsNullOrEmpty(p.Value)).ToList();
            all.Add(new KeyValuePair<string, string>("sign", AlipayMD5.Sign(LinkString(para), key, charset)));
            all.Add(new KeyValuePair<string, string>("sign_type", signType));
            foreach (var p in all)
                sb.Append("<input type=\"hidden\" name=\"" + p.Key + "\" value=\"" + HttpUtility.HtmlAttributeEncode(p.Value) + "\"/>");
            sb.Append("<input type=\"submit\" value=\"" + button + "\"></form>");
            sb.Append("<script>document.forms['alipaysubmit'].submit();</script>");
            return sb.ToString();
        }
    }
}

namespace Com.AliPayCyberBank
{
    public static class Submit
    {
        public static string BuildRequest(SortedDictionary<string, string> sParaTemp, string strMethod, string strButtonValue)
        {
            return Com.Alipay.AlipayCore.BuildForm(sParaTemp, strMethod, strButtonValue, Config.Key, Config.Input_charset, Config.Sign_type);
        }
    }

    public class Notify
    {
        public bool Verify(SortedDictionary<string, string> inputPara, string notify_id, string sign)
        {
            return AlipayMD5.Verify(Com.Alipay.AlipayCore.LinkString(inputPara), sign, Config.Key, Config.Input_charset);
        }
    }
}
