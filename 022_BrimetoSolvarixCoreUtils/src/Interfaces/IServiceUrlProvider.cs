using Brimeto.Identity.OAuth;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Utils.Interfaces
{
    /// <summary>
    /// Collects and distributes URL info for services utilized in the app
    /// </summary>
    public interface IServiceUrlProvider
    {
        /// <summary>
        /// Deployment environment values can be set at run time, while credentials and service
        /// addresses are read-only here.
        /// </summary>
        BrimetoEndpointType BrimetoServicesDeploymentEnvironmentType { get; set; }
        EnvironmentType SolvarixServicesDeploymentEnvironmentType { get; set; }
        /// <summary>
        /// Client credentials for Brimeto Connect and the Solvarix processor are exposed separately.
        /// </summary>
        ClientCredentials BrimetoConnectClientCredential { get; }
        ClientCredentials SolvarixProcessorClientCredential { get; }
        string BrimetoConnectServiceUri { get; }
        string BrimetoAuthorityServiceUri { get; }
        string BrimetoConnectMapsServiceUri { get; }
        string UserCoordinateSystemServiceUri { get;  }
        string GeoIpSystemServiceUri { get; }
        string MapTileSystemServiceUri { get; }
        string SolvarixProcessorServiceUri { get; }
        string SolvarixProcessorAuthorityUri { get; }
    }
    
}
