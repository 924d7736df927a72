using System;

namespace FenraLor.Features.SDK
{
    /// <summary>
    /// Default implementation of IBaseUriProvider
    /// </summary>
    public class DefaultBaseUriProvider : IBaseUriProvider
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="baseUri">The API endpoint.</param>
        public DefaultBaseUriProvider(Uri baseUri)
        {
            // The Uri is stored as given; nothing here checks it for null.
            BaseUri = baseUri;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stack">One of 'LOCAL','DEVELOPMENT','DEV','TEST','TESTING','QA','STAGING','STAGE','STAG','PROD','PRODUCTION'</param>
        /// <param name="region">The regional cluster name.</param>
        public DefaultBaseUriProvider(string stack, string region)
        {
            // May leave BaseUri null for an unknown stack or region, and the sub-API constructors
            // then receive a null base Uri.
            BaseUri = APIUris.GetAPIUri(stack, region);
        }

        /// <summary>
        /// The Uri of the features API endpoint.
        /// </summary>
        public Uri BaseUri { get; private set; }
    }
}
