using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Independentsoft.Webdav;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Cloud.Sync.Processor;
using Brimeto.Solvarix.Core.Utils;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    /// <summary>
    /// Contains all unique logic for project management
    /// </summary>
    public partial class WebDavRepository : IRepository
    {
        /// <summary>
        /// Initialize Repository
        /// </summary>
        /// <param name="cancellationToken">Cancellation token passed on to the login</param>
        public async Task InitAsync(CancellationToken cancellationToken = default)
        {
            var loginResult = await LoginAsync(cancellationToken);
            // Listing and folder creation run only after a successful login; any other login
            // status, or none (no stored login), leaves the folder untouched.
            if (loginResult?.LoginStatus == LoginStatus.LoginSuccessful)
            {
                try
                {
                    var cloudService = new CloudServiceProvider().SelectedServiceModel;
                    // The cloud folder is matched by name suffix among the listed entries, and
                    // null entries are skipped; FirstOrDefault yields null when nothing matches.
                    folderPath = resource.List(cloudService.Url)
                        .FirstOrDefault(x => x?.EndsWith(SolvarixCloudFolder) == true);
                    if (string.IsNullOrEmpty(folderPath))
                    {
                        resource.CreateFolder(cloudService.Url + SolvarixCloudFolder);
                        // The new folder is taken from the listing, in the form it gives its entries.
                        folderPath = resource.List(cloudService.Url)
                            .FirstOrDefault(x => x?.EndsWith(SolvarixCloudFolder) == true);
                    }
                }
                catch (Exception e)
                {
                    // Errors from listing or creating the folder are logged and not rethrown, so
                    // InitAsync still completes.
                    diagnostics.LaunchpadDiagnostics(e.Message + ", " + e.StackTrace);
                }

            }
        }

        /// <summary>
        /// Create project on the Cloud.
        /// </summary>
        /// <param name="project">The Solvarix project model. </param>
        /// <param name="progressCallback">The callback action for showing progress updates for file stream.</param>
        /// <param name="createReport">Not used for WebDAV</param>
        /// <returns>Solvarix project's Cloud operation status.</returns>
        public async Task<CreationStatus> CreateSolvarixProjectModel(SolvarixProjectModel project, Action<double> progressCallback, bool createReport, UploadOptionModel uploadOptionModel = null)
        {
            // A null project or an empty file path returns a status without attempting any upload.
            if (project == null || string.IsNullOrEmpty(project.PdtFilePath))
            {
                return CreationStatus.FailedInvalidParameter;
            }

            var filePath = project.PdtFilePath;
            // The file name is appended directly to folderPath, so that value must already
            // end with a path separator.
            var url = folderPath + Path.GetFileName(filePath);
            // The cloud record is built inside the callback handed to UploadAsync, so its id and
            // timestamp are created when that callback runs.
            try
            {
                return await UploadAsync(url, filePath, progressCallback, async () =>
                {
                    var webDavCloudModel = new SolvarixProjectWebDavCloudModel()
                    {
                        Id = Guid.NewGuid(),
                        Url = url,
                        // The server's time of the uploaded copy, as the save records it.
                        LastModifiedOnCloud = ListedTime(filePath) ?? DateTimeOffset.Now
                    };
                    await AddOrUpdateProjectAsync(project, webDavCloudModel);
                    project.SolvarixProjectCloudModel = webDavCloudModel;
                });
            }
            catch (Exception e)
            {
                // A refused or failed upload (e.g. 401 from the server) is logged and reported as a
                // status, as the other repositories' creation does.
                diagnostics.LaunchpadDiagnostics(e, "Error occured in CreateSolvarixProjectModel");
                return CreationStatus.FailedUnknown;
            }
        }
    }
}
