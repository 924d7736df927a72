using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Brimeto.Connect.Client.Common.Http
{
    /// <summary>
    /// Collects the parts of one request on a given HttpClient and sends it. Every With*/Accept*
    /// call returns the same builder.
    /// </summary>
    public class HttpRequestBuilder
    {
        private const string JsonMediaType = "application/json";
        private readonly HttpClient client;
        private readonly HttpRequestMessage request;

        public HttpRequestBuilder(HttpClient client, HttpMethod method, Uri requestUri)
        {
            this.client = client ?? throw new ArgumentNullException(nameof(client));
            request = new HttpRequestMessage(method, requestUri);
        }

        /// <summary>
        /// Sets "Authorization: Bearer token"; a null or empty token leaves authorization to the
        /// credentials provider.
        /// </summary>
        public HttpRequestBuilder WithAuthBearer(string accessToken)
        {
            if (!string.IsNullOrEmpty(accessToken))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            }

            return this;
        }

        /// <summary>
        /// Marks the request so the credentials provider adds no credentials.
        /// </summary>
        public HttpRequestBuilder SkipAuthorization()
        {
            request.Properties["SkipAuthorization"] = true;
            return this;
        }

        public HttpRequestBuilder AcceptJson()
        {
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(JsonMediaType));
            return this;
        }

        /// <summary>
        /// Sends If-Match with the given entity tag; null sends none.
        /// </summary>
        public HttpRequestBuilder IfMatch(string entityTag)
        {
            if (entityTag != null)
            {
                request.Headers.IfMatch.Add(EntityTagHeaderValue.Parse(entityTag));
            }

            return this;
        }

        public HttpRequestBuilder WithContent(HttpContent content)
        {
            request.Content = content;
            return this;
        }

        public Task<HttpResponseMessage> SendAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendAsync(HttpCompletionOption.ResponseContentRead, cancellationToken);
        }

        public Task<HttpResponseMessage> SendAsync(HttpCompletionOption completionOption, CancellationToken cancellationToken = default(CancellationToken))
        {
            return client.SendAsync(request, completionOption, cancellationToken);
        }
    }
}
