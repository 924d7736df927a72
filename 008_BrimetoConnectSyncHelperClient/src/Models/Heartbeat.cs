/*
 * Holds the permission cursor from permissionTs; the client returns "0" here when the service
 * sends 204.
 */
using Newtonsoft.Json;
using JsonSerializerAttributes = Newtonsoft.Json.JsonPropertyAttribute;

namespace Brimeto.Connect.SyncHelper.Client.Models
{
    public class Heartbeat
    {
        [JsonSerializerAttributes(PropertyName = "permissionTs", NullValueHandling = NullValueHandling.Ignore)]
        public string PermissionCursor { get; set; }
    }
}
