// Stand-in for the carriers' servers (FedEx, UPS, ABF) and the report server: one HttpListener
// that answers each carrier on its own path, computing every answer from the request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace CarrierServices
{
    /// <summary>
    /// A request the stand-in received: its path, query and body, kept for tests to read.
    /// </summary>
    public class ReceivedRequest
    {
        public string Path;
        public string Query;
        public string Body;
    }

    public class CarrierServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly FedExService fedEx = new FedExService();
        private readonly UpsService ups = new UpsService();
        private readonly AbfService abf = new AbfService();
        private readonly ReportService reports = new ReportService();

        public List<ReceivedRequest> Received = new List<ReceivedRequest>();

        /// <summary>The prefix the server listens on, for example http://127.0.0.1:8088/.</summary>
        public string Prefix { get; private set; }

        public CarrierServer(string prefix)
        {
            Prefix = prefix.EndsWith("/") ? prefix : prefix + "/";
            listener.Prefixes.Add(Prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(state => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            try
            {
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                string path = context.Request.Url.AbsolutePath;
                lock (Received)
                    Received.Add(new ReceivedRequest { Path = path, Query = context.Request.Url.Query, Body = body });

                // One listener answers every carrier and the report server by path prefix, whereas
                // the real services each run on their own hosts and endpoints.
                if (path.StartsWith("/fedex/"))
                    fedEx.Handle(context, body);
                else if (path.StartsWith("/ups/"))
                    ups.Handle(context, path.Substring("/ups/".Length), body);
                else if (path.StartsWith("/abf/"))
                    abf.Handle(context, Prefix);
                else if (path.StartsWith("/reports/"))
                    reports.Handle(context);
                else
                    Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
            }
            catch (Exception ex)
            {
                Reply(context, 500, "text/plain", Encoding.UTF8.GetBytes(ex.Message));
            }
        }

        public static void Reply(HttpListenerContext context, int status, string contentType, byte[] data)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
