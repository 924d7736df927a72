/*
 * One access grant on a folder, naming the principal by id, type and optional name, the access
 * level, and an optional action. Name and action are omitted from output when null, while the
 * other fields are written even when null.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using JsonSerializerAttributes = Newtonsoft.Json.JsonPropertyAttribute;

namespace Brimeto.Connect.SyncHelper.Client.Models
{
    [DebuggerDisplay("{" + nameof(PrincipalType) + "}:{" + nameof(PrincipalId) + "}:{" + nameof(AccessLevel) + "}")]
    public class Permission
    {
        [JsonSerializerAttributes(PropertyName = "id")]
        public string PrincipalId { get; set; }

        [JsonSerializerAttributes(PropertyName = "tp")]
        public string PrincipalType { get; set; }

        [JsonSerializerAttributes(PropertyName = "nm", NullValueHandling = NullValueHandling.Ignore)]
        public string PrincipalName { get; set; }

        [JsonSerializerAttributes(PropertyName = "acl")]
        public string AccessLevel { get; set; }

        [JsonSerializerAttributes(PropertyName = "act", NullValueHandling = NullValueHandling.Ignore)]
        public string Action { get; set; }
    }
}
