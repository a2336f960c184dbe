// Stand-in for the company's OA SOAP server (the UserService the back-office login library DorroDex talks to,
// and the BusinessService, ClientService and PublicService the front site and back office talk to),
// written from its callers in this project. SOAP 1.1 over HttpListener on 127.0.0.1; users, groups,
// resources, clients, orders, payments, contracts, visitor names, prepaid cards and the SMS and WeChat
// messages asked for are kept in a JSON file.
// Usage: mono OAServer.exe [port=8091] [seed=stubs/OAServer/oa-data.json] [data=oa-data.run.json]
// The seed is copied to the data file at start; every change is written to the data file, never to the seed.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;

namespace OAServer
{
    static partial class Program
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>SOAPAction -> handler. A handler gets the request's wrapper element and returns the
        /// Result value (string, bool, int, decimal, DataTable, DataSet) or null to leave the Result element out;
        /// an array of name/value pairs gives the Result and further out elements by name.</summary>
        static readonly Dictionary<string, Func<XmlElement, object>> Ops = new Dictionary<string, Func<XmlElement, object>>();

        static JObject store;
        static string dataPath;

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8091;
            string seed = args.Length > 1 ? args[1] : "stubs/OAServer/oa-data.json";
            dataPath = args.Length > 2 ? args[2] : "oa-data.run.json";
            File.Copy(seed, dataPath, true);
            store = JObject.Parse(File.ReadAllText(dataPath));

