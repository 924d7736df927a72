using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace Brimeto.Connect.Client.Common
{
    /// <summary>
    /// Settable client configuration. An explicit ServiceURI wins; otherwise the service URI is
    /// looked up for the Region by the service-specific subclass.
    /// </summary>
    public class ClientConfig : IClientConfig
    {
        public string Region { get; set; }

        public string Environment { get; set; }

        public Uri ServiceURI { get; set; }

        public TimeSpan? Timeout { get; set; }

        public HttpMessageHandler InnerHandler { get; set; }

        public IList<DelegatingHandler> HttpHandlers { get; set; } = new List<DelegatingHandler>();

        public ICollection<string> UserAgent { get; set; } = new List<string>();

        public IRetryConfig RetryConfig { get; set; }

        public Uri DetermineServiceURI()
        {
            return ServiceURI ?? GetServiceURIForRegion(Region);
        }

        /// <summary>
        /// Each service knows its own regional addresses; without an override only an explicit
        /// ServiceURI can be used.
        /// </summary>
        public virtual Uri GetServiceURIForRegion(string region)
        {
            throw new InvalidDataException("Service URI cannot be determined because the ServiceURI is not set.");
        }
    }
}
