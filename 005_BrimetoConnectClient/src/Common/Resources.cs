/*
 * Holds constant message texts: a generic unknown error, and response content that is not JSON or
 * is missing.
 */
namespace Brimeto.Connect.Client.Common
{
    internal static class Resources
    {
        public const string ErrorMessageUnknown = "Unknown error";

        public const string ResponseNotSupportedFormat = "Http response content is not in JSON format.";
        public const string BrimetoConnectClientNoResponseContent = "The server did not provide a response with the expected content.";
    }
}
