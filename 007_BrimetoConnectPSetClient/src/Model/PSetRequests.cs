/*
 * PSet requests: listing per definition or per link, and get, put, delete, subscribe and versions
 * of one link's PSet under a definition. Paths extend DefinitionRequest's
 * libraries/{LibraryId}/definitions/{DefinitionId}, while the link-wide list and subscribe use
 * top-level psets. The link and deleted filters become query parameters through one shared
 * builder.
 */
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;

namespace Brimeto.Connect.PSet
{
    /// <summary>
    /// PSets of one definition, optionally only those of one link; Deleted asks for deleted ones
    /// too.
    /// </summary>
    public class ListPSetsRequest : DefinitionRequest
    {
        [JsonIgnore]
        public string Link { get; set; }

        [JsonIgnore]
        public bool? Deleted { get; set; }

        public override string URI => base.URI + "/psets";

        /// <summary>
        /// Link and Deleted go to the query string, not the path; an empty Link lists the whole
        /// definition.
        /// </summary>
        public override IDictionary<string, string> AdditionalQueryParameters => LinkQuery(Link, Deleted);

        /// <summary>
        /// Adds only the filters that are set. Link a with deleted false gives link=a and
        /// deleted=false, while a null deleted and an empty link give an empty dictionary, so false
        /// and unset are different requests.
        /// </summary>
        internal static IDictionary<string, string> LinkQuery(string link, bool? deleted)
        {
            var query = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(link))
            {
                query.Add("link", link);
            }

            if (deleted.HasValue)
            {
                query.Add("deleted", deleted.Value ? "true" : "false");
            }

            return query;
        }
    }

    /// <summary>
    /// PSets of one link across all libraries and definitions.
    /// </summary>
    public class ListPSetsOfLinkRequest : PSetRequest
    {
        [JsonIgnore]
        public string Link { get; set; }

        [JsonIgnore]
        public bool? Deleted { get; set; }

        public override string URI => "psets";

        public override IDictionary<string, string> AdditionalQueryParameters => ListPSetsRequest.LinkQuery(Link, Deleted);

        /// <summary>
        /// Unlike the per-definition list, a link is required here; the query still comes from
        /// LinkQuery.
        /// </summary>
        public override void Validate() => Require(Link, nameof(Link));
    }

    /// <summary>
    /// Inherits Link, Deleted, the query and the required link, and changes only the path and the
    /// method.
    /// </summary>
    public class SubscribeToPSetsOfLinkRequest : ListPSetsOfLinkRequest
    {
        public override string URI => "psets/subscribe";

        public override HttpMethod Method => HttpMethod.Post;
    }

    /// <summary>
    /// The PSet of one link within a definition.
    /// </summary>
    public abstract class PSetOfLinkRequest : DefinitionRequest
    {
        [JsonIgnore]
        public string Link { get; set; }

        /// <summary>
        /// Here the link is a path segment, for example libraries/L/definitions/D/psets/k, not a
        /// query value.
        /// </summary>
        public override string URI => $"{base.URI}/psets/{Segment(Link)}";

        public override void Validate()
        {
            base.Validate();
            Require(Link, nameof(Link));
        }
    }

    public class GetPSetRequest : PSetOfLinkRequest { }

    public class PutPSetRequest : PSetOfLinkRequest
    {
        public override HttpMethod Method => HttpMethod.Put;
    }

    public class DeletePSetRequest : PSetOfLinkRequest
    {
        public override HttpMethod Method => HttpMethod.Delete;
    }

    public class SubscribeToPSetRequest : PSetOfLinkRequest
    {
        public override string URI => base.URI + "/subscribe";

        public override HttpMethod Method => HttpMethod.Post;
    }

    public class ListPSetVersionsRequest : PSetOfLinkRequest
    {
        public override string URI => base.URI + "/versions";
    }

    public class GetPSetVersionRequest : PSetOfLinkRequest
    {
        [JsonIgnore]
        public string Version { get; set; }

        /// <summary>
        /// Gives .../psets/k/versions/2; Validate checks the library, definition, link and then
        /// version.
        /// </summary>
        public override string URI => $"{base.URI}/versions/{Segment(Version)}";

        public override void Validate()
        {
            base.Validate();
            Require(Version, nameof(Version));
        }
    }
}
