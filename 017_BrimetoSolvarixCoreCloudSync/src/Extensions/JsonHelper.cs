using Newtonsoft.Json;

namespace Brimeto.Solvarix.Core.Cloud.Sync
{
    /// <summary>
    /// JSON text of an object for the cloud log.
    /// </summary>
    public static class JsonHelper
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }
    }
}
