/*
 * Builds a client for the Brimeto Connect maps service. The parameterless constructor resolves
 * diagnostics, the service URL provider, the authentication handler and notifications from
 * DependencyManager, and the other two constructors chain to it before setting test mode or
 * replacing the handler. The REST client is built on first use from the service URI read at
 * construction.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using Brimeto.Connect.Maps.Model;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Connect.Maps
{
    public partial class ConnectMaps : IConnectMaps
    {
        private const string Client = "[ConnectMaps]";

        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
        private readonly INotificationManager notifications;
        private readonly IServiceUrlProvider serviceUrlProvider;
        private readonly IAuthenticationHandler authenticationHandler;


        private RestClient restClient;
        private List<RegionModel> regions;

        private readonly bool TestMode;

        private string BrimetoConnectMapsServiceUri = null;

        /// <summary>
        /// Built on first read and cached in restClient. With these settings, HTTP and
        /// deserialization errors throw instead of returning a failed response, and the cookie
        /// container keeps cookies across every request sent through this one client.
        /// </summary>
        private RestClient _restClient => restClient ??=
            new RestClient(BrimetoConnectMapsServiceUri)
            {
                CookieContainer = new CookieContainer(),
                FailOnDeserializationError = true,
                ThrowOnAnyError = true,
                ThrowOnDeserializationError = true,
                UserAgent = "Solvarix",
            };

        public ConnectMaps()
        {
            diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            serviceUrlProvider = DependencyManager.Get<IServiceUrlProvider>();
            // Copied once from the provider here; the lazy client above is built from this copied
            // value.
            BrimetoConnectMapsServiceUri = serviceUrlProvider.BrimetoConnectMapsServiceUri;
            authenticationHandler = DependencyManager.Get<IAuthenticationHandler>();
            notifications = DependencyManager.Get<INotificationManager>();
        }

        public ConnectMaps(bool testMode) : this()
        {
            // this() has already resolved all dependencies before test mode is set.
            TestMode = testMode;
        }

        /// <summary>
        /// A client that signs in through the given handler; used for the client of another region.
        /// </summary>
        public ConnectMaps(IAuthenticationHandler authentication) : this()
        {
            // Overwrites the handler that this() resolved; a readonly field can still be assigned
            // inside a constructor.
            authenticationHandler = authentication;
        }

        /// <summary>
        /// Starts as an empty string and is exposed read-only through LocationId.
        /// </summary>
        private string locationId = string.Empty;
        public string LocationId => locationId;

        public async Task<bool> Logout()
        {
            return true;
        }

        public async Task<IConnectMaps> LoginRegion(string locationId, CancellationToken cancellationToken)
        {
            return this;
        }

        private async Task<RestRequest> RequestFactory(string locationId)
        {
            return new RestRequest();
        }

    }
}
