using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Brimeto.Connect.SyncHelper.Client
{
    internal partial class UnixDateConverter
    {
        /// <summary>
        /// Reads milliseconds since 1970-01-01 UTC (a number or a numeric string) back into a UTC
        /// DateTime, or a DateTimeOffset when the target asks for one; null stays null.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            long milliseconds;
            if (reader.TokenType == JsonToken.Integer || reader.TokenType == JsonToken.Float)
            {
                milliseconds = Convert.ToInt64(reader.Value, CultureInfo.InvariantCulture);
            }
            else if (reader.TokenType == JsonToken.String &&
                     long.TryParse((string)reader.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out milliseconds))
            {
            }
            else
            {
                throw new JsonSerializationException($"Unexpected token {reader.TokenType} when reading a Unix date.");
            }

            DateTime date = Epoch.AddMilliseconds(milliseconds);
            Type target = Nullable.GetUnderlyingType(objectType) ?? objectType;
            if (target == typeof(DateTimeOffset))
            {
                return new DateTimeOffset(date);
            }

            return date;
        }
    }
}
