using System.Collections.Generic;
using Brimeto.Connect.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Brimeto.Connect.PSet
{
    /// <summary>
    /// Base of the PSet service replies; every field the service sends is kept in
    /// AdditionalProperties unless a named member takes it.
    /// </summary>
    public class PSetModel : IModel
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> AdditionalProperties { get; set; } = new Dictionary<string, JToken>();
    }

    public class PSet : PSetModel { }

    public class Definition : PSetModel { }

    public class Library : PSetModel { }

    public class Policy : PSetModel { }

    public class UserClaims : PSetModel { }

    public class SubscribeResponse : PSetModel { }

    public class SubscribeToResponse : PSetModel { }

    public class BatchGetResponse : PSetModel { }

    public class ChangeSetResponse : PSetModel { }

    public class ChangeSetResponseInitiated : PSetModel { }

    /// <summary>
    /// 201 reply of a change set: the result is inline.
    /// </summary>
    public class ChangeSetResponseInline : PSetModel { }

    /// <summary>
    /// 202 reply of a change set: accepted, its status is read later.
    /// </summary>
    public class ChangeSetResponseAccepted : PSetModel { }

    /// <summary>
    /// A page of results; Next is the URI of the following page, null on the last one.
    /// </summary>
    public class PSetsPage : PSetModel
    {
        [JsonProperty("next")]
        public string Next { get; set; }
    }

    public class DefinitionsPage : PSetModel
    {
        [JsonProperty("next")]
        public string Next { get; set; }
    }

    public class ValidationResponsePage : PSetModel
    {
        [JsonProperty("next")]
        public string Next { get; set; }
    }
}
