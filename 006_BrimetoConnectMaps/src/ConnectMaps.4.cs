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

        public async Task<MapsImageModel> GetMapsImageAsync(string projectUuid, Guid imageUuid)
        {
            var request = await a($"projects/" + projectUuid + "/images");

            ImageUuid body = new ImageUuid
            {
                Uuid = imageUuid.ToString()
            };
            request.AddJsonBody(body);

            IRestResponse<MapsImageModel> response = a_.Post<MapsImageModel>(request);
            MapsImageModel uploadModel = f<MapsImageModel>(response);
            if (uploadModel == null || string.IsNullOrEmpty(uploadModel.UploadUrl))
            {
                return null;
            }

            var downloadUrl = new ImageUrlConverter(new Uri(t), projectUuid).ToDexImageLinkFromUuid(imageUuid);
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
                IRestResponse response = a_.Get(request);
                T data = JsonConvert.DeserializeObject<T>(response.Content);
                if (s)
                {
                    d(data, response);
                }

                await Task.Delay(0);
                result = g<T>(response, data);
            }
            catch (Exception ex)
            {
                if (s)
                {
                    IRestResponse retryResponse = a_.Get(request);
                    e(retryResponse.Content, typeof(T).Name);
                    try
                    {
                        object.Equals(JsonConvert.DeserializeObject<T>(retryResponse.Content), default(T));
                    }
                    catch (Exception parseException)
                    {
                        m.CommonDiagnostics(parseException, "", default(DiagnosticsLevel));
                    }
                }

                m.CommonDiagnostics(ex, "", default(DiagnosticsLevel));
                result = f<T>(new RestResponse<T>());
            }

            return result;
        }

        #endregion

        #region export

        public async Task<bool> ExportResourceToDiskAsync(string filePath, string resource)
        {
            try
            {
                var request = await a(resource);
                await Task.Run(() => File.WriteAllBytes(filePath, a_.DownloadData(request)));
            }
            catch (Exception ex)
            {
                m.LaunchpadDiagnostics(ex, l);
            }

            return File.Exists(filePath);
        }

        #endregion
    }
}
