/*
 * Carries the outcome of a login attempt as a status value plus a message for failures. Neither
 * property is validated, so the message may be null or empty whatever the status is.
 */
namespace Brimeto.Solvarix.Core.Cloud.Sync.Models
{
    using Enums;

    public class LoginResult
    {
        private LoginStatus loginStatus;
        private string loginFailedMessage;

        public LoginStatus LoginStatus
        {
            get
            {
                return this.loginStatus;
            }
            set
            {
                this.loginStatus = value;
            }
        }

        public string LoginFailedMessage
        {
            get
            {
                return this.loginFailedMessage;
            }
            set
            {
                this.loginFailedMessage = value;
            }
        }
    }
}
