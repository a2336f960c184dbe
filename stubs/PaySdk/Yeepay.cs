// Stand-in for the YeePay SDK's callback checker (com.yeepay.icc), written from its caller in this
// project (011 ICCCallback.aspx). The hmac is HMAC-MD5, in lower-case hex, of the callback's values
// joined in the order the caller passes them, keyed with the appSetting YeePayKey.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web.Configuration;
using System.Web.Hosting;

namespace com.yeepay.icc
{
    public static class Buy
    {
        /// <summary>The callback's values; ErrMsg is empty when its hmac is right.</summary>
        public static BuyCallbackResult VerifyCallback(string p1_MerId, string r0_Cmd, string r1_Code, string r2_TrxId, string r3_Amt,
            string r4_Cur, string r5_Pid, string r6_Order, string r7_Uid, string r8_MP, string r9_BType, string rp_PayDate, string hmac)
        {
            string data = string.Concat(p1_MerId, r0_Cmd, r1_Code, r2_TrxId, r3_Amt, r4_Cur, r5_Pid, r6_Order, r7_Uid, r8_MP, r9_BType, rp_PayDate);
            string mine;
            using (var h = new HMACMD5(Encoding.UTF8.GetBytes(WebConfigurationManager.AppSettings["YeePayKey"] ?? "")))
                mine = string.Concat(h.ComputeHash(Encoding.UTF8.GetBytes(data)).Select(b => b.ToString("x2")));
            return new BuyCallbackResult
            {
                R0_Cmd = r0_Cmd, R1_Code = r1_Code, R2_TrxId = r2_TrxId, R3_Amt = r3_Amt, R4_Cur = r4_Cur, R6_Order = r6_Order,
                R9_BType = r9_BType, Rp_PayDate = rp_PayDate, ErrMsg = mine == hmac ? "" : "交易签名被篡改"
            };
        }

        /// <summary>Appends a line (time, order, text, hmac) to ~/App_Data/logs/yeepay.log.</summary>
        public static void logstr(string orderid, string str, string hmac)
        {
            Directory.CreateDirectory(HostingEnvironment.MapPath("~/App_Data/logs/"));
            File.AppendAllText(HostingEnvironment.MapPath("~/App_Data/logs/yeepay.log"),
                string.Join(" ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), orderid, str, hmac) + Environment.NewLine);
        }
    }

    public class BuyCallbackResult
    {
        public string R0_Cmd { get; internal set; }
        public string R1_Code { get; internal set; }
        public string R2_TrxId { get; internal set; }
        public string R3_Amt { get; internal set; }
        public string R4_Cur { get; internal set; }
        public string R6_Order { get; internal set; }
        public string R9_BType { get; internal set; }
        public string Rp_PayDate { get; internal set; }
        public string ErrMsg { get; internal set; }
    }
}
