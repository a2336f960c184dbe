// Stand-in for the company's OA server: the supplier (TObject) list the back office's
// Platform/ConvertTobject.ashx reads over plain HTTP, written from that caller.
// GET /TObject/ListAPI.aspx?a=&p={page}&s={size}&keyWord={text} answers "([{"tojid":1001,"toname":"..."},...])",
// the suppliers (suppliers.json beside the seed) whose name holds keyWord, one page of them.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace OAServer
{
    static partial class Program
    {
        static void AddSuppliers(int port, string seed)
        {
            JArray suppliers = JArray.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(seed)), "suppliers.json")));
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/TObject/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    try
                    {
                        var q = ctx.Request.QueryString;
                        if (!ctx.Request.Url.AbsolutePath.Equals("/TObject/ListAPI.aspx", StringComparison.OrdinalIgnoreCase))
                        {
                            Reply(ctx, 404, "text/plain", "not found");
                            continue;
                        }
                        int page, size;
                        if (!int.TryParse(q["p"], out page) || page < 1) page = 1;
                        if (!int.TryParse(q["s"], out size) || size < 1) size = 20;
                        string key = q["keyWord"] ?? "";
                        var list = suppliers.Where(s => ((string)s["toname"]).Contains(key)).Skip((page - 1) * size).Take(size);
                        Reply(ctx, 200, "text/javascript; charset=utf-8", "(" + new JArray(list).ToString(Formatting.None) + ")");
                    }
                    catch (Exception ex) { Console.WriteLine(ex); try { ctx.Response.Abort(); } catch { } }
                }
            }) { IsBackground = true }.Start();
        }
    }
}
