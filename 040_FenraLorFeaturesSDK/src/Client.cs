using BrimetoCloud.Authentication;
using FenraLor.Features.API;

namespace FenraLor.Features.SDK
{
    /// <summary>
    ///   BrideRo Features API client.
    /// </summary>
    public class Client : IClient
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="projects">API for project manipulation.</param>
        /// <param name="aggregations">API for aggregating features.</param>
        /// <param name="features">API for manipulating features.</param>
        /// <param name="tiles">API for tiles.</param>
        public Client(IProjects projects, IAggregations aggregations, IFeatures features, ITiles tiles)
        {
            // Takes the four sub-APIs as given, which lets callers supply their own
            // implementations.
            Projects = projects;
            Aggregations = aggregations;
            Features = features;
            Tiles = tiles;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tokenProvider">The bearer token provider callback to retrieve an Authorization token.</param>
        /// <param name="uriProvider">The Features API endpoint provider callback.</param>
        public Client(ITokenProvider tokenProvider, IBaseUriProvider uriProvider)
        {
            // Each sub-API gets its own RESTHttpClient from the same token and Uri providers, so
            // they share no connection state.
            Projects = new Projects(tokenProvider, uriProvider);
            Aggregations = new Aggregations(tokenProvider, uriProvider);
            Features = new Features(tokenProvider, uriProvider);
            Tiles = new Tiles(tokenProvider, uriProvider);
        }

        /// <summary>
        /// API for project manipulation
        /// </summary>
        public IProjects Projects { get; private set; }

        /// <summary>
        /// API for feature aggregations
        /// </summary>
        public IAggregations Aggregations { get; private set; }

        /// <summary>
        /// API for feature manipulation
        /// </summary>
        public IFeatures Features { get; private set; }

        /// <summary>
        /// API for tiles
        /// </summary>
        public ITiles Tiles { get; private set; }
    }
}
