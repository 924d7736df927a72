using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Common;
using Brimeto.Connect.Client.Models;
using Brimeto.Connect.Data;
using Brimeto.Connect.Data.Models;
using Brimeto.Connect.Data.Sync;
using Microsoft.EntityFrameworkCore;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Storage;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public sealed partial class BrimetoConnectRepository : IRepository
    {
        #region Internal Methods

        async Task OnPullSynchronizationCompleted(string identifier, SyncProgressEventArgs<Todo> args)
        {
            // A SynchronizationException ends the method quietly, while any other exception
            // reaches the caller.
            try
            {
                // ConfigureAwait(false) lets the rest of the method resume on any thread.
                await UpdateBrimetoCloudProjectModelCreateDate(identifier).ConfigureAwait(false);
            }
            catch (SynchronizationException)
            {
            }
        }

        async Task OnPullSynchronizationCompleted(string identifier, SyncProgressEventArgs<LocalFile> args)
        {
        }

        #endregion

    }
}
