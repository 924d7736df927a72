/*
 * One file or folder row from the listing endpoints, mapped from the service's short JSON keys on
 * top of Entity's identity and audit fields. IsFolder is computed from Type, and ThumbnailUrl is
 * neither read from nor written to JSON.
 */
using System.Diagnostics;
using System.Dynamic;
using Newtonsoft.Json;
using JsonSerializerAttributes = Newtonsoft.Json.JsonPropertyAttribute;

namespace Brimeto.Connect.SyncHelper.Client.Models
{
    /// <summary>
    /// The debugger shows type, id, version id and name joined by colons.
    /// </summary>
    [DebuggerDisplay("{" + nameof(Type) + "}:{" + nameof(Identifier) + "}:{" + nameof(VersionIdentifier) + "}:{" + nameof(Name) + "}")]
    public class FolderItem : Entity
    {
        [JsonSerializerAttributes(PropertyName = "projectId")]
        public string ProjectIdentifier { get; set; }

        [JsonSerializerAttributes(PropertyName = "vid")]
        public string VersionIdentifier { get; set; }

        [JsonSerializerAttributes(PropertyName = "rv")]
        public long? Revision { get; set; }

        [JsonSerializerAttributes(PropertyName = "nm")]
        public string Name { get; set; }

        [JsonSerializerAttributes(PropertyName = "tp")]
        public string Type { get; set; }

        [JsonIgnore]
        public bool IsFolder
        {
            get
            {
                // Ordinal, case-sensitive comparison with FOLDER, so a lowercase value or a null
                // Type yields false.
                return this.Type == EntityType.Folder;
            }
        }

        [JsonSerializerAttributes(PropertyName = "md5")]
        public string Hash { get; set; }

        [JsonSerializerAttributes(PropertyName = "pid")]
        public string ParentIdentifier { get; set; }

        [JsonSerializerAttributes(PropertyName = "ptp")]
        public string ParentType { get; set; }

        /// <summary>
        /// Non-nullable, so a missing sz key leaves 0.
        /// </summary>
        [JsonSerializerAttributes(PropertyName = "sz")]
        public long Size { get; set; }

        [JsonIgnore]
        public string ThumbnailUrl { get; set; }

        /// <summary>
        /// Non-nullable like Size; an absent tc key reads as 0.
        /// </summary>
        [JsonSerializerAttributes(PropertyName = "tc")]
        public long TrianglesCount { get; set; }

        /// <summary>
        /// Defaults to false when the ro key is absent.
        /// </summary>
        [JsonSerializerAttributes(PropertyName = "ro")]
        public bool ReadOnly { get; set; }
    }
}
