/*
 * Reads cloud-side options and signs the user in for this repository. It lists server regions,
 * lists non-deleted projects as upload targets, and lists user CSV export types found in a
 * project's local database folder. The region and project lookups send exceptions to diagnostics:
 * regions then return null, and projects return whatever was collected. The CSV lookup returns an
 * empty list when the cloud model or its folder is missing. Login clears saveLoginCredentialsCts
 * and hands over to InitializeUserWithTimeout, which turns the outcome into a LoginResult status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Models;
using Brimeto.Connect.Data;
using Brimeto.Connect.Data.Models;
using Brimeto.Identity.OAuth;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Model.Export;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public sealed partial class BrimetoConnectRepository : IRepository
    {
        public async Task<List<BrimetoConnectServerLocationOptionModel>> GetBrimetoConnectRegions()
        {
            try
            {
                var regionsList = await client.ReadConfigurationAsync();
                
                // The result is copied into a list so that a fallback region can be added when the
                // configuration comes back empty.
                var regions = regionsList.ToList();

                if(regions.Count() == 0) // patch gap in tc api - Brimeto Connect not returing us but always available
                {
                    // Only Location is carried into the option model below, so IsMaster and Origin
                    // have no effect on the result.
                    var usRegion = new Region() {IsMaster = false, Location = "northAmerica", Origin = string.Empty };
                    regions.Add(usRegion);
                }


                // Each region becomes one option that keeps only its Location, in the order the
                // configuration returned them.
                return regions.Select(s => new BrimetoConnectServerLocationOptionModel
                { ServerLocation = s.Location }).ToList();
            }
            catch (Exception ex)
            {
                diagnostics.LaunchpadDiagnostics(ex, $"Error get Brimeto Connect regions");
                // With the fallback in place, the success path always returns at least one entry,
                // so null here marks a failure.
                return null;
            }
            
        }

        public async Task<List<UploadOptionModel>> GetUploadOptionModelList()
        {
            var connectProjects = new List<UploadOptionModel>();

            // A missing client gives null, but an exception during the call gives the list built
            // so far, which may be empty or partial.
            if(client == null)
            {
                return null;
            }

            try
            {
                // In the first version of TCP4M we assume here there are not a lot of projects, so we just call the connect projects api and similar as web does cached.
                // That way no pagination will be necessary, which would be a bit more complicated here.
                IQueryResult<Brimeto.Connect.Client.Models.Project> projects = await client.GetProjectsAsync();

				foreach (var project in projects)
                {
                    // Deleted projects are skipped, so three projects with one deleted yield two
                    // options.
                    if (!project.IsDeleted)
                    {
                        var projectModel = new UploadOptionModel
                        {
                            Name = project.Name,
                            Identifier = project.Identifier
                        };
                        connectProjects.Add(projectModel);
                    }
				}
            }catch(Exception ex)
            {
              diagnostics.LaunchpadDiagnostics(ex, "[BrimetoConnectRepository] error loading Projects from cloud");
            }

            return connectProjects;
        }

        public async Task<List<ExportFileType>> GetUserCsvFileTypes(SolvarixProjectModel project, Action<double> progressCallback)
        {
            var userCSVExportFileTypes = new List<ExportFileType>();

            // Without the cloud model there is no identifier to open the local database, so an
            // empty list is returned after logging.
            if(project.SolvarixProjectCloudModel == null)
            {
                diagnostics.LaunchpadDiagnostics("Error GetUserCsvFileTypes: Cloud model not initialized");
                return userCSVExportFileTypes;
            }
            // The storage is disposed when the block exits, including through the early return
            // below.
            using (var storage = this.TryGetBrimetoConnectDatabase(project.SolvarixProjectCloudModel.Identifier))
            {
                // Only direct children of the root folder are searched, matched by an exact,
                // case-sensitive name comparison.
                LocalFile userCSVFolder = storage.Files.RootFolder.Children.FirstOrDefault(c => c.Name.Equals(SOLVARIX_LOCAL_FOLDER_NAME_USER_CSVS));
                if (userCSVFolder == null)
                {
                    diagnostics.LaunchpadDiagnostics("Error GetUserCsvFileTypes: Folder SolvarixUserCsv does not exist");
                    return userCSVExportFileTypes;
                }

                // Path.GetExtension includes the leading dot and the comparison is case-sensitive,
                // so a file matches only when its extension equals the constant exactly.
                foreach (var file in userCSVFolder.Children.Where(f => Path.GetExtension(f.Name).Equals(SOLVARIX_LOCAL_FILE_NAME_USER_CSV)).ToList())
                {
                    // The description is the file name without its extension, so a matching file
                    // named Report with that extension is listed as Report.
                    userCSVExportFileTypes.Add(new ExportFileType() { ProcessType = Brimeto.Solvarix.Core.Cloud.Model.Processor.ProcessType.ToUserCsv, Description = Path.GetFileNameWithoutExtension(file.Name) });
                }
                await Task.Delay(0);
                return userCSVExportFileTypes;
            }
        }

        private async Task<LoginResult> InitializeUserWithTimeout(BrimetoConnectClient brimetoConnectClient, CancellationToken cancellationToken)
        {
            try
            {
                // A separate token source lets this method stop the initialization on timeout,
                // independent of the caller's token.
                var tokenTimeOutSource = new CancellationTokenSource();
                Task tokenReadyTask = brimetoConnectClient.InitializeBrimetoConnectUserAsync(tokenTimeOutSource.Token);
                var retries = 0;
                // Polls every 100 ms up to 50 times, so it waits about five seconds at most, and
                // stops early on completion or caller cancellation.
                while (retries < 50 && !cancellationToken.IsCancellationRequested && !tokenReadyTask.IsCompleted)
                {
                    await Task.Delay(100);
                    retries++;
                }

                if(!tokenReadyTask.IsCompleted)
                {
                    // An initialization still running after the wait is cancelled through its own
                    // token, and the method does not wait for it to stop.
                    tokenTimeOutSource.Cancel();
                }


                if (cancellationToken.IsCancellationRequested)
                {
                    // Caller cancellation reports LoginFailed even if the initialization has
                    // finished in the meantime.
                    return new LoginResult { LoginStatus = Enums.LoginStatus.LoginFailed };
                }

                if (tokenReadyTask.IsFaulted)
                {
                    // Awaiting the faulted task rethrows its exception so that a TokenException
                    // reaches the handler below; other exceptions go to the empty catch and fall
                    // through to the status checks.
                    await tokenReadyTask;
                }
            }
            catch (TokenException tokenException)
            {
                var errorMessage = tokenException?.Response?.ErrorDescription;
                return new LoginResult { LoginStatus = Enums.LoginStatus.LoginFailedWrongCredentials, LoginFailedMessage = errorMessage };
            }
            catch
            {

            }

            // Success is judged by whether CurrentUser is set, not by whether the task completed.
            if (brimetoConnectClient?.CurrentUser != null)
            {
                return new LoginResult { LoginStatus = Enums.LoginStatus.LoginSuccessful };
            }
            else if (Xamarin.Essentials.Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
            {
                // Used when no user was set and Xamarin.Essentials reports no internet access.
                return new LoginResult { LoginStatus = Enums.LoginStatus.LoginFailedNoConnection };

            }

            return new LoginResult { LoginStatus = Enums.LoginStatus.LoginFailed };
        }

        public async Task<LoginResult> Login(CancellationToken cancellationToken)
        {
            saveLoginCredentialsCts = null;

            LoginResult result = await InitializeUserWithTimeout(client, cancellationToken);

            return result;
        }

        public async Task ResetLogin()
        {
        }

     }
}