            AddUserService();
            AddBusinessService();
            AddClientService();
            AddPublicService();
            AddSuppliers(port, seed);

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("OA stand-in listening on http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try { Handle(ctx); }
                catch (Exception ex) { Console.WriteLine(ex); try { ctx.Response.Abort(); } catch { } }
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            if (ctx.Request.HttpMethod != "POST")
            {
                Reply(ctx, 200, "text/plain; charset=utf-8", "OA stand-in");
                return;
            }
            var doc = new XmlDocument();
            doc.Load(ctx.Request.InputStream);
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("s", SoapNs);
            XmlElement wrapper = null;
            foreach (XmlNode n in doc.SelectSingleNode("/s:Envelope/s:Body", ns).ChildNodes)
                if (n is XmlElement) { wrapper = (XmlElement)n; break; }
            string action = (ctx.Request.Headers["SOAPAction"] ?? "").Trim('"');
            if (action.Length == 0 && wrapper != null) action = wrapper.NamespaceURI + wrapper.LocalName;

            Func<XmlElement, object> op;
            if (wrapper == null || !Ops.TryGetValue(action, out op))
            {
                Fault(ctx, "soap:Client", "Unknown SOAPAction " + action);
                return;
            }
            if (!CheckInvoker(doc.SelectSingleNode("/s:Envelope/s:Header", ns)))
            {
                Fault(ctx, "soap:Client", "调用者身份验证失败");
                return;
            }
            object result;
            try { result = op(wrapper); }
            catch (Exception ex) { Fault(ctx, "soap:Server", ex.Message); return; }
            Reply(ctx, 200, "text/xml; charset=utf-8", Envelope(w =>
            {
                w.WriteStartElement(wrapper.LocalName + "Response", wrapper.NamespaceURI);
                var outs = result as KeyValuePair<string, object>[] ?? (result == null ? new KeyValuePair<string, object>[0]
                    : new[] { new KeyValuePair<string, object>(wrapper.LocalName + "Result", result) });
                foreach (var o in outs)
                {
                    w.WriteStartElement(o.Key, wrapper.NamespaceURI);
                    WriteValue(w, o.Value);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }));
        }

        /// <summary>The SecuritySoapHeader's invoke user name and password must match an entry of "invokers".</summary>
        static bool CheckInvoker(XmlNode soapHeader)
        {
            string name = null, pwd = null;
            if (soapHeader != null)
                foreach (XmlNode h in soapHeader.ChildNodes)
                    if (h.LocalName == "SecuritySoapHeader")
                        foreach (XmlNode c in h.ChildNodes)
                        {
                            string k = c.LocalName.ToLowerInvariant();
                            if (k.EndsWith("field")) k = k.Substring(0, k.Length - 5);
                            if (k == "invokeusername") name = c.InnerText;
                            if (k == "invokeuserpwd") pwd = c.InnerText;
                        }
            foreach (JToken i in Rows("invokers"))
                if ((string)i["InvokeUserName"] == name && (string)i["InvokeUserPwd"] == pwd) return true;
            return false;
        }

        #region SOAP writing

        static string Envelope(Action<XmlWriter> body)
        {
            var sb = new StringBuilder();
            using (var w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                w.WriteStartElement("soap", "Body", SoapNs);
                body(w);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + sb;
        }

        static void WriteValue(XmlWriter w, object value)
        {
            if (value is DataTable || value is DataSet)
            {
                // xs:schema then diffgr:diffgram; the data root inside the diffgram gets xmlns="".
                var doc = new XmlDocument();
                using (var sw = new StringWriter())
                {
                    new XmlSerializer(value.GetType()).Serialize(sw, value);
                    doc.LoadXml(sw.ToString());
                }
                foreach (XmlNode n in doc.DocumentElement.ChildNodes)
                    if (n.LocalName == "diffgram")
                        foreach (XmlNode d in n.ChildNodes)
                            if (d is XmlElement && d.NamespaceURI == "") ((XmlElement)d).SetAttribute("xmlns", "");
                foreach (XmlNode n in doc.DocumentElement.ChildNodes) n.WriteTo(w);
            }
            else if (value is bool) w.WriteString((bool)value ? "true" : "false");
            else w.WriteString(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
        }

        static void Fault(HttpListenerContext ctx, string code, string text)
        {
            Reply(ctx, 500, "text/xml; charset=utf-8", Envelope(w =>
            {
                w.WriteStartElement("soap", "Fault", SoapNs);
                w.WriteElementString("faultcode", code);
                w.WriteElementString("faultstring", text);
                w.WriteEndElement();
            }));
        }

        static void Reply(HttpListenerContext ctx, int status, string contentType, string text)
        {
            byte[] b = new UTF8Encoding(false).GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = b.Length;
            ctx.Response.OutputStream.Write(b, 0, b.Length);
            ctx.Response.Close();
        }

        #endregion

        #region Request arguments and the store

        /// <summary>A body argument by local name (null when absent).</summary>
        static string Arg(XmlElement wrapper, string name)
        {
            foreach (XmlNode n in wrapper.ChildNodes)
                if (n.LocalName == name) return n.InnerText;
            return null;
        }

        /// <summary>A DataTable argument (xs:schema + diffgr:diffgram), row states kept.</summary>
        static DataTable ArgTable(XmlElement wrapper, string name)
        {
            foreach (XmlNode n in wrapper.ChildNodes)
                if (n.LocalName == name)
                    return (DataTable)new XmlSerializer(typeof(DataTable), new XmlRootAttribute(n.LocalName) { Namespace = n.NamespaceURI })
                        .Deserialize(new XmlNodeReader(n));
            return null;
        }

        static JArray Rows(string name)
        {
            return (JArray)(store[name] ?? (store[name] = new JArray()));
        }

        /// <summary>Rows of the store as a DataTable; a column spec "Name:int" gives an int column, "Name:dec" a
        /// decimal one, else string.</summary>
        static DataTable ToTable(string tableName, IEnumerable<JToken> rows, params string[] cols)
        {
            var dt = new DataTable(tableName);
            foreach (string c in cols)
                dt.Columns.Add(c.Split(':')[0], c.EndsWith(":int") ? typeof(int) : c.EndsWith(":dec") ? typeof(decimal) : typeof(string));
            foreach (JToken r in rows)
            {
                DataRow dr = dt.NewRow();
                foreach (DataColumn c in dt.Columns)
                {
                    JToken v = r[c.ColumnName];
                    if (v != null && v.Type != JTokenType.Null) dr[c] = v.ToObject(c.DataType);
                }
                dt.Rows.Add(dr);
            }
            dt.AcceptChanges();
            return dt;
        }

        static void Save()
        {
            File.WriteAllText(dataPath, store.ToString());
        }

        #endregion
    }
}
