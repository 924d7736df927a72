/*
 * Serves WebDAV from memory so sync tests can run without a real share. The constructor picks a
 * free loopback port, registers the root folder and starts the listener. Serve then accepts
 * contexts in the background and hands each one to Answer on the thread pool. Answer logs the
 * request, rejects any Authorization header other than the expected one, and dispatches on the
 * HTTP method. Files, Folders and Modified are concurrent dictionaries keyed by unescaped path,
 * shared between test code and handler threads; folder keys end in a slash. Tests can seed Files
 * directly and make listings fail through FailingListings.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Solvarix.Tests.CloudSync
{
    /// <summary>
    /// A small WebDAV server on 127.0.0.1 keeping its files in memory: OPTIONS, PROPFIND (Depth 1),
    /// GET, PUT, DELETE and MKCOL, each behind the one Basic user it is given.
    /// </summary>
    internal sealed class LocalWebDavServer : IDisposable
    {
        /// <summary>
        /// Every element of a PROPFIND reply is created in this namespace.
        /// </summary>
        private static readonly XNamespace Dav = "DAV:";
        private readonly HttpListener listener = new HttpListener();
        private readonly string authorization;

        public LocalWebDavServer(string user, string password, string root = "/dav/")
        {
            // The header is compared as an exact string, so any other credential, scheme or
            // spacing gets 401.
            authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            // Port 0 makes the OS choose a free port; the probe is stopped at once so HttpListener
            // can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The listener prefix covers the whole host while BaseUri adds the root, so paths
            // outside the root still reach Answer and simply find nothing.
            BaseUri = new Uri($"http://127.0.0.1:{port}{root}");
            // The root has to be in Folders for a PROPFIND on BaseUri to succeed before any MKCOL.
            Folders.TryAdd(root, DateTime.UtcNow);
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Task.Run(Serve);
        }

        public Uri BaseUri { get; }

        /// <summary>The methods OPTIONS answers in its Allow header.</summary>
        public string Allow { get; set; } = "OPTIONS, GET, HEAD, PUT, DELETE, PROPFIND, MKCOL";

        public ConcurrentDictionary<string, byte[]> Files { get; } = new ConcurrentDictionary<string, byte[]>();

        public ConcurrentDictionary<string, DateTime> Folders { get; } = new ConcurrentDictionary<string, DateTime>();

        /// <summary>The time of each file's last PUT; a file put into Files by a test has a fixed earlier one.</summary>
        public ConcurrentDictionary<string, DateTime> Modified { get; } = new ConcurrentDictionary<string, DateTime>();

        public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();

        /// <summary>How many of the next listings of a folder's members (PROPFIND, Depth 1) answer 500.</summary>
        public int FailingListings { get; set; }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // The catch ends the loop once the listener is closed and the pending accept
                    // throws.
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return;
                }

                // Not awaited, so requests are answered concurrently and a slow one does not hold
                // up accepting the next.
                _ = Task.Run(() => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            // Paths are unescaped, so a request for a name containing %20 matches a Files key
            // written with a space.
            var path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            // Logged before the authorization check, so rejected requests show up in Requests as
            // well.
            Requests.Enqueue(request.HttpMethod + " " + path);
            try
            {
                if (request.Headers["Authorization"] != authorization)
                {
                    response.StatusCode = 401;
                    response.AddHeader("WWW-Authenticate", "Basic realm=\"dav\"");
                    // The finally block still closes the response, sending the 401 with its
                    // challenge.
                    return;
                }

                var body = new MemoryStream();
                // The body is read for every method, though only PUT stores it.
                request.InputStream.CopyTo(body);
                switch (request.HttpMethod)
                {
                    case "OPTIONS":
                        response.AddHeader("Allow", Allow);
                        break;
                    case "PROPFIND":
                        // Only Depth 1 listings use up the count. With FailingListings at 2, two
                        // listings answer 500 and the third succeeds, while Depth 0 requests pass
                        // meanwhile.
                        if (FailingListings > 0 && request.Headers["Depth"] == "1")
                        {
                            FailingListings--;
                            response.StatusCode = 500;
                            break;
                        }
                        PropFind(path, request.Headers["Depth"], response);
                        break;
                    case "GET":
                    case "HEAD":
                        // HEAD reports the same status and length as GET but writes no body.
                        if (!Files.TryGetValue(path, out var content))
                        {
                            response.StatusCode = 404;
                            break;
                        }
                        response.ContentLength64 = content.Length;
                        if (request.HttpMethod == "GET") response.OutputStream.Write(content, 0, content.Length);
                        break;
                    case "PUT":
                        // A new path gets 201 and a replaced one 204; stamping Modified makes
                        // later listings show the time of the PUT.
                        response.StatusCode = Files.ContainsKey(path) ? 204 : 201;
                        Files[path] = body.ToArray();
                        Modified[path] = DateTime.UtcNow;
                        break;
                    case "DELETE":
                        // Only files are deleted, so a folder path, never a key in Files, answers
                        // 404.
                        response.StatusCode = Files.TryRemove(path, out _) ? 204 : 404;
                        break;
                    case "MKCOL":
                        // The key gets its trailing slash first, so "/dav/a" and "/dav/a/" count
                        // as one folder; an existing folder answers 405.
                        response.StatusCode = Folders.TryAdd(Folder(path), DateTime.UtcNow) ? 201 : 405;
                        break;
                    default:
                        response.StatusCode = 405;
                        break;
                }
            }
            finally
            {
                response.Close();
            }
        }

        private static string Folder(string path) => path.EndsWith("/") ? path : path + "/";

        private void PropFind(string path, string depth, HttpListenerResponse response)
        {
            var folder = Folder(path);
            var entries = new List<XElement>();
            // A path is looked up as a file first and only then, with its slash added, as a
            // folder.
            if (Files.TryGetValue(path, out var file))
            {
                // A file a test put straight into Files has no Modified entry, so the default
                // value goes to Entry, which substitutes its fixed time.
                entries.Add(Entry(path, file, Modified.GetValueOrDefault(path)));
            }
            else if (Folders.ContainsKey(folder))
            {
                entries.Add(Entry(folder, null, default));
                if (depth != "0")
                {
                    // Only direct children are listed: for "/dav/", "/dav/a/" and "/dav/x.txt"
                    // appear but "/dav/a/b/" does not, and the folder itself is excluded because
                    // it was added above.
                    entries.AddRange(Folders.Keys.Where(f => f != folder && Parent(f) == folder).Select(f => Entry(f, null, default)));
                    entries.AddRange(Files.Where(f => Parent(f.Key) == folder).Select(f => Entry(f.Key, f.Value, Modified.GetValueOrDefault(f.Key))));
                }
            }
            else
            {
                response.StatusCode = 404;
                return;
            }

            // The root declares the D prefix for the DAV: namespace that every child element uses.
            var xml = new XDocument(new XElement(Dav + "multistatus", new XAttribute(XNamespace.Xmlns + "D", "DAV:"), entries));
            var bytes = Encoding.UTF8.GetBytes(xml.ToString());
            // 207 is the Multi-Status code that WebDAV clients expect from PROPFIND.
            response.StatusCode = 207;
            response.ContentType = "application/xml; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Trimming first makes folders work too: "/dav/a/b.txt" gives "/dav/a/", "/dav/a/" gives
        /// "/dav/", and "/" gives an empty string because LastIndexOf returns -1.
        /// </summary>
        private static string Parent(string path)
        {
            var trimmed = path.TrimEnd('/');
            return trimmed.Substring(0, trimmed.LastIndexOf('/') + 1);
        }

        /// <summary>
        /// A null content marks a folder, which gets a collection resource type and no content
        /// length; files report their byte count.
        /// </summary>
        private static XElement Entry(string path, byte[] content, DateTime put)
        {
            // The time in whole seconds, as an HTTP date has it.
            var modified = put == default ? new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc) : put;
            var prop = new XElement(Dav + "prop",
                new XElement(Dav + "getlastmodified", modified.ToString("R", CultureInfo.InvariantCulture)),
                new XElement(Dav + "creationdate", modified.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)),
                content == null ? new XElement(Dav + "resourcetype", new XElement(Dav + "collection")) : new XElement(Dav + "resourcetype"),
                content == null ? null : new XElement(Dav + "getcontentlength", content.Length));
            // The href is escaped again, so a name stored with a space goes out as %20.
            return new XElement(Dav + "response",
                new XElement(Dav + "href", Uri.EscapeUriString(path)),
                new XElement(Dav + "propstat", prop, new XElement(Dav + "status", "HTTP/1.1 200 OK")));
        }

        /// <summary>
        /// Closing also makes the pending accept in Serve throw, which ends its loop.
        /// </summary>
        public void Dispose()
        {
            // Close stops the listener too; a Stop before it made Close bind the port again to release it, which
            // failed once another server had taken the freed port.
            listener.Close();
        }
    }
}
