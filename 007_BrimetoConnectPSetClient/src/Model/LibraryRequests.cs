/*
 * Library requests share the libraries/{LibraryId} path and its required-id check from
 * LibraryRequest. Subclasses add a suffix or pick a method, while creation posts to the bare
 * libraries collection.
 */
using System.Net.Http;
using Newtonsoft.Json;

namespace Brimeto.Connect.PSet
{
    public abstract class LibraryRequest : PSetRequest
    {
        [JsonIgnore]
        public string LibraryId { get; set; }

        public override string URI => $"libraries/{Segment(LibraryId)}";

        public override void Validate() => Require(LibraryId, nameof(LibraryId));
    }

    /// <summary>
    /// Derives from PSetRequest rather than LibraryRequest, so no LibraryId is required or put in
    /// the path.
    /// </summary>
    public class CreateLibraryRequest : PSetRequest
    {
        public override string URI => "libraries";

        public override HttpMethod Method => HttpMethod.Post;
    }

    public class GetLibraryRequest : LibraryRequest { }

    public class UpsertLibraryRequest : LibraryRequest
    {
        public override HttpMethod Method => HttpMethod.Put;
    }

    public class DeleteLibraryRequest : LibraryRequest
    {
        public override HttpMethod Method => HttpMethod.Delete;
    }

    public class SubscribeToLibraryRequest : LibraryRequest
    {
        public override string URI => base.URI + "/subscribe";

        public override HttpMethod Method => HttpMethod.Post;
    }

    public class GetLibraryPolicyRequest : LibraryRequest
    {
        public override string URI => base.URI + "/policy";
    }

    public class UpdateLibraryPolicyRequest : LibraryRequest
    {
        /// <summary>
        /// Same URI as GetLibraryPolicyRequest, for example libraries/L/policy; only the method
        /// differs, here PUT.
        /// </summary>
        public override string URI => base.URI + "/policy";

        public override HttpMethod Method => HttpMethod.Put;
    }
}
