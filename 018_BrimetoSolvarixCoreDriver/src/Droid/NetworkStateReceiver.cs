/*
 * Handles Android broadcasts by reading Xamarin.Essentials connectivity, logging it at debug level
 * and passing the connected flag to the application's ISolvarix, if one exists.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Core.Driver.Droid
{
    public class NetworkStateReceiver : BroadcastReceiver
    {
        private readonly IDiagnostics.IDiagnostics Diagnostics;
        public NetworkStateReceiver()
        {
            // Resolved once per receiver instance, so DependencyManager must already hold the
            // diagnostics service.
            Diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // Only Internet access counts as connected; local or constrained access reports false.
            bool networConnected = Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet;
            Diagnostics.CommonDiagnostics("NetworkStateReceiver", "Network connectivity change, connected:" + networConnected.ToString(), DiagnosticsLevel.Debug);
            ISolvarix solvarix = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix;
            // With no ISolvarix set, the change is only logged.
            if (solvarix != null)
            {
                solvarix.SendNetworkStateChanged(networConnected);
            }
        }
    }
}
