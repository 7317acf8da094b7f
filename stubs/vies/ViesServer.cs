// Stand-in for the EU VIES VAT number service (its REST form), which cannot be reached here.
// It answers GET <prefix>ms/<country>/vat/<number> with {"isValid": true|false}, from a register
// file holding one full VAT number (country letters + number) per line.
// Start: mono vies.exe [register file] [port]   (defaults: register.txt beside the exe, 8790)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Vies
{
    public class ViesServer : IDisposable
    {
        private readonly HashSet<string> register;
        private readonly HttpListener listener = new HttpListener();

        public string Url { get; }

        public ViesServer(string registerFile, int port)
        {
            register = new HashSet<string>(File.ReadAllLines(registerFile).Select(l => l.Trim().ToUpper()).Where(l => l.Length > 0));
            Url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                Match m = Regex.Match(context.Request.Url.AbsolutePath, "/ms/([A-Za-z]{2})/vat/([^/]+)$");
                if (m.Success)
                {
                    string country = m.Groups[1].Value.ToUpper();
                    string number = Uri.UnescapeDataString(m.Groups[2].Value).ToUpper();
                    bool valid = register.Contains(country + number);
                    // The body holds only country, number and validity, while the VIES service
                    // also returns the request date, name and address.
                    byte[] body = Encoding.UTF8.GetBytes($"{{\"countryCode\": \"{country}\", \"vatNumber\": \"{number}\", \"isValid\": {(valid ? "true" : "false")}}}");
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                else
                    context.Response.StatusCode = 404;
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            string registerFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "register.txt");
            int port = args.Length > 1 ? int.Parse(args[1]) : 8790;
            using (ViesServer server = new ViesServer(registerFile, port))
            {
                Console.WriteLine("VIES stand-in on " + server.Url + " (Ctrl+C to stop)");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
