// Stand-in for the front end of Mono's XSP web server (xsp4). Debian's xsp4 4.2 does not start on
// Mono 6.8: its TLS options name Mono.Security.Protocol.Tls types that Mono 6 no longer ships, so it
// ends in a TypeLoadException before listening. This program does what that front end does for plain
// HTTP: it takes xsp4's --root, --port, --address and --nonstop (the port, as in xsp4, else the
// MonoServerPort application setting, else 9000), makes the ASP.NET application domain
// of the root folder (System.Web.Hosting.ApplicationHost, as XSP does) and hands each request to
// System.Web's HttpRuntime, which reads the folder's Web.config and Global.asax. No TLS.
// The application domain loads this program from MONO_PATH, so start it with its folder there.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Mono.WebServer.StandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string root = ".", address = "0.0.0.0";
            int port = int.Parse(System.Configuration.ConfigurationManager.AppSettings["MonoServerPort"] ?? "9000");
            bool nonstop = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--root": root = args[++i]; break;
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--address": address = args[++i]; break;
                    case "--nonstop": nonstop = true; break;
                    default: Console.Error.WriteLine("Unknown option: " + args[i]); return 1;
                }
            }
            root = Path.GetFullPath(root);
            var host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", root);
            host.Listen(address, port);
            Console.WriteLine("Listening on address: {0}", address);
            Console.WriteLine("Root directory: {0}", root);
            Console.WriteLine("Listening on port: {0}", port);
            if (nonstop)
                Thread.Sleep(Timeout.Infinite);
            Console.WriteLine("Hit Return to stop the server.");
            Console.ReadLine();
            return 0;
        }
    }

    /// <summary>Lives in the application's domain; takes the requests and runs them there.</summary>
    public sealed class Host : MarshalByRefObject
    {
        private HttpListener _listener;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Listen(string address, int port)
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add(string.Format("http://{0}:{1}/", address == "0.0.0.0" ? "*" : address, port));
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context = _listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => HttpRuntime.ProcessRequest(new Request(context)));
                }
            }) { IsBackground = true }.Start();
        }
    }

    /// <summary>One HTTP request as System.Web reads it and its response as System.Web writes it.</summary>
    internal sealed class Request : SimpleWorkerRequest
    {
        private readonly HttpListenerContext _context;
        private readonly byte[] _body;

        public Request(HttpListenerContext context)
            : base(context.Request.Url.AbsolutePath.TrimStart('/'), context.Request.Url.Query.TrimStart('?'), TextWriter.Null)
        {
            _context = context;
            using (var body = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(body);
                _body = body.ToArray();
            }
        }

        public override string GetHttpVerbName() { return _context.Request.HttpMethod; }
        public override string GetHttpVersion() { return "HTTP/" + _context.Request.ProtocolVersion; }
        public override string GetRawUrl() { return _context.Request.RawUrl; }
        public override string GetUriPath() { return _context.Request.Url.AbsolutePath; }
        public override string GetRemoteAddress() { return _context.Request.RemoteEndPoint.Address.ToString(); }
        public override int GetRemotePort() { return _context.Request.RemoteEndPoint.Port; }
        public override string GetLocalAddress() { return _context.Request.LocalEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return _context.Request.LocalEndPoint.Port; }
        public override string GetServerName() { return _context.Request.Url.Host; }
        public override string GetKnownRequestHeader(int index) { return _context.Request.Headers[GetKnownRequestHeaderName(index)]; }
        public override string GetUnknownRequestHeader(string name) { return _context.Request.Headers[name]; }

        public override string[][] GetUnknownRequestHeaders()
        {
            return _context.Request.Headers.AllKeys.Where(name => GetKnownRequestHeaderIndex(name) < 0)
                .Select(name => new[] { name, _context.Request.Headers[name] }).ToArray();
        }

        public override byte[] GetPreloadedEntityBody() { return _body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            _context.Response.StatusCode = statusCode;
            _context.Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            if (string.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase))
                _context.Response.ContentLength64 = long.Parse(value);
            else if (string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase))
                _context.Response.ContentType = value;
            else if (!string.Equals(name, "Transfer-Encoding", StringComparison.OrdinalIgnoreCase) && !string.Equals(name, "Connection", StringComparison.OrdinalIgnoreCase))
                _context.Response.AppendHeader(name, value);
        }

        public override void SendResponseFromMemory(byte[] data, int length) { _context.Response.OutputStream.Write(data, 0, length); }
        public override void FlushResponse(bool finalFlush) { _context.Response.OutputStream.Flush(); }
        public override void EndOfRequest() { _context.Response.Close(); }
    }
}
