using System;
using System.Collections;

/// <summary>
/// Turns JSON text into JsonObject, ObjectList and plain values, and writes such values back.
/// </summary>
internal sealed class JsonDeserializer {
	/// <summary>
	/// Reads the next value: a JsonObject for an object, an ObjectList for an array, otherwise the
	/// token's value (string, long, double, bool or null). Null at the end of the text.
	/// </summary>
	public object Deserialize(JsonReader reader) {
		if (!reader.MoveNext())
			return null;
		return ReadValue(reader);
	}

	private object ReadValue(JsonReader reader) {
		switch (reader.GetTokenType()) {
			case JsonToken.StartObject:
				JsonObject obj = new JsonObject();
				while (reader.MoveNext() && reader.GetTokenType() == JsonToken.PropertyName) {
					string name = (string)reader.GetValue();
					obj[name] = Deserialize(reader);
				}
				return obj;
			case JsonToken.StartArray:
				ObjectList list = new ObjectList();
				while (reader.MoveNext() && reader.GetTokenType() != JsonToken.EndArray)
					list.Add(ReadValue(reader));
				return list;
			default:
				return reader.GetValue();
		}
	}

	/// <summary>
	/// Writes dictionaries as objects, lists as arrays and the rest as values; a value of another
	/// type is written as its text.
	/// </summary>
	public void Serialize(JsonTextWriter writer, object value) {
		if (value == null) {
			writer.WriteNull();
		} else if (value is IDictionary) {
			writer.WriteStartObject();
			foreach (DictionaryEntry entry in (IDictionary)value) {
				writer.WritePropertyName(entry.Key.ToString());
				Serialize(writer, entry.Value);
			}
			writer.WriteEndObject();
		} else if (value is string) {
			writer.WriteValue((string)value);
		} else if (value is IList) {
			writer.WriteStartArray();
			foreach (object item in (IList)value)
				Serialize(writer, item);
			writer.WriteEndArray();
		} else {
			writer.WriteValue(value.ToString());
		}
	}
}
