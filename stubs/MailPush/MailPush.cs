// Stand-in for the mail server (SMTP) and the WeChat push service the site talks to.
// It listens only on 127.0.0.1: an SMTP receiver (default port 2525) that writes each message to
// {folder}/mail/N.eml, and an HTTP receiver (default port 8092) that writes each pushed message body
// to {folder}/push/N.json. Usage: mono MailPush.exe folder [smtpPort] [httpPort]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MailPush
{
    public static class Program
    {
        static string folder;
        static int count;

        public static void Main(string[] args)
        {
            folder = args.Length > 0 ? args[0] : "mailpush";
            int smtpPort = args.Length > 1 ? int.Parse(args[1]) : 2525;
            int httpPort = args.Length > 2 ? int.Parse(args[2]) : 8092;
            Directory.CreateDirectory(Path.Combine(folder, "mail"));
            Directory.CreateDirectory(Path.Combine(folder, "push"));
            var smtp = new TcpListener(IPAddress.Loopback, smtpPort);
            smtp.Start();
            new Thread(() => { while (true) { var c = smtp.AcceptTcpClient(); new Thread(() => Smtp(c)).Start(); } }) { IsBackground = true }.Start();
            var http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
            http.Start();
            while (true)
            {
                var ctx = http.GetContext();
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                Save("push", ".json", body);
                ctx.Response.StatusCode = 200;
                ctx.Response.Close();
            }
        }

        static void Save(string kind, string ext, string text)
        {
            int n = Interlocked.Increment(ref count);
            File.WriteAllText(Path.Combine(folder, kind, DateTime.Now.ToString("yyyyMMddHHmmss") + "-" + n + ext), text, Encoding.UTF8);
        }

        // 最简 SMTP 会话：HELO/EHLO、AUTH、MAIL、RCPT、DATA、QUIT
        static void Smtp(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.UTF8);
                var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 127.0.0.1 stand-in SMTP");
                var envelope = new StringBuilder();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Any AUTH is answered 235 without checking the credentials, and each message
                    // is saved to a file instead of being relayed, unlike a real SMTP server,
                    // which verifies logins and delivers mail.
                    string cmd = line.ToUpperInvariant();
                    if (cmd.StartsWith("EHLO")) { writer.WriteLine("250-127.0.0.1"); writer.WriteLine("250 AUTH LOGIN PLAIN"); }
                    else if (cmd.StartsWith("AUTH LOGIN")) { writer.WriteLine("334 VXNlcm5hbWU6"); reader.ReadLine(); writer.WriteLine("334 UGFzc3dvcmQ6"); reader.ReadLine(); writer.WriteLine("235 ok"); }
                    else if (cmd.StartsWith("AUTH")) writer.WriteLine("235 ok");
                    else if (cmd.StartsWith("MAIL") || cmd.StartsWith("RCPT")) { envelope.AppendLine("X-Envelope: " + line); writer.WriteLine("250 ok"); }
                    else if (cmd.StartsWith("DATA"))
                    {
                        writer.WriteLine("354 end with .");
                        var data = new StringBuilder(envelope.ToString());
                        while ((line = reader.ReadLine()) != null && line != ".") data.AppendLine(line.StartsWith("..") ? line.Substring(1) : line);
                        Save("mail", ".eml", data.ToString());
                        envelope.Clear();
                        writer.WriteLine("250 queued");
                    }
                    else if (cmd.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                    else writer.WriteLine("250 ok");
                }
            }
        }
    }
}
