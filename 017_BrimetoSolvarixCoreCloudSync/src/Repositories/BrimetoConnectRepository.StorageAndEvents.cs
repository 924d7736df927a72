using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Connect.Client;
using Brimeto.Connect.Data;
using Brimeto.Connect.Data.Models;
using Brimeto.Connect.Data.Sync;
using Brimeto.Connect.Data.Sync.Relation;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.unv;
using Brimeto.Connect.Client.Common;
using Brimeto.Solvarix.Core.Cloud.Sync.Processor;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public sealed partial class BrimetoConnectRepository : IRepository
    {
        /// <summary>
        /// Subscribers receive only the project Id, and only through the On... helpers below, which
        /// skip null models.
        /// </summary>
        public event EventHandler<Guid> SolvarixProjectAddedGuid;
        public event EventHandler<Guid> SolvarixProjectRemovedGuid;
        public event EventHandler<Guid> SolvarixProjectUpdatedGuid;

        /// <summary>
        /// Gets the first file of the todo if available.
        /// If the todo has no file, null is returned.
        /// </summary>
        private LocalFile TryGetFileFromTodo(IStorage storage, Todo todo)
        {
            if (todo is null)
                return null;

            // Get first relation that is of category "Todo"-"File"
            foreach (var attachment in storage.Attachments.Where(r => Relations.IsTodoFileRelation(r, todo)).ToList())
            {
                // A relation whose target file is not in storage yields null, and the loop moves
                // on to the next relation instead of stopping.
                var cloudFile = storage.Files[attachment.Target.Identifier];

                // Return that file directly
                if (cloudFile is not null)
                    return cloudFile;
            }

            return null;
        }

        private Todo TryGetTodoFromFile(IStorage storage, LocalFile localFile)
        {
            // Only non-folder files whose names end in ".pdt" qualify; the check is
            // case-sensitive, so "plan.PDT" returns null.
            if (localFile is null ||
                localFile.IsFolder ||
                !localFile.Name.EndsWith(".pdt"))
            {
                return null;
            }

            // Get first relation that is of category "Todo"-"File"
            foreach (var attachment in storage.Attachments.Where(r => Relations.IsTodoFileRelation(r, localFile)).ToList())
            {
                // This reads the Source side of the same relation that TryGetFileFromTodo reads
                // from the Target side.
                var todo = storage.Todos[attachment.Source.Identifier];

                // Return that todo directly
                if (todo is not null)
                    return todo;
            }

            return null;
        }

        private async Task CreateTodoForLocalPdtFile(Project cloudProject, Todo selectedTodo, LocalFile selctedLocalFile)
        {
            if (cloudProject is null)
                return;

            if (!selctedLocalFile.Name.EndsWith(".pdt"))
                return;

            if (selectedTodo is not null && TryGetFileFromTodo(cloudProject.Storage, selectedTodo) is not null)
                return;

            try
            {
                var newTodo = new Todo
                {
                    Label = selctedLocalFile.Name,
                };

                cloudProject.Storage.Todos.Add(newTodo);

                cloudProject.CreateRelation(newTodo, selctedLocalFile);
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "Create Todo For Solvarix File Error");
            }

            await cloudProject.UploadPendingAsync().ConfigureAwait(false);
        }

        private IStorage TryGetBrimetoConnectDatabase(string pdabId)
        {
            try
            {
                // Each database is a file named by the pdab id inside the Brimeto Connect folder.
                var brimetoConnectFilePath = Path.Combine(folderProvider.BrimetoConnectDir, pdabId);

                // For example, pdabId "abc" resolves to the file "abc" directly inside
                // BrimetoConnectDir.
                return TryGetDatabaseAt(brimetoConnectFilePath);
            }
            catch (Exception ex)
            {
                diagnostics.LaunchpadDiagnostics(ex, "");
            }
            return null;
        }

        private IStorage TryGetDatabaseAt(string databaseFilePath)
        {
            IStorage storage = null;

            try
            {
                storage = new Brimeto.Connect.Data.Storage(databaseFilePath);
            }
            catch (Exception ex)
            {
                diagnostics.LaunchpadDiagnostics(ex,
                    $"[BrimetoConnectRepository] database file in \"{databaseFilePath}\" could not be loaded");
                return null;
            }

            // Construction alone does not prove the database exists, so a missing file also gives
            // null.
            return Brimeto.Connect.Data.Storage.Exists(databaseFilePath) ? storage : null;
        }

        private BrimetoConnectClient GetClient()
        {
            // The Uri is built outside the try, so an invalid service URI throws to the caller;
            // only client construction errors become null.
            var tcConfig = new BrimetoConnectClientConfig
            {
                ServiceURI = new Uri(serviceUrlProvider.BrimetoConnectServiceUri)
            };
            try
            {
                return new BrimetoConnectClient(tcConfig, authenticationHandler.CredentialsProvider);
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "Error creating BrimetoConnectClient", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.MESSAGE_NOTHING_IMPORTANT);

                return null;
            }
        }

        public Task<LoginResult> VerifyLogin(CloudLoginModel cloudLoginModel)
        {
            var client = GetClient();

            // This source is never cancelled here, so the call is bounded only by what
            // InitializeUserWithTimeout applies.
            var cts = new CancellationTokenSource();

            return InitializeUserWithTimeout(client, cts.Token);
        }

        public async Task<LoginResult> LoginAsync(CancellationToken cancellationToken)
        {
            // Unlike VerifyLogin, this uses the shared Client and the caller's token instead of a
            // fresh client.
            var client = Client;

            return await InitializeUserWithTimeout(client, cancellationToken);
        }

        public async Task Logout()
        {
            // Logout builds its own fresh client instead of using the shared Client.
            var client = GetClient();

            var loginResult = await GetLogoutAsyncInternal(client);
        }

        private void OnSolvarixProjectAdded(SolvarixProjectModel solvarixProjectModel)
        {
            if (solvarixProjectModel is null)
                return;

            // With no subscribers, the null-conditional invoke does nothing.
            SolvarixProjectAddedGuid?.Invoke(this, solvarixProjectModel.Id);
        }

        private void OnSolvarixProjectRemoved(SolvarixProjectModel solvarixProjectModel)
        {
            if (solvarixProjectModel is null)
                return;

            SolvarixProjectRemovedGuid?.Invoke(this, solvarixProjectModel.Id);
        }

        private void OnSolvarixProjectUpdated(SolvarixProjectModel solvarixProjectModel)
        {
            if (solvarixProjectModel is null)
                return;

            SolvarixProjectUpdatedGuid?.Invoke(this, solvarixProjectModel.Id);
        }
    }
}
