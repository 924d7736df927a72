using System.Net.Http;
using System.Threading.Tasks;

namespace Brimeto.Connect.Client
{
    /// <summary>
    /// Defines an interface to authorize Brimeto Connect Http requests
    /// </summary>
    public interface ICredentialsProvider
    {
        /// <summary>
        /// Authorizes a request.
        /// </summary>
        /// <param name="request">The http request to be authorized</param>
        Task AuthorizeAsync(HttpRequestMessage request);

        /// <summary>
        /// Invalidate existing credentials and authorizes a request.
        /// </summary>
        /// <param name="request">The http request to be authorized</param>
        /// <param name="response">The Brimeto Connect http response</param>
        Task InvalidateAndAuthorizeAsync(HttpRequestMessage request, HttpResponseMessage response);
    }
}
