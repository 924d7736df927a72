/*
 * Collects the remote maps projects from every region and turns each project workspace into a
 * SolvarixProjectModel. The work runs in four fan-out stages: log in per region, list projects per
 * regional session, fetch spatial workspaces per project, then build one model per workspace. Each
 * stage starts all its tasks, awaits them together, then flattens or filters the results to feed
 * the next stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Maps;
using Brimeto.Connect.Maps.Model;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class BrimetoMapsRepository : IRepository
    {
        #region Public Methods

        /// <summary>
        /// Retrieve All Remote Maps Project
        /// </summary>
        /// <param name="cancellationToken"></param>
        public async Task<List<SolvarixProjectModel>> RetrieveAllRemoteMapsProjects(CancellationToken cancellationToken)
        {
            // Without the root connection nothing can be queried, so it returns an empty list
            // rather than null and callers can still iterate.
            if (ConnectMaps == null)
            {
                Diagnostics.LaunchpadDiagnostics("[BrimetoMapsRepository]", "RetrieveAllRemoteMapsProjects: connectMaps not accessible!");
                return new List<SolvarixProjectModel>();
            }

            // GetRegions
            var regions = await ConnectMaps.GetRegions();

            // GetConnectMaps
            var connectMapsTaskList = new List<Task<IConnectMaps>>();

            foreach (var region in regions)
            {
                // Only the login calls receive the cancellation token; the later stages run
                // without it.
                connectMapsTaskList.Add(ConnectMaps.LoginRegion(region.LocationId, cancellationToken));
            }

            // If any login task faults, this await throws, so one failing region ends the whole
            // retrieval.
            await Task.WhenAll(connectMapsTaskList);

            // Reading Result is non-blocking here because WhenAll has finished; regions whose
            // login gave null are dropped.
            var connectMapsList = connectMapsTaskList.Select(task => task.Result).Where(task => task != null).ToList();

            Diagnostics.PerformanceDiagnostics("connectMapsList");

            // For Each connectMaps with the given id should retrieve the projects
            var connectAndItemTaskList = new List<Task<List<Tuple<IConnectMaps, ProjectItem>>>>();

            foreach (var connectMaps in connectMapsList)
            {
                connectAndItemTaskList.Add(GetBrimetoMapsProjects(connectMaps));
            }

            await Task.WhenAll(connectAndItemTaskList);

            // Lists are flattened without a null filter, e.g. two sessions with 3 and 1 projects
            // give 4 tuples.
            var connectAndItemTupleList = connectAndItemTaskList.Select(task => task.Result).ToList().SelectMany(task => task).ToList();

            Diagnostics.PerformanceDiagnostics("connectAndItemTupleList");

            // For each item get the item and workspace

            var connectAndSpatialWorkSpaceTaskList = new List<Task<List<Tuple<IConnectMaps, ProjectItem, SpatialWorkSpaceItem>>>>();

            foreach (var connectAndItem in connectAndItemTupleList)
            {
                connectAndSpatialWorkSpaceTaskList.Add(GetBrimetoMapsSpatialWorkspaces(connectAndItem));
            }

            await Task.WhenAll(connectAndSpatialWorkSpaceTaskList);

            // One project may yield several workspace tuples, and each becomes its own model
            // below.
            var connectAndSpatialWorkSpaceTupleList = connectAndSpatialWorkSpaceTaskList.Select(task => task.Result).ToList().SelectMany(task => task).ToList();

            Diagnostics.PerformanceDiagnostics("connectAndItems");

            // Create SolvarixProjectModel

            var solvarixProjectModelTaskList = new List<Task<SolvarixProjectModel>>();

            foreach (var connectAndSpatialWorkSpace in connectAndSpatialWorkSpaceTupleList)
            {
                // Item1, Item2 and Item3 carry the session, project and workspace.
                solvarixProjectModelTaskList.Add(CreateProjectModelAsync(connectAndSpatialWorkSpace.Item1, connectAndSpatialWorkSpace.Item2, connectAndSpatialWorkSpace.Item3));
            }

            await Task.WhenAll(solvarixProjectModelTaskList);

            // Models that came back null are left out of the result.
            var solvarixProjectModelList = solvarixProjectModelTaskList.Select(task => task.Result).Where(task => task != null).ToList();

            Diagnostics.PerformanceDiagnostics("solvarixProjectModelList");

            return solvarixProjectModelList;
        }

        #endregion
    }
}
