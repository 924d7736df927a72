using System;
using System.Collections.Generic;
using System.Net.Http;

namespace Brimeto.Connect.Client
{
    /// <summary>
    /// Defines the configuration options for a client.
    /// </summary>
    public interface IClientConfig
    {
        /// <summary>
        /// Gets the region to connect to.
        /// </summary>
        string Region { get; }

        /// <summary>
        /// Gets the environment to connect to.
        /// </summary>
        string Environment { get; }

        /// <summary>
        /// Gets the service base URI.
        /// </summary>
        /// <remarks>
        /// If it is not set, it can be determined based on the Environment, Regions and Stacks configuration.
        /// </remarks>
        Uri ServiceURI { get; }

        /// <summary>
        /// Gets the HTTP timeout used for all operations.
        /// </summary>
        TimeSpan? Timeout { get; }

        /// <summary>
        /// Gets the inner handler used by the http client.
        /// </summary>
        HttpMessageHandler InnerHandler { get; }

        /// <summary>
        /// Gets the delegating handlers used by the http client.
        /// </summary>
        IList<DelegatingHandler> HttpHandlers { get; }

        /// <summary>
        /// Gets a list of User-Agent entries used for HTTP transaction.
        /// </summary>
        ICollection<string> UserAgent { get; }

        /// <summary>
        /// Gets the retry configuration for the client.
        /// </summary>
        IRetryConfig RetryConfig { get; }

        /// <summary>
        /// Determines the final base URI for the client based on the configured settings.
        /// </summary>
        /// <returns>The base URI</returns>
        Uri DetermineServiceURI();
    }
}
