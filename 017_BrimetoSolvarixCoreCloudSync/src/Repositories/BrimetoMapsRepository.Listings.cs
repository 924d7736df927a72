/*
 * Lists maps projects and their spatial workspaces through an IConnectMaps connection, and gives
 * fixed or empty answers for login, upload options, licenses, regions and CSV file types. Each
 * project tuple from GetBrimetoMapsProjects carries its connection, and that tuple is the input
 * GetBrimetoMapsSpatialWorkspaces needs, so the project call comes first. Both listing methods log
 * any exception and return an empty list instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Model.Export;
using Brimeto.Connect.Maps;
using Brimeto.Connect.Maps.Model;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class BrimetoMapsRepository : IRepository
    {
        /// <summary>
        /// Default login
        /// </summary>
        public virtual async Task<LoginResult> Login()
        {
            // No remote call is made; after logging, the result always reports LoginSuccessful.
            Diagnostics.CommonDiagnostics("Login Async");
            return new LoginResult()
            {
                LoginStatus = Enums.LoginStatus.LoginSuccessful,
            };
        }

        public virtual async Task<List<UploadOptionModel>> GetUploadOptionModelList()
        {
            await Task.Delay(0);
            // The list always holds exactly one option with default values.
            return new List<UploadOptionModel>() { new UploadOptionModel() };
        }

        public virtual async Task<List<BrimetoConnectLicenseOptionModel>> GetBrimetoConnectLicenses()
        {
            await Task.Delay(0);
            // Returns null rather than an empty list, so callers must check for null before using
            // the result.
            return null;
        }

        public virtual async Task<List<BrimetoConnectServerLocationOptionModel>> GetBrimetoConnectRegions()
        {
            await Task.Delay(0);
            // As with licenses, the result is null, not an empty list.
            return null;
        }

        /// <summary>
        /// Only projects whose Details.Geometry is non-blank are kept, each paired with the
        /// connection that supplied it. For example, three projects with one whitespace geometry
        /// give two tuples.
        /// </summary>
        public async Task<List<Tuple<IConnectMaps, ProjectItem>>> GetBrimetoMapsProjects(IConnectMaps connectMaps)
        {
            try
            {
                var projectsModel = await connectMaps.GetProjects();
                // A null projects model gives an empty list, not null.
                if(projectsModel != null)
                {
                    return projectsModel.Items
                        .Where(w => !string.IsNullOrWhiteSpace(w.Details.Geometry))
                        .Select(s => new Tuple<IConnectMaps, ProjectItem>(connectMaps, s))
                        .ToList();
                }
                return new List<Tuple<IConnectMaps, ProjectItem>>();
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, and control falls through to the empty
                // list below.
                Diagnostics.CommonDiagnostics(e, "Error fetching projects");
            }
            return new List<Tuple<IConnectMaps, ProjectItem>>();
        }

        /// <summary>
        /// The connection and project Id come from a tuple built by GetBrimetoMapsProjects. Only
        /// workspaces flagged Default are kept, each widened into a triple with that connection and
        /// project.
        /// </summary>
        public async Task<List<Tuple<IConnectMaps, ProjectItem, SpatialWorkSpaceItem>>> GetBrimetoMapsSpatialWorkspaces(Tuple<IConnectMaps, ProjectItem> selectedProject)
        {
            try
            {
                var spatialWorkSpacesModel = await selectedProject.Item1.GetWorkSpaces(selectedProject.Item2.Id);
                if(spatialWorkSpacesModel != null)
                {
                    return spatialWorkSpacesModel.Items
                        .Where(w => w.Default)
                        .Select(s => new Tuple<IConnectMaps, ProjectItem, SpatialWorkSpaceItem>(selectedProject.Item1, selectedProject.Item2, s))
                        .ToList();
                }
                return new List<Tuple<IConnectMaps, ProjectItem, SpatialWorkSpaceItem>>();
            }
            catch (Exception e)
            {
                // The exception is logged under the same message as the project listing, then an
                // empty list is returned.
                Diagnostics.CommonDiagnostics(e, "Error fetching projects");
            }
            return new List<Tuple<IConnectMaps, ProjectItem, SpatialWorkSpaceItem>>();
        }

        /// <summary>
        /// Both arguments are ignored, the progress callback is never invoked, and the result is
        /// always an empty list.
        /// </summary>
        public virtual async Task<List<ExportFileType>> GetUserCsvFileTypes(SolvarixProjectModel solvarixProjectModel, Action<double> progressCallback)
        {
            await Task.Delay(0);
            return new List<ExportFileType>();
        }
    }
}
