/*
 * Registers an image with the maps service and returns its upload and download links, runs GET
 * requests with JSON deserialization and error reporting, and downloads a resource to a file. All
 * three work through the class's shared _restClient, the request builder GetRequestAsync and
 * diagnostics. When TestMode is set, GET responses are also written to files.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using Brimeto.Connect.Maps.Model;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Connect.Maps
{
    public partial class ConnectMaps : IConnectMaps
    {
        #region public methods

        #region MapsImages

        public async Task<MapsImageModel> CreateImageRef(string projectUuid, Guid imageUuid)
        {
            // With projectUuid p1, the relative path is projects/p1/images.
            var request = await GetRequestAsync($"projects/" + projectUuid + "/images");

            ImageUuid body = new ImageUuid
            {
                Uuid = imageUuid.ToString()
            };
            request.AddJsonBody(body);

            IRestResponse<MapsImageModel> response = _restClient.Post<MapsImageModel>(request);
            MapsImageModel uploadModel = CheckResponse<MapsImageModel>(response);
            // A failed call, or a reply without an upload URL, yields null rather than an
            // exception.
            if (uploadModel == null || string.IsNullOrEmpty(uploadModel.UploadUrl))
            {
                return null;
            }

            // The download link is derived locally from the service URI, the project and the image
            // uuid; it is not taken from the reply.
            var downloadUrl = new ImageUrlConverter(new Uri(BrimetoConnectMapsServiceUri), projectUuid).ToDexImageLinkFromUuid(imageUuid);
            var result = new MapsImageModel
            {
                DownloadUrl = downloadUrl,
                UploadUrl = uploadModel.UploadUrl,
                ThumbnailUploadUrl = uploadModel.ThumbnailUploadUrl
            };
            await Task.Delay(0);
            return result;
        }

        #endregion

        #endregion

        #region private methods

        private async Task<T> ExecuteGetAsync<T>(RestRequest request)
        {
            T result;
            try
            {
                IRestResponse response = _restClient.Get(request);
                // Deserialization runs before any status check, and ReturnResponse then decides
                // from the response and the data what comes back.
                T data = JsonConvert.DeserializeObject<T>(response.Content);
                if (TestMode)
                {
                    WriteResponseToFile(response.Content, typeof(T).Name);
                }

                await Task.Delay(0);
                result = ReturnResponse<T>(response, data);
            }
            catch (Exception ex)
            {
                if (TestMode)
                {
                    // In TestMode the request is sent a second time and that reply is saved, with
                    // any parse error of it reported on its own.
                    IRestResponse retryResponse = _restClient.Get(request);
                    WriteResponseToFile(retryResponse.Content, typeof(T).Name);
                    try
                    {
                        object.Equals(JsonConvert.DeserializeObject<T>(retryResponse.Content), default(T));
                    }
                    catch (Exception parseException)
                    {
                        diagnostics.CommonDiagnostics(parseException, "", default(DiagnosticsLevel));
                    }
                }

                diagnostics.CommonDiagnostics(ex, "", default(DiagnosticsLevel));
                // After the exception is reported, the result comes from CheckResponse on an empty
                // response.
                result = CheckResponse<T>(new RestResponse<T>());
            }

            return result;
        }

        #endregion

        #region export

        public async Task<bool> ExportResourceToDiskAsync(string filePath, string resource)
        {
            try
            {
                var request = await GetRequestAsync(resource);
                await Task.Run(() => File.WriteAllBytes(filePath, _restClient.DownloadData(request)));
            }
            catch (Exception ex)
            {
                diagnostics.LaunchpadDiagnostics(ex, Client);
            }

            // The result is whether a file exists at filePath after the attempt; download or write
            // errors are reported to diagnostics, not rethrown.
            return File.Exists(filePath);
        }

        #endregion
    }
}
