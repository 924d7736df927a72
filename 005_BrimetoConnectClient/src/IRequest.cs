/*
 * Describes an outgoing request by its URI, method, content type, accepted response types and
 * extra query parameters, all kept out of JSON, and adds validation and body serialization.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;

namespace Brimeto.Connect.Client
{
    /// <summary>
    /// Interface implemented by all objects models.
    /// </summary>
    public interface IRequest
    {
        [JsonIgnore]
        string URI { get; }

        [JsonIgnore]
        HttpMethod Method { get; }

        [JsonIgnore]
        string ContentType { get; }

        [JsonIgnore]
        string[] AcceptedResponseContentTypes { get; }

        [JsonIgnore]
        IDictionary<string, string> AdditionalQueryParameters { get; }

        void Validate();

        HttpContent Serialize();
    }
}
