/*
 * Moves images between local files and HTTP endpoints for ConnectMaps, and turns failed REST
 * responses into a diagnostics entry plus a red notification. DownloadImage fetches a URL and uses
 * GetBoundary to decide whether the body is written raw or passed through MultipartParser first.
 * UploadImage posts a local file as multipart form data and reports a non-success status through
 * the same diagnostics and notifications members that ReturnResponse uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using Newtonsoft.Json;

using RestSharp;


using Brimeto.Connect.Maps.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;


using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Connect.Maps
{
    public partial class ConnectMaps : IConnectMaps
    {
        private T ReturnResponse<T>(IRestResponse actualResponse, T currentResponse)
        {
            // The value passes through only when it is non-default and the call succeeded. A 200
            // whose result is still default counts as a failure too, so a successful call can
            // still raise a report.
            if (Equals(currentResponse, default(T)) || !actualResponse.IsSuccessful)
            {
                // A 204 with a default result is treated as an expected empty answer, so it
                // returns default without any report. A 500 with description "Internal Server
                // Error" logs and notifies with that text.
                if (!actualResponse.StatusCode.Equals(HttpStatusCode.NoContent))
                {
                    // When the server sends no status description, the message names the requested
                    // type instead.
                    string msg = $"Retrieving data from Connect Maps failed: {typeof(T).Name}";

                    if (!string.IsNullOrEmpty(actualResponse.StatusDescription))
                    {
                        msg = $"Retrieving data from Connect Maps failed: {actualResponse.StatusDescription}";
                    }

                    diagnostics.LaunchpadDiagnostics(msg, actualResponse.Content);

                    notifications.SendSolvarixNotification(msg, ToastType.SolvarixRed);

                    return default;
                }

                return default;
            }

            return currentResponse;
        }

        public async Task<bool> DownloadImage(string url, string destinationFileName)
        {
            try
            {
                       
                using (var httpClient = new HttpClient())
                {
                    HttpResponseMessage response = await httpClient.GetAsync(url);
                    try
                    {
                        // A non-success status throws here, and the inner catch turns that into
                        // false.
                        response.EnsureSuccessStatusCode();
                        if (response.IsSuccessStatusCode && response.Content != null)
                        {
                            var buffer = await response.Content.ReadAsByteArrayAsync();
                            // An empty body leaves the destination untouched and falls through to
                            // the final false.
                            if (buffer.Length > 0)
                            {

                                FileInfo file = new FileInfo(destinationFileName);

                                using (var stream = new MemoryStream(buffer))
                                {
                                    // For example, a header of multipart/form-data; boundary="abc"
                                    // yields abc. A missing content type yields null, so the raw
                                    // bytes are written.
                                    var boundary = GetBoundary(response.Content.Headers.ContentType?.ToString());
                                    if (string.IsNullOrEmpty(boundary))
                                    {
                                        // FileInfo.Create makes a new file or truncates an
                                        // existing one before the copy.
                                        using (var fstream = file.Create())
                                        {
                                            stream.CopyTo(fstream);
                                        }
                                    }
                                    else
                                    {
                                        // For a multipart body the content of its first part is
                                        // written, and any existing file is replaced.
                                        var parser = new MultipartParser(stream, boundary);
                                        File.WriteAllBytes(file.FullName, parser.FileContents);
                                    }
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Read, parse and file-write errors all end as false rather than
                        // propagating.
                        return false;
                    }


                }
            }
            catch (Exception)
            { 
              // Covers failures of GetAsync itself, such as an unreachable host.
              return false;
            }

            return false;
        }

        /// <summary>
        /// The boundary parameter of a multipart content type, without quotes; null when the
        /// content type has none.
        /// </summary>
        private static string GetBoundary(string contentType)
        {
            if (string.IsNullOrEmpty(contentType) || !contentType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            // Example: "multipart/mixed; charset=utf-8; boundary=\"xyz\"" splits into three parts,
            // and the trimmed third matches. Substring leaves "\"xyz\"", which Trim('"') reduces
            // to xyz.
            string boundary = contentType.Split(';')
                .Select(part => part.Trim())
                .FirstOrDefault(part => part.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase));
            return boundary?.Substring("boundary=".Length).Trim('"');
        }

        public async Task<bool> UploadImage(string imageFileName, string url)
        {
            bool returnValue = default;

            try
            {
                FileInfo fileInfo = new FileInfo(imageFileName);
                // A missing file returns false quietly, with no diagnostics or notification.
                if (!fileInfo.Exists)
                {
                    return returnValue;
                }

                var content = new MultipartFormDataContent();
                var bytes = await File.ReadAllBytesAsync(imageFileName);
                // The quotes inside the name argument close the name parameter early and add
                // filename="image.jpg". The part therefore advertises that name whatever
                // imageFileName is.
                content.Add(new ByteArrayContent(bytes), "image\"; filename=\"image.jpg", "image");
                using(var client = new HttpClient())
                {
                    HttpResponseMessage response = await client.PostAsync(url, content);
                    if (!response.IsSuccessStatusCode)
                    {
                        string responseContent = response.Content != null ? await response.Content.ReadAsStringAsync() : null;
                        // Without a response body, the fallback message names the string type.
                        string msg = $"Upload image from Connect Maps failed: {typeof(string).Name}";

                        if (!string.IsNullOrEmpty(responseContent))
                        {
                            msg = $"Upload image from Connect Maps failed: {responseContent}";

                        }

                        diagnostics.LaunchpadDiagnostics(msg, responseContent);
                        notifications.SendSolvarixNotification(msg, ToastType.SolvarixRed);

                        return returnValue;
                    }
                }
                

                // Reached only after a success status code.
                return true;
            }
            catch (Exception)
            {
                // Unlike DownloadImage, exceptions from reading the file or posting reach the
                // caller, who must handle them.
                throw;
            }
        }
    }
}
