/*
 * Runs an HttpListener on a loopback port and turns each incoming request into a Request record.
 * The record is queued for the test to inspect and passed to the handler given at construction,
 * and the Response that handler returns is written back. Serve accepts connections in a loop until
 * the listener closes and hands each one to Answer on its own task, so handlers can run
 * concurrently and must guard any state they share. A handler exception becomes a 500 reply
 * carrying its message as plain text.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Solvarix.Tests.Cloud
{
    /// <summary>
    /// A small HTTP server on 127.0.0.1 and a free port, standing in for a cloud service: each
    /// request is recorded and answered by the test's handler.
    /// </summary>
    internal sealed class LocalHttpServer : IDisposable
    {
        public sealed class Request
        {
            public string Method;
            public string PathAndQuery;
            public NameValueCollection Headers;
            public byte[] BodyBytes;
            /// <summary>
            /// Decoded as UTF-8 on every access.
            /// </summary>
            public string Body => Encoding.UTF8.GetString(BodyBytes);
            /// <summary>
            /// RawUrl is relative, so a placeholder host is put in front for Uri to parse it; a
            /// missing parameter gives null, and values come back decoded.
            /// </summary>
            public string Query(string name) => System.Web.HttpUtility.ParseQueryString(new Uri("http://x" + PathAndQuery).Query)[name];
            /// <summary>
            /// The path stays percent-encoded as sent, because RawUrl is not decoded, so tests
            /// compare the escaped form.
            /// </summary>
            public string Path => PathAndQuery.Split('?')[0];
        }

        public sealed class Response
        {
            public int Status = 200;
            public string Body;
            /// <summary>
            /// BodyBytes takes precedence over Body; with neither, no body and no content type are
            /// written, as for a 204 reply.
            /// </summary>
            public byte[] BodyBytes;
            public string ContentType = "application/json";
            public Dictionary<string, string> Headers = new Dictionary<string, string>();

            public static Response Json(string body, int status = 200) => new Response { Body = body, Status = status };
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly Func<Request, Response> handler;
        private readonly ConcurrentQueue<Request> requests = new ConcurrentQueue<Request>();

        public LocalHttpServer(Func<Request, Response> handler)
        {
            this.handler = handler;
            // Port 0 lets the system pick a free port, and the probe is stopped at once so the
            // listener can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUri = new Uri($"http://127.0.0.1:{port}/");
            listener.Prefixes.Add(BaseUri.ToString());
            listener.Start();
            // Not awaited; it runs until the listener is closed.
            Task.Run(Serve);
        }

        public Uri BaseUri { get; }

        public Request[] Requests => requests.ToArray();

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Throws once the listener is closed, which ends the loop.
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return;
                }

                // Not awaited, so a slow handler does not hold up the next accept.
                _ = Task.Run(() => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var body = new MemoryStream();
            context.Request.InputStream.CopyTo(body);
            var request = new Request
            {
                Method = context.Request.HttpMethod,
                PathAndQuery = context.Request.RawUrl,
                Headers = context.Request.Headers,
                BodyBytes = body.ToArray(),
            };
            // Recorded before the handler runs, so requests that fail still appear in Requests, in
            // the order they were queued.
            requests.Enqueue(request);

            Response response;
            try
            {
                response = handler(request);
            }
            catch (Exception e)
            {
                response = new Response { Status = 500, Body = e.Message, ContentType = "text/plain" };
            }

            context.Response.StatusCode = response.Status;
            foreach (var header in response.Headers)
            {
                context.Response.Headers[header.Key] = header.Value;
            }

            if (response.Body != null || response.BodyBytes != null)
            {
                var bytes = response.BodyBytes ?? Encoding.UTF8.GetBytes(response.Body);
                context.Response.ContentType = response.ContentType;
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }

            // Closing ends the response even when no body was written.
            context.Response.Close();
        }

        public void Dispose()
        {
            // Close stops the listener too; a Stop before it made Close bind the port again to release it, which
            // failed once another server had taken the freed port.
            listener.Close();
        }
    }
}
