/*
 * Declares the contract for reading login tokens, user identity and sign-in state asynchronously,
 * and for reading and setting network credentials synchronously.
 */
using System.Net;
using System.Threading.Tasks;
using Brimeto.Connect.Client;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Utils.Interfaces
{
    public interface IAuthenticationHandler
    {
        ICredentialsProvider CredentialsProvider { get; }

        Task<string> GetIdTokenRefreshed();

        Task<bool> GetAuthenticated();

        Task<string> GetUserTid();

        Task<string> GetAccessToken();

        Task<string> GetRefreshToken();

        Task<string> GetIdToken();

        Task<string> GetUserEMail();

        Task Logout();

        NetworkCredential WebDavNetworkCredential { get; set; }

        /// <summary>
        /// GetCredential and SetCredentials are keyed by CloudMode, beside the separate
        /// WebDavNetworkCredential property.
        /// </summary>
        NetworkCredential GetCredential(CloudMode cloudMode);

        void SetCredentials(CloudMode cloudMode, NetworkCredential networkCredential);
    }
}
