// Stand-in for Independentsoft.Webdav (WebDAV client library, not served): Resource speaks WebDAV
// over HTTP (PROPFIND Depth 1 listing parsed from the multistatus XML, GET download and PUT upload
// with progress events, DELETE, MKCOL, OPTIONS). Like the library it stands in for it runs on
// HttpWebRequest, so failures reach the callers as WebException (NameResolutionFailure,
// ConnectFailure, or ProtocolError with the HttpWebResponse and its status code).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Independentsoft.Webdav
{
    public class Resource
    {
        private static readonly XNamespace Dav = DavProperty.Namespace;
        private const int BufferSize = 64 * 1024;

        private string path;

        public Resource()
        {
        }

        public Resource(WebdavSession session)
        {
            Session = session;
        }

        internal WebdavSession Session { get; set; }

        /// <summary>Base URL that relative paths are resolved against.</summary>
        public string Address { get; set; }

        public bool AllowAutoRedirect { get; set; }

        /// <summary>The path this resource stands at: the one set, else the path part of Address.</summary>
        public string Path
        {
            get
            {
                if (path != null) return path;
                return Uri.TryCreate(Address, UriKind.Absolute, out var uri) && IsHttp(uri) ? Uri.UnescapeDataString(uri.AbsolutePath) : null;
            }
            set { path = value; }
        }

        public event DownloadProgressEventHandler DownloadProgress;

        public event UploadProgressEventHandler UploadProgress;

        /// <summary>Addresses (hrefs) of the members of a collection, the collection itself left out.</summary>
        public virtual string[] List(string address)
        {
            return List(address, new[] { new PropertyName("resourcetype", DavProperty.Namespace) }).Select(info => info.Address).ToArray();
        }

        /// <summary>Members of a collection with the asked properties (PROPFIND, Depth 1).</summary>
        public virtual ResourceInfo[] List(string address, PropertyName[] properties)
        {
            Uri uri = Resolve(address);
            List<ResourceInfo> infos = PropFind(uri, "1", properties);
            string self = TrimSlash(Uri.UnescapeDataString(uri.AbsolutePath));
            return infos.Where(info => TrimSlash(PathOf(info.Address)) != self).ToArray();
        }

        /// <summary>Size in bytes (getcontentlength, else the Content-Length of a HEAD answer).</summary>
        public virtual long GetSize(string address)
        {
            Uri uri = Resolve(address);
            ResourceInfo info = PropFind(uri, "0", new[] { DavProperty.GetContentLength }).FirstOrDefault();
            string value = info?.Properties[DavProperty.GetContentLength]?.Value;
            if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out long size))
                return size;

            HttpWebRequest request = CreateRequest(uri, "HEAD");
            using (HttpWebResponse response = Send(request))
            {
                return response.ContentLength;
            }
        }

        /// <summary>GET of address into filePath; DownloadProgress reports the bytes received so far.</summary>
        public virtual void Download(string address, string filePath)
        {
            HttpWebRequest request = CreateRequest(Resolve(address), "GET");
            using (HttpWebResponse response = Send(request))
            using (Stream input = response.GetResponseStream())
            using (FileStream output = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                byte[] buffer = new byte[BufferSize];
                long received = 0;
                bool reported = false;
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                    received += read;
                    DownloadProgress?.Invoke(this, new DownloadProgressEventArgs(received));
                    reported = true;
                }
                if (!reported)
                    DownloadProgress?.Invoke(this, new DownloadProgressEventArgs(received));
            }
        }

        /// <summary>PUT of the local file filePath to address; UploadProgress reports the bytes sent so far.</summary>
        public virtual void UploadFile(string address, string filePath)
        {
            HttpWebRequest request = CreateRequest(Resolve(address), "PUT");
            using (FileStream input = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                request.ContentType = "application/octet-stream";
                request.ContentLength = input.Length;
                request.AllowWriteStreamBuffering = false;
                using (Stream output = request.GetRequestStream())
                {
                    byte[] buffer = new byte[BufferSize];
                    long sent = 0;
                    bool reported = false;
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        sent += read;
                        UploadProgress?.Invoke(this, new UploadProgressEventArgs(sent));
                        reported = true;
                    }
                    if (!reported)
                        UploadProgress?.Invoke(this, new UploadProgressEventArgs(sent));
                }
            }
            Send(request).Dispose();
        }

        public virtual void Delete(string address)
        {
            Send(CreateRequest(Resolve(address), "DELETE")).Dispose();
        }

        /// <summary>MKCOL: creates the collection at address.</summary>
        public virtual void CreateFolder(string address)
        {
            Send(CreateRequest(Resolve(address), "MKCOL")).Dispose();
        }

        /// <summary>The methods the server allows on address (Allow header of an OPTIONS answer).</summary>
        public virtual string[] GetAllowedMethods(string address)
        {
            HttpWebRequest request = CreateRequest(Resolve(address), "OPTIONS");
            using (HttpWebResponse response = Send(request))
            {
                string allow = response.Headers["Allow"] ?? response.Headers["Public"] ?? string.Empty;
                return allow.Split(',').Select(m => m.Trim()).Where(m => m.Length > 0).ToArray();
            }
        }

        private List<ResourceInfo> PropFind(Uri uri, string depth, PropertyName[] properties)
        {
            XElement prop = new XElement(Dav + "prop");
            foreach (PropertyName name in properties ?? new PropertyName[0])
                prop.Add(new XElement(XNamespace.Get(name.Namespace ?? string.Empty) + name.Name));
            XDocument body = new XDocument(new XDeclaration("1.0", "utf-8", null), new XElement(Dav + "propfind", new XAttribute(XNamespace.Xmlns + "D", DavProperty.Namespace), prop));
            byte[] content = Encoding.UTF8.GetBytes(body.Declaration + body.ToString(SaveOptions.DisableFormatting));

            HttpWebRequest request = CreateRequest(uri, "PROPFIND");
            request.Headers["Depth"] = depth;
            request.ContentType = "text/xml; charset=\"utf-8\"";
            request.ContentLength = content.Length;
            using (Stream output = request.GetRequestStream())
            {
                output.Write(content, 0, content.Length);
            }

            XDocument answer;
            using (HttpWebResponse response = Send(request))
            using (Stream input = response.GetResponseStream())
            {
                answer = XDocument.Load(input);
            }

            List<ResourceInfo> infos = new List<ResourceInfo>();
            foreach (XElement entry in answer.Root?.Elements(Dav + "response") ?? Enumerable.Empty<XElement>())
            {
                string href = (string)entry.Element(Dav + "href");
                if (href == null) continue;
                ResourceInfo info = new ResourceInfo(Uri.UnescapeDataString(href.Trim()));
                foreach (XElement propstat in entry.Elements(Dav + "propstat"))
                {
                    // Only properties the server found (status 2xx) are taken.
                    string status = (string)propstat.Element(Dav + "status");
                    if (status != null && !IsSuccessStatus(status)) continue;
                    foreach (XElement value in propstat.Elements(Dav + "prop").Elements())
                        info.Properties.Add(new Property(new PropertyName(value.Name.LocalName, value.Name.NamespaceName), value.Value));
                }
                infos.Add(info);
            }
            return infos;
        }

        private HttpWebRequest CreateRequest(Uri uri, string method)
        {
            HttpWebRequest request = WebRequest.CreateHttp(uri);
            request.Method = method;
            request.AllowAutoRedirect = AllowAutoRedirect;
            ICredentials credentials = Session?.Credentials;
            if (credentials != null)
            {
                request.Credentials = credentials;
                request.PreAuthenticate = true;
                // Basic credentials go with the first request, so bodies streamed without a
                // buffer need no second round after a challenge.
                NetworkCredential basic = credentials.GetCredential(uri, "Basic");
                if (basic != null && !string.IsNullOrEmpty(basic.UserName))
                {
                    string token = Convert.ToBase64String(Encoding.UTF8.GetBytes(basic.UserName + ":" + basic.Password));
                    request.Headers[HttpRequestHeader.Authorization] = "Basic " + token;
                }
            }
            return request;
        }

        /// <summary>
        /// GetResponse, with a refused or failed connection reported as ConnectFailure (as the
        /// .NET Framework's HttpWebRequest did) rather than as UnknownError.
        /// </summary>
        private static HttpWebResponse Send(HttpWebRequest request)
        {
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Status == WebExceptionStatus.UnknownError && e.InnerException is System.Net.Http.HttpRequestException inner)
            {
                switch (inner.HttpRequestError)
                {
                    case System.Net.Http.HttpRequestError.NameResolutionError:
                        throw new WebException(e.Message, inner, WebExceptionStatus.NameResolutionFailure, null);
                    case System.Net.Http.HttpRequestError.ConnectionError:
                    case System.Net.Http.HttpRequestError.SecureConnectionError:
                        throw new WebException(e.Message, inner, WebExceptionStatus.ConnectFailure, null);
                    default:
                        throw;
                }
            }
        }

        /// <summary>An http(s) URL is taken as it is; any other address is a path below Address.</summary>
        private Uri Resolve(string address)
        {
            if (string.IsNullOrEmpty(address))
            {
                if (Address == null) throw new ArgumentNullException(nameof(address));
                address = Address;
            }
            if (Uri.TryCreate(address, UriKind.Absolute, out Uri absolute) && IsHttp(absolute))
                return absolute;
            if (!Uri.TryCreate(Address, UriKind.Absolute, out Uri baseUri) || !IsHttp(baseUri))
                throw new InvalidOperationException("Address must be an http or https URL to resolve '" + address + "'.");
            if (!baseUri.AbsoluteUri.EndsWith("/"))
                baseUri = new Uri(baseUri.AbsoluteUri + "/");
            return new Uri(baseUri, address);
        }

        private static bool IsHttp(Uri uri)
        {
            return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
        }

        private static bool IsSuccessStatus(string status)
        {
            // "HTTP/1.1 200 OK"
            string[] parts = status.Trim().Split(' ');
            return parts.Length > 1 && parts[1].StartsWith("2", StringComparison.Ordinal);
        }

        private static string PathOf(string href)
        {
            return Uri.TryCreate(href, UriKind.Absolute, out Uri uri) && IsHttp(uri) ? Uri.UnescapeDataString(uri.AbsolutePath) : href;
        }

        private static string TrimSlash(string value)
        {
            return value.Length > 1 ? value.TrimEnd('/') : value;
        }
    }
}
