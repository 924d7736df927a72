using System.Net.Http;

namespace Brimeto.Connect.Client.Common.Http
{
    internal static class HttpRequestMessageExtensions
    {
        /// <summary>
        /// True when the request can be sent again: it has no body or its body is held in memory
        /// (string, byte array, form content). A streamed body can be read only once.
        /// </summary>
        public static bool IsBuffered(this HttpRequestMessage request)
        {
            return request.Content == null || request.Content is ByteArrayContent;
        }
    }
}
