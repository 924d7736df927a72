using Brimeto.Connect.Client.Common;

namespace Brimeto.Connect.Client
{
    /// <summary>
    /// The base client.
    /// </summary>
    public interface IClient
    {
        /// <summary>
        /// Gets the client configuration used to instantiate this client
        /// </summary>
        IClientConfig Config { get; }
    }
}
