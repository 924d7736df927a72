using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Common.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Brimeto.Connect.PSet
{
    /// <summary>
    /// Base of all PSet service requests. The request names its resource (URI relative to the
    /// service URI, method, query); requests that send a body serialize themselves, so their
    /// path ids are JsonIgnore'd and the payload fields travel in AdditionalProperties.
    /// </summary>
    public abstract class PSetRequest : IRequest
    {
        protected const string JsonMediaType = "application/json";

        [JsonIgnore]
        public abstract string URI { get; }

        [JsonIgnore]
        public virtual HttpMethod Method => HttpMethod.Get;

        [JsonIgnore]
        public virtual string ContentType => JsonMediaType;

        [JsonIgnore]
        public virtual string[] AcceptedResponseContentTypes => new[] { JsonMediaType };

        [JsonIgnore]
        public virtual IDictionary<string, string> AdditionalQueryParameters => null;

        /// <summary>
        /// Payload fields of requests that send a body.
        /// </summary>
        [JsonExtensionData]
        public IDictionary<string, JToken> AdditionalProperties { get; set; } = new Dictionary<string, JToken>();

        public virtual void Validate()
        {
        }

        /// <summary>
        /// GET and DELETE send no body; other methods send the request as JSON.
        /// </summary>
        public virtual HttpContent Serialize()
        {
            if (Method == HttpMethod.Get || Method == HttpMethod.Delete)
            {
                return null;
            }

            var content = new StringContent(JsonConvert.SerializeObject(this), Encoding.UTF8);
            content.Headers.ContentType = new MediaTypeHeaderValue(ContentType);
            return content;
        }

        public virtual HttpRequestBuilder AddStandardRequestData(HttpRequestBuilder requestBuilder)
        {
            requestBuilder = requestBuilder.AcceptJson();
            var content = Serialize();
            if (content != null)
            {
                requestBuilder = requestBuilder.WithContent(content);
            }

            return requestBuilder;
        }

        public virtual HttpRequestBuilder AddCustomRequestData(HttpRequestBuilder requestBuilder)
        {
            return requestBuilder;
        }

        protected static void Require(string value, string name)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException($"{name} must be set.", name);
            }
        }

        protected static string Segment(string value)
        {
            return Uri.EscapeDataString(value ?? string.Empty);
        }
    }

    /// <summary>
    /// GET of a given URI, used to follow the Next link of a page.
    /// </summary>
    public class GetRequest : PSetRequest
    {
        [JsonIgnore]
        public string ResourceURI { get; set; }

        public override string URI => ResourceURI;

        public override void Validate() => Require(ResourceURI, nameof(ResourceURI));
    }

    public class GetMeRequest : PSetRequest
    {
        public override string URI => "users/me";
    }

    public class SubscribeRequest : PSetRequest
    {
        public override string URI => "subscriptions";

        public override HttpMethod Method => HttpMethod.Post;
    }
}
