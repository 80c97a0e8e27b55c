// Stands in for MiniJSON (the single-file Unity JSON helper): objects -> Dictionary<string,object>,
// arrays -> List<object>, whole numbers -> long, other numbers -> double, string, bool, null.
// Parsing and writing are handed to Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>Parses JSON text; null for null or malformed text, as MiniJSON gives.</summary>
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try {
				using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double }) {
					if (!reader.Read()) return null;
					return ReadValue(reader);
				}
			} catch (JsonException) {
				return null;
			}
		}

		static object ReadValue(JsonTextReader reader)
		{
			switch (reader.TokenType) {
			case JsonToken.StartObject:
				var dict = new Dictionary<string, object>();
				while (reader.Read() && reader.TokenType == JsonToken.PropertyName) {
					var key = (string)reader.Value;
					reader.Read();
					dict[key] = ReadValue(reader);
				}
				return dict;
			case JsonToken.StartArray:
				var list = new List<object>();
				while (reader.Read() && reader.TokenType != JsonToken.EndArray)
					list.Add(ReadValue(reader));
				return list;
			case JsonToken.Integer:
				return reader.Value is System.Numerics.BigInteger big ? (double)big : reader.Value;
			default:
				return reader.Value;
			}
		}

		/// <summary>Writes dictionaries, lists, strings, bools, numbers and null as JSON; anything else as its ToString() text.</summary>
		public static string Serialize(object obj)
		{
			var sw = new StringWriter(CultureInfo.InvariantCulture);
			using (var writer = new JsonTextWriter(sw)) WriteValue(writer, obj);
			return sw.ToString();
		}

		static void WriteValue(JsonTextWriter writer, object value)
		{
			if (value == null) {
				writer.WriteNull();
			} else if (value is string || value is char) {
				writer.WriteValue(value.ToString());
			} else if (value is bool b) {
				writer.WriteValue(b);
			} else if (value is IDictionary dict) {
				writer.WriteStartObject();
				foreach (DictionaryEntry e in dict) {
					writer.WritePropertyName(e.Key.ToString());
					WriteValue(writer, e.Value);
				}
				writer.WriteEndObject();
			} else if (value is IList list) {
				writer.WriteStartArray();
				foreach (var item in list) WriteValue(writer, item);
				writer.WriteEndArray();
			} else if (value is float || value is double || value is decimal) {
				writer.WriteRawValue(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
			} else if (value.GetType().IsPrimitive) {
				writer.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture));
			} else {
				writer.WriteValue(value.ToString());
			}
		}
	}
}
