/*
 * Wraps HttpWebRequest to run blocking HTTP calls: an authentication POST, file downloads that can
 * resume, string, XML-object and byte downloads, and file uploads. Each entry point calls
 * ClearData first, then CreateWebRequest, then a worker that does the request and reads the
 * response. The current request and an abort flag are shared per instance, so AbortAsync can
 * cancel the call in progress. The static AuthenticationCookie is shared by all instances. It is
 * sent on every request and cleared whenever a request fails.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mime;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;

namespace Brimeto.Connect.Maps
{
    /// <summary>
    /// web client
    /// </summary>
    public class TFWebClient
    {
        /// <summary>
        /// Lock object so that AbortAsync and the code that replaces _request never see a half-set
        /// request reference.
        /// </summary>
        private readonly object _guardRequestCall = new object();
        /// <summary>
        /// Set by AbortAsync and reset by ClearData. The workers check it before starting and
        /// between buffer reads, so an abort stops a transfer at the next 4096-unit chunk.
        /// </summary>
        private bool _isAborted;
        /// <summary>
        /// Holds the request most recently built by CreateWebRequest, so AbortAsync can cancel it
        /// and UploadResponse can read the response of the request it wrote to.
        /// </summary>
        private HttpWebRequest _request;
        private const string jpeg = ".JPEG";
        private const string jpg = ".JPG";
        private const string gif = ".GIF";
        private const string tif = ".TIF";
        private const string png = ".PNG";
        private const string bmp = ".BMP";
        private const string jpegMIMEType = "image/jpeg";
        private const string jpgMIMEType = "image/jpg";
        private const string gifMIMEType = "image/gif";
        private const string tifMIMEType = "image/tif";
        private const string pngMIMEType = "image/png";
        private const string bmpMIMEType = "image/bmp";
        private const string binaryMIMEType = "application/octet-stream";
        /// <summary>
        /// Status codes accepted by HandleResponseStatusCode. PartialContent is included so a
        /// resumed download, which gets a 206 reply to its Range header, is treated as success.
        /// </summary>
        private static readonly List<HttpStatusCode> SUCCESS_RESPONSE_CODES = new List<HttpStatusCode>
        {
            HttpStatusCode.Created,
            HttpStatusCode.Accepted,
            HttpStatusCode.OK,
            HttpStatusCode.NoContent,
            HttpStatusCode.NonAuthoritativeInformation,
            HttpStatusCode.PartialContent,
            HttpStatusCode.ResetContent
        };
        /// <summary>
        /// When this is non-empty, CreateWebRequest sends it as the SystemInfo header, but only if
        /// the caller asks for it.
        /// </summary>
        private static string _customRequestorDataHeader;

        public event EventHandler<AsyncCompletedEventArgs> DownloadFileCompleted;

        public event EventHandler<AsyncCompletedEventArgs> DownloadStringCompleted;

        public event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressChanged;

        public event EventHandler<AsyncCompletedEventArgs> UploadFileCompleted;

        public event EventHandler<UploadProgressChangedEventArgs> UploadProgressChanged;

        /// <summary>
        /// authentication cookie
        /// </summary>
        public static string AuthenticationCookie { get; set; }

        /// <summary>
        /// get is authentication cookie is valid
        /// </summary>
        public static bool IsAuthenticationCookieValid
        {
            // Only checks that a cookie string is present. The server decides whether the cookie
            // is still accepted.
            get { return !string.IsNullOrEmpty(AuthenticationCookie); }
        }

        /// <summary>
        /// Sends an empty POST carrying the current cookie so the server can check it. Without a
        /// cookie there is nothing to send, so the method returns at once.
        /// </summary>
        internal void Authenticate(Uri uri)
        {
            if (!IsAuthenticationCookieValid)
            {
                return;
            }
            ClearData();
            try
            {
                var request = CreateWebRequest(uri, true);
                request.Method = "POST";
                request.AllowWriteStreamBuffering = true;
                request.Accept = MediaTypeNames.Application.Xml;
                request.ContentType = MediaTypeNames.Application.Xml;
                request.ContentLength = 0;
                // The request stream of a POST has to be opened and closed before GetResponse,
                // even when the body is zero bytes.
                var stream = request.GetRequestStream();
                stream.Close();

                // _request is the same object as request, because CreateWebRequest stores and
                // returns the same instance.
                var response = (_request.GetResponse() as HttpWebResponse);
                try
                {
                    // HttpWebRequest.GetResponse already throws WebException for 4xx and 5xx
                    // replies, so this check catches the remaining non-success codes, such as 3xx.
                    HandleResponseStatusCode(response.StatusCode);
                }
                finally
                {
                    response?.Dispose();
                }
            }
            catch
            {
                // Runs only when the call throws, so after a failed attempt the shared static
                // cookie is empty and IsAuthenticationCookieValid returns false for every
                // instance.
                AuthenticationCookie = null;
                throw;
            }
        }

        /// <summary>
        /// Starts a fresh download. The body goes to destFile plus "_dl", and that file is renamed
        /// to destFile only when the download finishes without an abort.
        /// </summary>
        internal void DownloadFileCallback(Uri uri, string destFile)
        {
            string temp = null;
            ClearData();
            temp = destFile + "_dl";

            // Removes any leftover partial file, because a fresh download must not build on an
            // older one. File.Delete does not throw when the file does not exist.
            File.Delete(temp);
            DownloadFile(CreateWebRequest(uri), destFile, temp);
        }

        /// <summary>
        /// Resume overload: keeps the existing "_dl" file so that the bytes from startposition
        /// onward can be appended to it.
        /// </summary>
        internal void DownloadFileCallback(Uri uri, string destFile, long startposition)
        {
            string temp = destFile + "_dl";
            ClearData();
            DownloadFile(CreateWebRequest(uri), destFile, temp, startposition);
        }

        internal string DownloadString(Uri uri)
        {
            return DownloadString(uri, default(TimeSpan?));
        }

        internal string DownloadString(Uri uri, TimeSpan? timeout)
        {
            ClearData();
            return AsyncDownloadString(CreateWebRequest(uri), timeout);
        }

        /// <summary>
        /// Fetches the response as XML and deserializes it into T with XmlSerializer.
        /// </summary>
        internal T Download<T>(Uri uri)
        {
            return Download<T>(uri, default(TimeSpan?));
        }
        internal T Download<T>(Uri uri, TimeSpan? timeout)
        {
            ClearData();
            return AsyncDownload<T>(CreateWebRequest(uri), timeout);
        }

        internal byte[] DownloadData(Uri uri, TimeSpan? timeout)
        {
            ClearData();
            return AsyncDownloadData(CreateWebRequest(uri), timeout);
        }

        /// <summary>
        /// Takes an extension, not a full path, and compares it without regard to case. For
        /// example, ".jpg" becomes ".JPG" and maps to "image/jpg". ".txt", or an empty extension,
        /// falls back to application/octet-stream.
        /// </summary>
        private string GetMimeType(string filePath)
        {
            string exten = filePath.ToUpper();
            string mimetype;

            if (exten == bmp) mimetype = bmpMIMEType;
            else if (exten == gif) mimetype = gifMIMEType;
            else if (exten == jpeg) mimetype = jpegMIMEType;
            else if (exten == png) mimetype = pngMIMEType;
            else if (exten == jpg) mimetype = jpgMIMEType;
            else if (exten == tif) mimetype = tifMIMEType;
            else mimetype = binaryMIMEType;

            return mimetype;
        }

        /// <summary>
        /// Uploads a local file to a server
        /// </summary>
        /// <param name="uri">the Uri of the server target</param>
        /// <param name="method">the http request method to be used</param>
        /// <param name="filePath">the local file to be uploaded</param>
        /// <param name="addRequestHeaders">a flag to indicate whether to add a request header</param>
        public string UploadFile(Uri uri, string method, string filePath, bool addRequestHeaders)
        {
            // Resets the abort flag and the old request, so an abort of an earlier call does not
            // cancel this upload.
            ClearData();
            // Passing true adds the authentication cookie. The HTTP method comes from the caller,
            // and no SystemInfo header is added.
            var request = CreateWebRequest(uri, true, false, method);

            if (addRequestHeaders)
            {
                request.AllowWriteStreamBuffering = true;
                request.ContentType = GetMimeType(Path.GetExtension(filePath));

                // To set the Accept header, and indeed any other reserved header, 
                // we must use the WebRequest class's corresponding property.
                request.Accept = "application/xml";
            }

            return UploadResponse(request, filePath);
        }

        /// <summary>
        /// The flag is set before the lock is taken, so a worker that has not started yet sees it
        /// even if no request exists to abort.
        /// </summary>
        internal void AbortAsync()
        {
            _isAborted = true;
            lock (_guardRequestCall)
            {
                // Aborting makes a pending GetResponse or stream read throw WebException. That
                // exception then flows into the worker's catch block and clears the cookie.
                _request?.Abort();
            }
        }
        /// <summary>
        /// Must run before each new request. Otherwise a previous abort would make the next worker
        /// return at once with an empty or default result.
        /// </summary>
        private void ClearData()
        {
            lock (_guardRequestCall)
            {
                _request = null;
            }
            _isAborted = false;
        }

        /// <summary>
        /// Creates the request and stores it in _request under the lock, so AbortAsync can reach
        /// it. The cookie is added only when allowAutoRedirect is true.
        /// </summary>
        private HttpWebRequest CreateWebRequest(Uri uri, bool allowAutoRedirect = true, bool addRequestorDataHeader = false, string method = null)
        {
            // Create a Web request for that URL.
            lock (_guardRequestCall)
            {
                _request = (HttpWebRequest)WebRequest.Create(uri);
                if (allowAutoRedirect)
                {
                    _request.AllowAutoRedirect = allowAutoRedirect;
                    SetAuthenticationCookie(_request);
                }
                if (addRequestorDataHeader && !string.IsNullOrEmpty(_customRequestorDataHeader))
                    _request.Headers.Add("SystemInfo", _customRequestorDataHeader);
                if (!string.IsNullOrEmpty(method))
                    _request.Method = method;
            }
            return _request;
        }

        /// <summary>
        /// set authentication cookie
        /// </summary>
        /// <param name="request"></param>
        public static void SetAuthenticationCookie(WebRequest request)
        {
            // Public so that requests built outside this class can carry the same shared cookie.
            // Nothing is added when no cookie is set.
            if (IsAuthenticationCookieValid)
                request.Headers.Add(HttpRequestHeader.Cookie, AuthenticationCookie);
        }

        #region for downloading
        /// <summary>
        /// Streams the response body into temp, or into destination when temp is null, and then
        /// moves temp onto destination. Any exception clears the shared cookie and is rethrown.
        /// </summary>
        internal void DownloadFile(HttpWebRequest request, string destination, string temp, long position = 0L)
        {
            if (_isAborted)
            {
                return;
            }

            try
            {
                // A Range header is only sent for a non-zero position; the matching
                // FileMode.Append below is used only when the server honours it, and PartialContent is
                // in the success list for that reply.
                if (position != 0L)
                    request.AddRange(position);
                var response = (request.GetResponse());
                try
                {
                    HandleResponseStatusCode((response as HttpWebResponse).StatusCode);
                    // Example: for a resume at position 5000 with a 206 reply, the file is opened
                    // for Append. If the server ignores the range and sends 200 with the full
                    // body, Create truncates the file so that data is not written twice.
                    FileMode fileMode = (position != 0L && (response as HttpWebResponse).StatusCode == HttpStatusCode.PartialContent) ? FileMode.Append : FileMode.Create;
                    byte[] buffer = new byte[4096];
                    int bytesRead;

                    long totalLength = response.ContentLength; // 0 ContentLength, <0 chunked

                    using (var fileStream = new BinaryWriter(new FileStream(temp ?? destination, fileMode)))
                    using (var responseStream = new BinaryReader(response.GetResponseStream()))
                    {
                        long totalBytesRead = 0;

                        // The loop ends at end of stream or on abort. After an abort, the bytes
                        // written so far stay in the temp file, so a later resume can continue
                        // them.
                        while (!_isAborted)
                        {
                            bytesRead = responseStream.Read(buffer, 0, buffer.Length);
                            totalBytesRead += bytesRead;
                            if (bytesRead > 0)
                            {
                                fileStream.Write(buffer, 0, bytesRead);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    response?.Dispose();
                }

                // Called after the using blocks have closed the file, because File.Move needs the
                // temp file to be closed.
                FinishFileDownload(destination, temp);
            }
            catch (System.Exception error)
            {
                ResetAuthentication(error);
                throw;
            }
        }

        /// <summary>
        /// Skipped after an abort, so a partial download is never moved onto destination.
        /// </summary>
        private void FinishFileDownload(string destination, string temp)
        {
            if (!_isAborted)
            {
                //if we have temp file then rename it
                if (temp != null)
                {
                    // File.Move throws if destination already exists, so any existing file is
                    // removed first.
                    File.Delete(destination);
                    File.Move(temp, destination);
                }
            }
        }

        /// <summary>
        /// Returns default(T) without any network call when the call was already aborted. Otherwise
        /// it checks the status, deserializes the whole body, and clears the cookie on any error.
        /// </summary>
        internal T AsyncDownload<T>(HttpWebRequest request, TimeSpan? timeout)
        {
            T result;
            if (_isAborted)
            {
                result = default(T);
                return result;
            }

            try
            {
                request.Accept = "application/xml";
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                try
                {
                    HandleResponseStatusCode(response.StatusCode);
                    long totalLength = response.ContentLength;
                    var serializer = new XmlSerializer(typeof(T));
                    using (var stream = response.GetResponseStream())
                    {
                        // Deserialize throws InvalidOperationException on XML that does not match
                        // T. The catch block below then clears the cookie.
                        result = (T)serializer.Deserialize(stream);
                    }
                }
                finally
                {
                    response?.Dispose();
                }
            }
            catch (System.Exception error)
            {
                ResetAuthentication(error);
                throw;
            }

            return result;
        }

        /// <summary>
        /// Clears the shared cookie for every instance whatever the error was. After any failed
        /// request, later requests go out without a cookie until AuthenticationCookie is set again.
        /// </summary>
        private void ResetAuthentication(System.Exception error)
        {
            AuthenticationCookie = null;
        }

        /// <summary>
        /// Returns an empty string without any network call when already aborted. Otherwise it
        /// returns the UTF-8 text of the response.
        /// </summary>
        internal string AsyncDownloadString(HttpWebRequest request, TimeSpan? timeout)
        {
            string result = "";
            if (_isAborted)
            {
                return string.Empty;
            }

            try
            {
                request.Accept = "application/xml";
                result = GetFormattedOutput(request);
                HandleResponseString(null, result);
            }
            catch (System.Exception error)
            {
                ResetAuthentication(error);
                HandleResponseString(error, string.Empty);
                throw;
            }

            return result;
        }

        internal void HandleResponseString(System.Exception e, string result)
        {
        }

        /// <summary>
        /// Returns null without any network call when already aborted. Otherwise it returns the
        /// whole response body as bytes.
        /// </summary>
        internal byte[] AsyncDownloadData(HttpWebRequest request, TimeSpan? timeout)
        {
            HttpWebResponse response = null;
            if (_isAborted)
            {
                return null;
            }

            try
            {
                response = request.GetResponse() as HttpWebResponse;
                try
                {
                    HandleResponseStatusCode(response.StatusCode);
                    long totalLength = response.ContentLength;
                    using (BinaryReader reader = new BinaryReader(response.GetResponseStream()))
                    {
                        byte[] body;
                        // A known length is read in one call. For example, ContentLength 1024
                        // reads 1024 bytes and 0 gives an empty array. An unknown length of -1, as
                        // with chunked replies, is copied through a MemoryStream until end of
                        // stream.
                        if (totalLength >= 0)
                        {
                            body = reader.ReadBytes((int)totalLength);
                        }
                        else
                        {
                            using (var memoryStream = new MemoryStream())
                            {
                                reader.BaseStream.CopyTo(memoryStream);
                                body = memoryStream.ToArray();
                            }
                        }
                        HandleResponseBytes(null);
                        return body;
                    }
                }
                finally
                {
                    response?.Dispose();
                }
            }
            catch (System.Exception error)
            {
                ResetAuthentication(error);
                HandleResponseBytes(error);
                throw;
            }
        }

        internal void HandleResponseBytes(System.Exception e)
        {
        }

        #endregion

        #region for uploading

        /// <summary>
        /// Writes the file to the request stream in 4096-byte chunks, then reads the response as
        /// text.
        /// </summary>
        internal string UploadResponse(HttpWebRequest request, string filePath)
        {
            if (_isAborted)
            {
                return string.Empty;
            }

            try
            {
                long contentLength = (new FileInfo(filePath)).Length;
                Stream httpStream = request.GetRequestStream();

                var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                BinaryWriter requestWriter = new BinaryWriter(httpStream);
                byte[] buffer = new byte[4096];
                int bytesRead;
                try
                {
                    using (var fileReader = new BinaryReader(fileStream))
                    {
                        // An abort stops the copy between chunks. The request is then completed
                        // with a partial body.
                        while (_isAborted == false && (bytesRead = fileReader.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            requestWriter.Write(buffer, 0, bytesRead);
                        }
                    }
                }
                finally
                {
                    // Disposing the writer closes the request stream, which has to happen before
                    // GetResponse is called below.
                    requestWriter?.Dispose();
                }
                // this._request is the request that UploadFile built through CreateWebRequest and
                // passed in. It is the same object whose stream was just written.
                var result = GetFormattedOutput(this._request);
                FinishUploadingResponse(null);
                return result;
            }
            catch (System.Exception error)
            {
                ResetAuthentication(error);
                FinishUploadingResponse(error);
                throw;
            }
        }

        internal void FinishUploadingResponse(System.Exception e)
        {
        }

        /// <summary>
        /// Shared by the string download and the upload. It checks the status and decodes the body
        /// as UTF-8 in chunks of 4096 characters.
        /// </summary>
        private string GetFormattedOutput(WebRequest request)
        {
            var response = request.GetResponse() as HttpWebResponse;
            try
            {
                HandleResponseStatusCode(response.StatusCode);
                var contentLength = response.ContentLength;
                var stream = response.GetResponseStream();
                StringBuilder data = new StringBuilder();
                using (StreamReader datareader = new StreamReader(stream, Encoding.UTF8))
                {
                    var buffer = new char[4096];
                    int bytesRead, total = 0;
                    // On abort, the text read so far is returned instead of throwing.
                    while (!_isAborted && (bytesRead = datareader.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        data.Append(new String(buffer, 0, bytesRead));
                        total += bytesRead;
                    }
                }
                return data.ToString();
            }
            finally
            {
                response?.Dispose();
            }
        }

        /// <summary>
        /// Any status that is not in SUCCESS_RESPONSE_CODES throws a plain Exception that names the
        /// code. Callers rethrow it after clearing the cookie.
        /// </summary>
        private void HandleResponseStatusCode(HttpStatusCode statusCode)
        {
            if (!SUCCESS_RESPONSE_CODES.Contains(statusCode))
            {
                throw new Exception(string.Format("Upload failed with {0} response code", statusCode));
            }
        }

        #endregion

    }
}
