using System.Diagnostics;
using JsonSerializerAttributes = Newtonsoft.Json.JsonPropertyAttribute;

namespace Brimeto.Connect.SyncHelper.Client.Models
{
    /// <summary>
    /// A minimal class meant to only allow identification of objects.
    /// </summary>
    [DebuggerDisplay("Id={" + nameof(Identifier) + "}")]
    public class ObjectIdentity
    {
        [JsonSerializerAttributes(PropertyName = "id")]
        public string Identifier { get; set; }
    }
}
