using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Brimeto.Connect.Client
{
    /// <summary>
    /// Interface implemented by all objects model.
    /// </summary>
    public interface IModel
    {
        /// <summary>
        /// Invalid or not recognized values.
        /// </summary>
        [JsonExtensionData]
        IDictionary<string, JToken> AdditionalProperties { get; }
    }
}
