// Stand-in for the company's OA SOAP server: the PublicService operations (SMS and WeChat messages; each
// one asked for is recorded in the store, nothing leaves the machine), written from their callers in
// this project.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace OAServer
{
    static partial class Program
    {
        static void AddPublicService()
        {
            Ops[OpNs + "SendSms"] = r => SendSms("", Arg(r, "moblie"), Arg(r, "content"));
            Ops[OpNs + "SendSmsTemplate"] = r => SendSms(Arg(r, "templateID"), Arg(r, "moblie"), Arg(r, "content"));
            Ops[OpNs + "SendWeiXinMsg"] = SendWeiXinMsg;
        }

        /// <summary>One SMS per mobile in the list (comma separated); false when the content is empty or a
        /// number is not a mobile number.</summary>
        static object SendSms(string templateID, string mobiles, string content)
        {
            string[] list = (mobiles ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(m => m.Trim()).ToArray();
            if (list.Length == 0 || string.IsNullOrEmpty(content) || list.Any(m => !Regex.IsMatch(m, @"^1\d{10}$"))) return false;
            foreach (string m in list)
                Rows("sms").Add(new JObject { ["Mobile"] = m, ["TemplateID"] = templateID, ["Content"] = content, ["SendDate"] = Now() });
            Save();
            return true;
        }

        /// <summary>A WeChat message to the groups and users named; the operation answers nothing.</summary>
        static object SendWeiXinMsg(XmlElement req)
        {
            Rows("weixin").Add(new JObject { ["GroupIDs"] = Arg(req, "groupIDs"), ["UserName"] = Arg(req, "userName"), ["Msg"] = Arg(req, "msg"), ["SendDate"] = Now() });
            Save();
            return null;
        }
    }
}
