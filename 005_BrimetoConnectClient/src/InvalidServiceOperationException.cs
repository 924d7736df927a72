using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Brimeto.Connect.Client.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Brimeto.Connect.Client
{
    /// <summary>
    /// A failed service call: the HTTP status, the service's error code and message, and whether
    /// trying again may help (Retryable; InvalidCredentials when new credentials are needed).
    /// </summary>
    public class InvalidServiceOperationException : Exception
    {
        public InvalidServiceOperationException(string errorCode, string message)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        public string ErrorCode { get; private set; }

        public HttpStatusCode? StatusCode { get; private set; }

        public RetryableError Retryable { get; private set; }

        /// <summary>
        /// Set when refreshing the credentials after this error failed.
        /// </summary>
        public Exception TokenRefreshException { get; set; }

        /// <summary>
        /// Reads the error from a failed response. The body is expected as JSON with "errorcode"
        /// and "message"; without them the status name and a generic message are used.
        /// </summary>
        public static async Task<InvalidServiceOperationException> FromResponse(HttpResponseMessage response)
        {
            if (response == null)
            {
                throw new ArgumentNullException(nameof(response));
            }

            string errorCode = response.StatusCode.ToString();
            string message = Resources.ErrorMessageUnknown;
            var content = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (string.IsNullOrWhiteSpace(content))
            {
                message = Resources.BrimetoConnectClientNoResponseContent;
            }
            else
            {
                try
                {
                    var error = JObject.Parse(content);
                    errorCode = (string)error.GetValue("errorcode", StringComparison.OrdinalIgnoreCase) ?? errorCode;
                    message = (string)error.GetValue("message", StringComparison.OrdinalIgnoreCase) ?? message;
                }
                catch (JsonException)
                {
                    message = Resources.ResponseNotSupportedFormat;
                }
            }

            var exception = new InvalidServiceOperationException(errorCode, message)
            {
                StatusCode = response.StatusCode,
            };

            // 401 asks for new credentials; timeouts, throttling and server errors may pass on a
            // later try; other client errors will not.
            var status = (int)response.StatusCode;
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                exception.Retryable = new RetryableError { InvalidCredentials = true };
            }
            else if (response.StatusCode == HttpStatusCode.RequestTimeout || status == 429 || status >= 500)
            {
                exception.Retryable = new RetryableError();
            }

            return exception;
        }

        public override string ToString()
        {
            return $"{StatusCode} {ErrorCode}: {Message}";
        }
    }

    public class RetryableError
    {
        public bool InvalidCredentials { get; set; }
    }
}
