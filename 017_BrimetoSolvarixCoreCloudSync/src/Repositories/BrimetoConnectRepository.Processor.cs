/*
 * Asks a backend processor to turn one file into reports, and reports whether the backend can be
 * reached. RunProcessor maps the endpoint type to an environment label, builds a task for the
 * single file, attaches the user's email and awaits the task's final status. HasCommunication
 * checks the network and client first, runs the initial check only once per instance (tracked in
 * _initialCommunicationChecked), then runs the project and file checks on every call.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public sealed partial class BrimetoConnectRepository : IRepository
    {
        public async Task RunProcessor(string folderIdentifier, string pmaName, string projectId)
        { 
            try
            {
                // Any endpoint type other than QA or Staging keeps "PROD"; for example, Staging
                // gives "STAGE".
                var env = "PROD";
                var envType = serviceUrlProvider.BrimetoServicesDeploymentEnvironmentType;
                switch (envType)
                {
                    case BrimetoEndpointType.QA: env = "QA"; break;
                    case BrimetoEndpointType.Staging: env = "STAGE"; break;
                }

                //START PTP GENERATION
                var processorTask = new Processor.ProcessorTask
                {
                    AccessToken = null,
                    Environment = env,
                    FilesList = (new[] { pmaName }).ToList()!,
                    FolderIdentifier = folderIdentifier,
                    Description = @"no",
                    ProcessType = Cloud.Model.Processor.ProcessType.ToReports,
                    ProjectIdentifier = projectId,
                    HorizontalUnits = string.Empty,
                    VerticalUnits = string.Empty,
                    OnlyNewChangedDeleted = false,
                    Source = Processor.PtSourceType.PMA
                };
                var user = await authenticationHandler.GetUserEMail();
                // The user is set after the task is built but before it is submitted.
                processorTask.User = user;

                var solvarixProcessorClient = new Processor.SolvarixProcessorClient();
                var status = await solvarixProcessorClient.WaitOn(processorTask, null, null);
                // Any status other than Successful is dropped without logging.
                if (status == Processor.ProcessorTaskStatus.Successful)
                {
                    diagnostics.LaunchpadDiagnostics(@"Processor started with option ""reports""");
                }
            }
            catch (Exception exception)
            {
                // The exception is logged and not rethrown, so the caller's awaited task still
                // completes normally.
                diagnostics.LaunchpadDiagnostics(exception, @"ProcessorTask ""reports"":");
            }
        }

        /// <summary>
        /// Checks communication with Solvarix backend.
        /// </summary>
        public async Task<bool> HasCommunication(CancellationToken cancellationToken)
        {
            // Cancellation is checked only here and below; later checks get the token itself.
            if (Xamarin.Essentials.Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet || cancellationToken.IsCancellationRequested)
            {
                return false;
            }

            var client = Client;
            if (client == null || cancellationToken.IsCancellationRequested)
            {
                return false;
            }

            var result = true;
            if (!_initialCommunicationChecked)
            {
                if (!await CheckInitialCommunicationAsync(client, cancellationToken)) result = false;
                // The flag is set even when the initial check fails, so later calls skip that
                // check whatever its result.
                _initialCommunicationChecked = true;
            }

            // Both checks run even after an earlier failure; result only records that a failure
            // happened.
            if (!await CheckProjectCommunicationAsync(client, cancellationToken)) result = false;
            if (!await CheckFileCommunicationAsync(client, cancellationToken)) result = false;

            return result;
        }
    }
}
