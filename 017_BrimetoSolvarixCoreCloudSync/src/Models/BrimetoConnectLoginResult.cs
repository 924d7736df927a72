/*
 * Extends the login outcome with a connected client instance, so a caller that reads the status
 * can also take the client from the same result.
 */
namespace Brimeto.Solvarix.Core.Cloud.Sync.Models
{
    using Connect.Client;

    public class BrimetoConnectLoginResult : LoginResult
    {
        private BrimetoConnectClient brimetoConnectClient;

        public BrimetoConnectClient BrimetoConnectClient
        {
            get
            {
                return this.brimetoConnectClient;
            }
            set
            {
                this.brimetoConnectClient = value;
            }
        }
    }
}
