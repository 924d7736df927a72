/*
 * Json.NET date converter that writes DateTime and DateTimeOffset values as whole milliseconds
 * since the Unix epoch in UTC.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Brimeto.Connect.SyncHelper.Client
{
    internal partial class UnixDateConverter : DateTimeConverterBase
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is DateTime || value is DateTimeOffset)
            {
                // DateTimeOffset values go through UtcDateTime; Unspecified DateTime values are
                // taken as UTC, and only Local ones are converted.
                DateTime date = value is DateTimeOffset offset ? offset.UtcDateTime : (DateTime)value;
                if (date.Kind == DateTimeKind.Local)
                {
                    date = date.ToUniversalTime();
                }
                TimeSpan elapsed = date - Epoch;
                // Dates before the epoch are rejected instead of being written as negative
                // numbers.
                if (elapsed.TotalMilliseconds < 0)
                {
                    throw new ArgumentOutOfRangeException("Unix epoc starts January 1st, 1970");
                }
                // The cast truncates sub-millisecond ticks, so 1.9 ms after the epoch writes 1.
                long milliseconds = (long)elapsed.TotalMilliseconds;
                writer.WriteValue(milliseconds);
                return;
            }

            // Any non-date value, including null, fails here.
            throw new InvalidOperationException("Expected date object value.");
        }
    }
}
