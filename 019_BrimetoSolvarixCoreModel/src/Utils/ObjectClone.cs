using Newtonsoft.Json;

namespace Brimeto.Solvarix.Core.Utils
{
    /// <summary>
    /// Deep copies of model objects, made by writing them to JSON and reading them back.
    /// </summary>
    public static class ObjectClone
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        public static T Clone<T>(T source)
        {
            if (source == null)
            {
                return default(T);
            }
            string json = JsonConvert.SerializeObject(source, typeof(T), Settings);
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }
    }
}
