using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FenraLor.Features.API.Converters
{
	/// <summary>
	/// Reads a JSON filter clause into the Clause class its members show: an "and" array gives an
	/// AndClause, an "or" array an OrClause, anything else a FilterCondition. Writing is left to
	/// the serializer.
	/// </summary>
	public class ClauseCreationConverter : JsonConverter
	{
		public override bool CanWrite => false;

		public override bool CanConvert(Type objectType) => typeof(Clause).IsAssignableFrom(objectType);

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null)
				return null;

			var jObject = JObject.Load(reader);
			Clause clause;
			if (jObject.GetValue(nameof(AndClause.And), StringComparison.OrdinalIgnoreCase) != null)
				clause = new AndClause();
			else if (jObject.GetValue(nameof(OrClause.Or), StringComparison.OrdinalIgnoreCase) != null)
				clause = new OrClause();
			else
				clause = new FilterCondition();

			using (var objectReader = jObject.CreateReader())
				serializer.Populate(objectReader, clause);
			return clause;
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			=> throw new NotSupportedException();
	}
}
