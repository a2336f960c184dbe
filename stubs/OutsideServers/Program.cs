// Stand-ins for three outside servers the site talks to, written from their callers in this project:
// the car rental JSON API (CarApi.cs), the PriceControl SOAP service (PriceControl.cs) and the weather
// pages WeatherBLL reads (Weather.cs). One HttpListener per server, 127.0.0.1 only; requests are served
// one at a time.
// Usage: mono OutsideServers.exe <seed folder> <run folder> [car port=8093] [price-control port=8094] [weather port=8095]
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace OutsideServers
{
    static partial class Program
    {
        static string seedDir, runDir;
        static readonly object gate = new object();

        static void Main(string[] args)
        {
            seedDir = args.Length > 0 ? args[0] : ".";
            runDir = args.Length > 1 ? args[1] : ".";
            Directory.CreateDirectory(runDir);
            File.Copy(Path.Combine(seedDir, "pricecontrol-data.json"), PriceDataPath, true);
            Serve(args.Length > 2 ? int.Parse(args[2]) : 8093, CarApi);
            Serve(args.Length > 3 ? int.Parse(args[3]) : 8094, PriceControl);
            Serve(args.Length > 4 ? int.Parse(args[4]) : 8095, Weather);
            Thread.Sleep(Timeout.Infinite);
        }

        static void Serve(int port, Action<HttpListenerContext> handler)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            for (int i = 0; ; i++) // a stopped instance may hold the port a little longer
            {
                try { listener.Start(); break; }
                catch (Exception) when (i < 20) { Thread.Sleep(500); listener = new HttpListener(); listener.Prefixes.Add("http://127.0.0.1:" + port + "/"); }
            }
            Console.WriteLine("listening on http://127.0.0.1:" + port + "/");
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    lock (gate)
                    {
                        try { handler(ctx); }
                        catch (Exception ex) { Console.WriteLine(ex); try { ctx.Response.Abort(); } catch { } }
                    }
                }
            }).Start();
        }

        static JObject Load(string name)
        {
            return JObject.Parse(File.ReadAllText(Path.Combine(seedDir, name)));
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
    }
}
