using FenraLor.Features.API;
using FenraLor.Features.API.Converters;
using Newtonsoft.Json;

namespace FenraLor.Features.SDK
{
    /// <summary>
    /// Static functions for translating between a <see cref="FeatureCollection"/> and GeoJSON string data.
    /// </summary>
    public static class GeoJSON
    {
        /// <summary>
        /// Serialize a <see cref="FeatureCollection"/> as GeoJSON.
        /// </summary>
        /// <param name="fc">The feature collection.</param>
        /// <returns>The GeoJSON string data.</returns>
        public static string Serialize(this FeatureCollection fc)
        {
            // Null properties are dropped and enums are written as names, so output is compact and
            // needs these same settings to read back.
            return Newtonsoft.Json.JsonConvert.SerializeObject(fc, SerializerSettings);
        }

        /// <summary>
        /// Deserialize a <see cref="FeatureCollection"/> from GeoJSON.
        /// </summary>
        /// <param name="geoJSON">The GeoJSON data.</param>
        /// <returns>A <see cref="FeatureCollection"/></returns>
        public static FeatureCollection Deserialize(string geoJSON)
        {
            // A null or malformed string follows Json.NET behaviour: malformed input throws.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FeatureCollection>(geoJSON, SerializerSettings);
        }

        #region Protected Members

        /// <summary>
        /// A new settings object is built on every access, so callers cannot change shared
        /// settings.
        /// </summary>
        private static JsonSerializerSettings SerializerSettings
        {
            get
            {
                return new JsonSerializerSettings
                {
                    Formatting = Formatting.None,
                    Converters = new System.Collections.Generic.List<JsonConverter> 
                        {
                            new Newtonsoft.Json.Converters.StringEnumConverter(),
                            new GeometryCreationConverter()
                        },
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    NullValueHandling = NullValueHandling.Ignore,
                    ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver { NamingStrategy = new Newtonsoft.Json.Serialization.DefaultNamingStrategy { ProcessDictionaryKeys = false } }
                };
            }
        }
        #endregion
    }
}
