/*
 * Definition requests build their URI on top of LibraryRequest's libraries/{LibraryId} path. Each
 * Validate calls the base first, so a deeper request checks the library id, then the definition
 * id, then its own value. Subclasses differ only in the path suffix and the HTTP method.
 */
using System.Net.Http;
using Newtonsoft.Json;

namespace Brimeto.Connect.PSet
{
    public class ListDefinitionsRequest : LibraryRequest
    {
        public override string URI => base.URI + "/definitions";
    }

    /// <summary>
    /// Shares the list URI libraries/{LibraryId}/definitions and only switches the method to POST.
    /// </summary>
    public class CreateDefinitionRequest : ListDefinitionsRequest
    {
        public override HttpMethod Method => HttpMethod.Post;
    }

    public abstract class DefinitionRequest : LibraryRequest
    {
        [JsonIgnore]
        public string DefinitionId { get; set; }

        /// <summary>
        /// With LibraryId L and DefinitionId D this gives libraries/L/definitions/D; the suffixes
        /// below append to it.
        /// </summary>
        public override string URI => $"{base.URI}/definitions/{Segment(DefinitionId)}";

        public override void Validate()
        {
            base.Validate();
            Require(DefinitionId, nameof(DefinitionId));
        }
    }

    public class GetDefinitionRequest : DefinitionRequest { }

    public class UpsertDefinitionRequest : DefinitionRequest
    {
        public override HttpMethod Method => HttpMethod.Put;
    }

    public class DeleteDefinitionRequest : DefinitionRequest
    {
        public override HttpMethod Method => HttpMethod.Delete;
    }

    public class SubscribeToDefinitionRequest : DefinitionRequest
    {
        public override string URI => base.URI + "/subscribe";

        public override HttpMethod Method => HttpMethod.Post;
    }

    public class ValidateAgainstSchemaRequest : DefinitionRequest
    {
        public override string URI => base.URI + "/validate";

        public override HttpMethod Method => HttpMethod.Post;
    }

    /// <summary>
    /// Has no Validate of its own, so only the library and definition ids are required.
    /// </summary>
    public class ListDefinitionVersionsRequest : DefinitionRequest
    {
        public override string URI => base.URI + "/versions";
    }

    public class GetDefinitionVersionRequest : DefinitionRequest
    {
        [JsonIgnore]
        public string Version { get; set; }

        /// <summary>
        /// LibraryId L, DefinitionId D and Version 3 yield libraries/L/definitions/D/versions/3.
        /// </summary>
        public override string URI => $"{base.URI}/versions/{Segment(Version)}";

        public override void Validate()
        {
            base.Validate();
            Require(Version, nameof(Version));
        }
    }

    public class GetDefinitionBySchemaVersionRequest : DefinitionRequest
    {
        [JsonIgnore]
        public string SchemaVersion { get; set; }

        /// <summary>
        /// SchemaVersion goes under the schemas branch, for example
        /// libraries/L/definitions/D/schemas/S.
        /// </summary>
        public override string URI => $"{base.URI}/schemas/{Segment(SchemaVersion)}";

        public override void Validate()
        {
            base.Validate();
            Require(SchemaVersion, nameof(SchemaVersion));
        }
    }
}
