/*
 * Checks WebDAV login credentials against a server and uploads a project file to WebDAV storage.
 * LoginAsync validates the credentials, adds a trailing slash to the service URL, and asks the
 * server which methods it allows for that URL. It then turns either that method list or any
 * exception into a LoginStatus. UploadProjectAsync needs a project whose cloud model is the WebDAV
 * variant. It passes that model's URL and the project's file path to UploadAsync and maps the
 * returned CreationStatus to an UploadStatus.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Independentsoft.Webdav;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class WebDavRepository: IRepository
    {
        #region Methods

        public async Task<LoginResult> LoginAsync(CloudLoginModel cloudLoginModel, CancellationToken cancellationToken)
        {
            // Task.Delay(0) returns an already completed task, so this await does not yield and
            // the rest of the method runs synchronously on the caller's thread.
            await Task.Delay(0);
            // An empty URL, user name or password returns null rather than a LoginResult, so
            // callers must check for null as well as for a failed status.
            if (String.IsNullOrEmpty(cloudLoginModel.ServiceModel.Url) ||
                (String.IsNullOrEmpty(cloudLoginModel.NetworkCredential.UserName) || String.IsNullOrEmpty(cloudLoginModel.NetworkCredential.Password)))
            {
                return null;
            }
            if (!cloudLoginModel.ServiceModel.Url.EndsWith("/"))
            {
                cloudLoginModel.ServiceModel.Url += "/";
            }

            try
            {
                LoginResult loginResult;

                // Cancellation is checked only here, before the server is contacted, and it is
                // reported as a plain LoginFailed rather than thrown.
                if (cancellationToken.IsCancellationRequested)
                {
                    loginResult = new LoginResult()
                                  {
                                      LoginStatus =
                                              LoginStatus.LoginFailed
                                  };
                    return loginResult;
                }

                var session = new WebdavSession();
                session.Credentials = cloudLoginModel.NetworkCredential;
                var resource = new Resource(session);

                // This call blocks while it asks the server which methods are allowed for the URL;
                // a network or HTTP failure surfaces as an exception caught below.
                var allowedMethods = resource.GetAllowedMethods(cloudLoginModel.ServiceModel.Url).ToList();
                // Success requires GET and PUT, plus at least one of PROPFIND or MKCOL, with names
                // compared case-insensitively. For example, {get, PUT, MKCOL} passes, while {GET,
                // PROPFIND} fails because PUT is missing.
                if (!allowedMethods.Any(x => String.Compare(x, "GET", StringComparison.OrdinalIgnoreCase) == 0) ||
                    (!allowedMethods.Any(x => String.Compare(x, "PROPFIND", StringComparison.OrdinalIgnoreCase) == 0)
                     &&
                     !allowedMethods.Any(x => String.Compare(x, "MKCOL", StringComparison.OrdinalIgnoreCase) == 0)) ||
                    !allowedMethods.Any(x => String.Compare(x, "PUT", StringComparison.OrdinalIgnoreCase) == 0))
                {
                    loginResult = new LoginResult()
                                  {
                                      LoginStatus = LoginStatus.LoginFailedPermission
                                  };
                }
                else
                {
                    loginResult = new LoginResult()
                                  {
                                      LoginStatus = LoginStatus.LoginSuccessful
                                  };

                }

                return loginResult;
            }
            catch (Exception e)
            {
                // A failed DNS lookup or connection maps to LoginFailedNoConnection. An HTTP 401
                // maps to wrong credentials. Every other failure becomes LoginFailed and carries
                // the exception message.
                if (e is WebException we)
                {

                    if (we.Status == WebExceptionStatus.NameResolutionFailure ||
                        we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        var result = new LoginResult()
                                       {
                                           LoginStatus = LoginStatus.LoginFailedNoConnection
                                       };

                        return result;
                    }

                    // The response may be absent or not an HTTP response, which leaves statusCode
                    // null and falls through to the generic failure.
                    HttpWebResponse webResponse = we.Response as HttpWebResponse;
                    HttpStatusCode? statusCode = webResponse?.StatusCode;

                    if (statusCode.HasValue)
                    {
                        switch (statusCode)
                        {
                            case HttpStatusCode.Unauthorized:
                                var loginFailedResult = new LoginResult()
                                                        {
                                                            LoginStatus = LoginStatus.LoginFailedWrongCredentials,
                                                            LoginFailedMessage = e.Message
                                                        };
                                return loginFailedResult;
                            default:
                                return new LoginResult()
                                       {
                                           LoginStatus = LoginStatus.LoginFailed,
                                           LoginFailedMessage = e.Message
                                       };
                        }
                    }

                    return new LoginResult()
                           {
                               LoginStatus = LoginStatus.LoginFailed,
                               LoginFailedMessage = e.Message
                           };
                }

                return new LoginResult()
                       {
                           LoginStatus = LoginStatus.LoginFailed,
                           LoginFailedMessage = e.Message
                       };
            }
        }

        public async Task<UploadStatus> UploadProjectAsync(SolvarixProjectModel solvarixProjectModel, Action<double> progressAction)
        {
            // A null project model and a cloud model of another type both give UploadFailedNoData.
            var solvarixProjectWebDavCloudModel = solvarixProjectModel?.SolvarixProjectCloudModel as SolvarixProjectWebDavCloudModel;
            if (solvarixProjectWebDavCloudModel == null)
            {
                return UploadStatus.UploadFailedNoData;
            }

            // Progress is forwarded unchanged, and the last callback is an empty lambda, so
            // anything UploadAsync signals through it is ignored here.
            var creationStatus = await UploadAsync(solvarixProjectWebDavCloudModel.Url, solvarixProjectModel.PdtFilePath, progressAction, () =>
            {
            });

            // Only CreationStatus.Successful counts as success; every other creation status
            // becomes UploadFailedFile.
            return creationStatus == CreationStatus.Successful ? UploadStatus.UploadSuccessful : UploadStatus.UploadFailedFile;
        }

        #endregion
    }
}
