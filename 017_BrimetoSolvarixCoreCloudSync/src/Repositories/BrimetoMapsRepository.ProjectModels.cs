/*
 * Builds the list of cloud projects from a map service by logging in for a region, walking every
 * project group and turning each of its workspaces into a project model. Workspaces that lack a
 * zone component in their coordinate system are skipped. So are workspaces whose derived local
 * .pdt path would resolve outside the project folder. All service calls are awaited one after
 * another, so groups and workspaces are processed in the order the service returns them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Data.Sync;
using Brimeto.Connect.Maps;
using Brimeto.Connect.Maps.Model;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Cloud.Sync.Repositories;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Storage;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    /// <summary>
    /// Implementation of cloud repository for projects stored as map workspaces.
    /// </summary>
    public partial class BrimetoMapsRepository : IRepository
    {
        /// <summary>
        /// Returns null as the skip signal that GetWorkspaceProjectsAsync filters on. Each call
        /// mints a new Guid, so listing the same workspace twice yields two different Ids.
        /// </summary>
        private async Task<SolvarixProjectModel> CreateProjectModelAsync(
          IConnectMaps connectMaps,
          ProjectItem projectGroup,
          SpatialWorkSpaceItem workspace)
        {
            if (workspace.CoordinateSystem == null || string.IsNullOrEmpty(workspace.CoordinateSystem.ZoneComponentId))
                return null;

            // The local file name comes straight from the workspace name. For example, "Site A"
            // under "C:\Solvarix" gives "C:\Solvarix\Site A.pdt". A name with ".." segments could
            // point elsewhere, which the containment check rejects.
            string projectDir = this.ProjectFileDescriptor.MySolvarixDir;
            string pdtFilePath = Path.Combine(projectDir, workspace.Name + ".pdt");
            if (!IsInsideFolder(projectDir, pdtFilePath))
                return null;

            // The image is downloaded only after both checks pass, so rejected workspaces cost no
            // transfer.
            byte[] imageData = await connectMaps.GetImageData(projectGroup.Id, workspace.Id);
            return new SolvarixProjectModel()
            {
                Name = workspace.Name,
                PdtFilePath = pdtFilePath,
                SolvarixProjectCloudModel = new BrimetoMapsSolvarixProjectCloudModel()
                {
                    Id = Guid.NewGuid(),
                    LastModifiedOnCloud = new DateTimeOffset?(workspace.UpdatedUtc.ToLocalTime()),
                    ProjectGroupName = projectGroup.Name,
                    ImageData = imageData,
                    ProjectId = projectGroup.Id,
                    WorkspaceId = workspace.Id,
                    Description = workspace.Description,
                    LocationId = projectGroup.Location
                }
            };
        }

        /// <summary>
        /// An empty or null base folder falls back to ".", which resolves against the process's
        /// current directory.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            // Appending the separator stops a sibling folder that shares the prefix from matching;
            // for example, a root of "C:\Solvarix" must not accept "C:\Solvarix2\a.pdt".
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                root += Path.DirectorySeparatorChar;
            // GetFullPath collapses ".." segments before the prefix test. For example,
            // "C:\Solvarix\..\x.pdt" becomes "C:\x.pdt" and fails against the root "C:\Solvarix\".
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(root, StringComparison.Ordinal);
        }

        /// <summary>
        /// Yields an empty list when the service returns no workspace items, and leaves out every
        /// workspace the builder rejects.
        /// </summary>
        private async Task<List<SolvarixProjectModel>> GetWorkspaceProjectsAsync(IConnectMaps connectMaps, ProjectItem projectGroup)
        {
            List<SolvarixProjectModel> solvarixProjectModelList = new List<SolvarixProjectModel>();
            SpatialWorkSpacesModel workSpacesModel = await connectMaps.GetWorkSpaces(projectGroup.Id);
            if (workSpacesModel?.Items == null)
                return solvarixProjectModelList;
            List<SolvarixProjectModel> source = new List<SolvarixProjectModel>();
            foreach (SpatialWorkSpaceItem workspace in workSpacesModel.Items)
            {
                SolvarixProjectModel solvarixProjectModel = await this.CreateProjectModelAsync(connectMaps, projectGroup, workspace);
                if (solvarixProjectModel != null)
                    source.Add(solvarixProjectModel);
            }
            return source;
        }

        /// <summary>
        /// The cancellation token reaches only the login call; the later project and workspace
        /// requests do not receive it.
        /// </summary>
        private async Task<List<SolvarixProjectModel>> GetCloudProjectsAsync(
          string appToken,
          CancellationToken cancellationToken)
        {
            IConnectMaps connectMaps = await this.ConnectMaps.LoginRegion(appToken, cancellationToken);
            ProjectsModel projects = await connectMaps.GetProjects();
            if (projects?.Items == null)
                return new List<SolvarixProjectModel>();

            List<SolvarixProjectModel> cloudBrimetoMapsProjects = new List<SolvarixProjectModel>();
            foreach (ProjectItem projectGroup in projects.Items)
            {
                List<SolvarixProjectModel> solvarixProjectModels = await this.GetWorkspaceProjectsAsync(connectMaps, projectGroup);
                // Results from all groups are concatenated into one flat list without removing
                // duplicates.
                cloudBrimetoMapsProjects.AddRange((IEnumerable<SolvarixProjectModel>)solvarixProjectModels);
            }
            return cloudBrimetoMapsProjects;
        }
    }
}
