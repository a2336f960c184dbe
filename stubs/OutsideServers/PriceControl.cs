// Stand-in for the PriceControl SOAP service (the purchasing system that prices products and tells the site;
// 004's PriceControlSoapClient calls it), written from its callers in this project: ReadOneNewProduct,
// ReadProduct and SetState, SOAP 1.1, over the products kept in the run folder's pricecontrol-data.json
// (copied from the seed at start, read on every request, so a product written there is served). A product:
// {"ProductTypeID":1,"WProductID":"12","productID":"P1","UpdateDate":"...","Profit":10,"Percentage":20,"State":0,
//  "Degrees":[{"DegreeID","DName","Readme","OrderID"}],"Prices":[{"GoOffDate","Cost","DegreeID","IsSpecials"}]}
// State 0 = changed since the site last took it; SetState with the product's UpdateDate sets it to 1.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;

namespace OutsideServers
{
    static partial class Program
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/", PriceNs = "http://pricecontrol.example/";
        static string PriceDataPath { get { return Path.Combine(runDir, "pricecontrol-data.json"); } }

        static void PriceControl(HttpListenerContext ctx)
        {
            if (ctx.Request.HttpMethod != "POST") { Reply(ctx, 200, "text/plain; charset=utf-8", "PriceControl stand-in"); return; }
            var doc = new XmlDocument();
            doc.Load(ctx.Request.InputStream);
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("s", SoapNs);
            ns.AddNamespace("p", PriceNs);
            var req = (XmlElement)doc.SelectSingleNode("/s:Envelope/s:Body/*", ns);
            JObject data = JObject.Parse(File.ReadAllText(PriceDataPath));
            // Header fields by name, any namespace; Mono's client writes them as websiteIDField / invokeUserPwdField.
            string id = Text(doc.SelectSingleNode("//p:SecuritySoapHeader/*[local-name()='WebsiteID' or local-name()='websiteIDField']", ns));
            string pwd = Text(doc.SelectSingleNode("//p:SecuritySoapHeader/*[local-name()='InvokeUserPwd' or local-name()='invokeUserPwdField']", ns));
            if (!data["invokers"].Any(i => (string)i["WebsiteID"] == id && (string)i["InvokeUserPwd"] == pwd))
            {
                Soap(ctx, 500, w => { w.WriteStartElement("soap", "Fault", SoapNs); w.WriteElementString("faultcode", "soap:Client"); w.WriteElementString("faultstring", "调用者身份验证失败"); w.WriteEndElement(); });
                return;
            }
            string type = Text(req["ProductTypeID", PriceNs]), wid = Text(req["WProductID", PriceNs]);
            JArray products = (JArray)data["products"];
            object result;
            switch (req.LocalName)
            {
                case "ReadOneNewProduct":
                    result = ToDataSet(products.FirstOrDefault(p => (int)p["State"] == 0));
                    break;
                case "ReadProduct":
                    result = ToDataSet(products.FirstOrDefault(p => (string)p["ProductTypeID"] == type && (string)p["WProductID"] == wid));
                    break;
                case "SetState":
                    JToken product = products.FirstOrDefault(p => (string)p["ProductTypeID"] == type && (string)p["WProductID"] == wid && (string)p["UpdateDate"] == Text(req["UpdateDate", PriceNs]));
                    if (product != null)
                    {
                        product["State"] = 1;
                        File.WriteAllText(PriceDataPath, data.ToString());
                    }
                    result = product != null;
                    break;
                default:
                    Reply(ctx, 500, "text/plain", "unknown operation " + req.LocalName);
                    return;
            }
            Soap(ctx, 200, w =>
            {
                w.WriteStartElement(req.LocalName + "Response", PriceNs);
                if (result is bool) w.WriteElementString(req.LocalName + "Result", PriceNs, (bool)result ? "true" : "false");
                else if (result != null)
                {
                    // xs:schema then diffgr:diffgram; the data root inside the diffgram keeps no namespace.
                    var ds = new XmlDocument();
                    using (var sw = new StringWriter())
                    {
                        new XmlSerializer(typeof(DataSet)).Serialize(sw, result);
                        ds.LoadXml(sw.ToString());
                    }
                    foreach (XmlElement d in ds.SelectNodes("/*/*[local-name()='diffgram']/*")) d.SetAttribute("xmlns", "");
                    w.WriteStartElement(req.LocalName + "Result", PriceNs);
                    foreach (XmlNode n in ds.DocumentElement.ChildNodes) n.WriteTo(w);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            });
        }

        static string Text(XmlNode n) { return n == null ? null : n.InnerText; }

        /// <summary>Tables PW_PriceControl (one row), PL_Degree and PL_DatePrice; null when there is no product.</summary>
        static DataSet ToDataSet(JToken p)
        {
            if (p == null) return null;
            var ds = new DataSet();
            DataTable pc = ds.Tables.Add("PW_PriceControl");
            foreach (string c in new[] { "ProductTypeID", "productID", "WProductID", "UpdateDate", "Profit", "Percentage" }) pc.Columns.Add(c);
            pc.Rows.Add(pc.Columns.Cast<DataColumn>().Select(c => (object)(string)p[c.ColumnName]).ToArray());
            Fill(ds.Tables.Add("PL_Degree"), p["Degrees"], "DegreeID", "DName", "Readme", "OrderID");
            Fill(ds.Tables.Add("PL_DatePrice"), p["Prices"], "GoOffDate", "Cost", "DegreeID", "IsSpecials");
            ds.AcceptChanges();
            return ds;
        }

        static void Fill(DataTable dt, JToken rows, params string[] cols)
        {
            foreach (string c in cols) dt.Columns.Add(c);
            foreach (JToken r in rows ?? new JArray()) dt.Rows.Add(cols.Select(c => (object)(string)r[c]).ToArray());
        }

        static void Soap(HttpListenerContext ctx, int status, Action<XmlWriter> body)
        {
            var sb = new StringBuilder();
            using (var w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteStartElement("soap", "Body", SoapNs);
                body(w);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            Reply(ctx, status, "text/xml; charset=utf-8", "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + sb);
        }
    }
}
