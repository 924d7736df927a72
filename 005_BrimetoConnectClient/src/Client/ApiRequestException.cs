using System;
using System.Net;

namespace Brimeto.Connect.Client.Exceptions
{
    /// <summary>
    /// A Connect service answered a request with an error status.
    /// </summary>
    public class ApiRequestException : Exception
    {
        public ApiRequestException(HttpStatusCode statusCode, string message) : base(message)
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; }
    }
}
