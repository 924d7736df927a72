/*
 * Request descriptors for change sets and batch reads: each type only supplies a relative URI and
 * an HTTP method to the shared PSetRequest base. Path values are marked JsonIgnore, so they travel
 * in the URI and not in the body.
 */
using System.Net.Http;
using Newtonsoft.Json;

namespace Brimeto.Connect.PSet
{
    /// <summary>
    /// Changes several PSets at once; the service answers 201 with the result inline or 202 when
    /// it finishes later.
    /// </summary>
    public class CreateChangeSetRequest : PSetRequest
    {
        public override string URI => "changesets";

        public override HttpMethod Method => HttpMethod.Post;
    }

    public class CreateChangeSetAsyncRequest : PSetRequest
    {
        public override string URI => "changesets/async";

        public override HttpMethod Method => HttpMethod.Post;
    }

    public class GetChangeSetStatusRequest : PSetRequest
    {
        [JsonIgnore]
        public string ChangeSetId { get; set; }

        /// <summary>
        /// With ChangeSetId cs1 the URI is changesets/cs1. Validate requires the id, and the HTTP
        /// method stays the base default.
        /// </summary>
        public override string URI => $"changesets/{Segment(ChangeSetId)}";

        public override void Validate() => Require(ChangeSetId, nameof(ChangeSetId));
    }

    public class BatchGetRequest : PSetRequest
    {
        public override string URI => "psets/batchget";

        public override HttpMethod Method => HttpMethod.Post;
    }
}
