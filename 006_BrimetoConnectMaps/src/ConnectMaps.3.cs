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

using BrimetoCloud.Authentication.Interfaces;

using Brimeto.Connect.Maps.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;

using FenraLor.Features.API.Layers;
using FenraLor.Features.API.Layers.Templates;
using FenraLor.Features.API.Workspaces;
using FenraLor.Features.API.Workspaces.TreeLayers;
using FenraLor.Features.API.Workspaces.TreeLayers.Templates;
using FenraLor.Features.API.Workspaces.TreeLayers.Templates.Fields;

using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Connect.Maps
{
    public partial class ConnectMaps : IConnectMaps
    {
        private T ReturnResponse<T>(IRestResponse actualResponse, T currentResponse)
        {
            // A default payload is treated as a failure even when the status is successful. A 204
            // No Content response returns default silently, and every other failure is logged and
            // shown as an error toast.
            if (Equals(currentResponse, default(T)) || !actualResponse.IsSuccessful)
            {
                if (!actualResponse.StatusCode.Equals(HttpStatusCode.NoContent))
                {
                    string msg = $"Retrieving data from Connect Maps failed: {typeof(T).Name}";

                    // The HTTP status description replaces the type name in the message whenever
                    // it is present.
                    if (!string.IsNullOrEmpty(actualResponse.StatusDescription))
                    {
                        msg = $"Retrieving data from Connect Maps failed: {actualResponse.StatusDescription}";
                    }

                    m.LaunchpadDiagnostics(msg, actualResponse.Content);

                    n.SendSolvarixNotification(msg, ToastType.Error);

                    return default;
                }

                return default;
            }

            return currentResponse;
        }

        public async Task<byte[]> GetImageData(string projectId, string workspaceId)
        {
            try {
                    
                // Rewrites workspaceId to "{projectId}_{index}" unless it already ends in "_0" and
                // is exactly 12 characters longer than projectId. An id not found among the
                // working sets gets index -1 and becomes "{projectId}_-1".
                if (!(workspaceId.EndsWith("_0") && workspaceId.Length == (projectId.Length + 12)))
                {
                    int wsId = Array.IndexOf(Connect.WorkspaceContext.WorkingSets.Select(x => x.WorkingSetId).ToArray(), workspaceId);

                    workspaceId = string.Format("{0}_" + wsId.ToString(), projectId);
                }

                var url = $"{Environment.GetEnvironmentVariable(LaunchPad.Common.Constants.Constants.ConstantsEnvironment.EWBASE_URL)}/maps/api/tiles/1.0/workspace/{projectId}/{workspaceId}/{Enum.GetName(typeof(StaticImageSize), StaticImageSize.Large)}";

                var request = (HttpWebRequest)WebRequest.Create(url);
                // HEAD fetches only the headers, so the file name can be read from
                // content-disposition before the body is downloaded.
                request.Method = "HEAD";

                var response = await request.GetResponseAsync();
                // If content-disposition is missing, GetValues throws and the exception propagates
                // to the caller.
                string value = response.Headers.GetValues("content-disposition").FirstOrDefault();

                int positionExt = value.LastIndexOf(".jpg");
                int position = value.LastIndexOf(" ");
                // Takes the text after the last space up to ".jpg", so the extension is dropped.
                // For the header value "attachment; filename=ab.jpg", position is 10 and
                // positionExt is 23, giving Substring(11, 12), which is "filename=ab". If ".jpg"
                // is absent, positionExt is -1 and the length runs past the end, so Substring
                // throws.
                string fileName = Path.GetFileName(value.Substring(position + 1, (value.Length - position) - (value.Length - positionExt)));

                string localFilePath = Path.Combine(WorkspacesPage.FeaturesFilepath, fileName);
                await DownloadImage(url, localFilePath);

                var regionList = await o.GetRegionListAsync();
                // When no region matches projectId, region is null and reading region.Control
                // throws.
                var region = regionList.FirstOrDefault(q => q.LocationId.Equals(projectId));

                var restClient = o.GetAuthClient<GetKmlHttpHandler>(region.Control);

                var request1 = new RestRequest($"/maps/api/tiles/1.0/workspace/{projectId}/{workspaceId}/kml", Method.GET);

                // The KML path is built from the shared URL path and folder names with backslash
                // separators, not from FeaturesFilepath. The KML file therefore takes the
                // extensionless image name plus ".kml".
                var localFilepathKml = LaunchPad.Common.Constants.Constants.ConstantsFileDialog.SHARED_URLPATH + @"\" + WorkspacesPage.UserFolderName + @"\" + WorkspacesPage.FeaturesFolderName + @"\" + $"{fileName}.kml";

                object statefromKml = await DownloadFileAsync(restClient, request1 , localFilepathKml, cancellationToken: default).ConfigureAwait(false);

                // The client is disposed only on the success path, so an exception from the KML
                // download leaves it undisposed.
                restClient.Dispose();

                // Returns the bytes of the saved image, not the KML, re-read from disk.
                return await System.IO.File.ReadAllBytesAsync(localFilePath);
            }
            catch (Exception)
            {
                throw;
            }
            
        }

        public async Task<bool> GetWorkspaceImage(string projectId, string workspaceId, string destinationFileName)
        {
            bool flag;
            try
            {
               string url = $"{Environment.GetEnvironmentVariable(LaunchPad.Common.Constants.Constants.ConstantsEnvironment.EWBASE_URL)}/maps/api/tiles/1.0/workspace/{projectId}/{workspaceId}/{Enum.GetName(typeof(StaticImageSize), StaticImageSize.Large)}";

                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "HEAD";

                var response = await request.GetResponseAsync();
                string value = response.Headers.GetValues("content-disposition").FirstOrDefault();

                // Unlike GetImageData, the file name here keeps everything after the last space,
                // including the extension.
                int position = value.LastIndexOf(" ");
                string fileName = Path.GetFileName(value.Substring(position + 1));

                // The incoming destinationFileName is overwritten, so the value the caller passed
                // is never used for the target path.
                destinationFileName = Path.Combine(WorkspacesPage.FeaturesFilepath, fileName);
                await DownloadImage(url, destinationFileName);
                

                flag = true;
            }
            catch (Exception)
            {
               // Any failure, whether from the header request or the download, is reported as
               // false rather than thrown.
               flag = false;
            }
            return flag;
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
                        // A non-success status throws here and is caught below, returning false,
                        // so the check that follows only ever sees success.
                        response.EnsureSuccessStatusCode();
                        if (response.IsSuccessStatusCode && response.Content != null)
                        {
                            var buffer = await response.Content.ReadAsByteArrayAsync();
                            // An empty body creates no file and falls through to return false.
                            if (buffer.Length > 0)
                            {

                                FileInfo file = new FileInfo(destinationFileName);

                                using (var stream = new MemoryStream(buffer))
                                {
                                    var boundary = GetBoundary(response.Content.Headers.ContentType?.ToString());
                                    // With no multipart boundary in the content type, the body is
                                    // written as-is and any existing file is replaced.
                                    if (string.IsNullOrEmpty(boundary))
                                    {
                                        using (var fstream = file.Create())
                                        {
                                            stream.CopyTo(fstream);
                                        }
                                    }
                                    else
                                    {
                                        // For a multipart body nothing is written to disk, yet the
                                        // method still returns true.
                                        var parser = new MultipartParser(stream, boundary);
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
                        return false;
                    }


                }
            }
            catch (Exception)
            { 
              return false;
            }

            return false;
        }

        public async Task<bool> UploadImage(string imageFileName, string url)
        {
            bool returnValue = default;

            try
            {
                FileInfo fileInfo = new FileInfo(imageFileName);
                // A missing file returns false without sending a request or raising a
                // notification.
                if (!fileInfo.Exists)
                {
                    return returnValue;
                }

                var content = new MultipartFormDataContent();
                var bytes = await File.ReadAllBytesAsync(imageFileName);
                // The name string embeds a quote so that the part header carries name "image" and
                // filename "image.jpg".
                content.Add(new ByteArrayContent(bytes), "image\"; filename=\"image.jpg", "image");
                using(var client = new HttpClient())
                {
                    HttpResponseMessage response = await client.PostAsync(url, content);
                    if (!response.IsSuccessStatusCode)
                    {
                        string responseContent = response.Content != null ? await response.Content.ReadAsStringAsync() : null;
                        // When the response body is empty, the message names the type "String" in
                        // place of server text.
                        string msg = $"Upload image from Connect Maps failed: {typeof(string).Name}";

                        if (!string.IsNullOrEmpty(responseContent))
                        {
                            msg = $"Upload image from Connect Maps failed: {responseContent}";

                        }

                        m.LaunchpadDiagnostics(msg, responseContent);
                        n.SendSolvarixNotification(msg, ToastType.Error);

                        return returnValue;
                    }
                }
                

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
