// Stands in for JsonFx.Json (JsonReader / JsonWriter) of the JsonFx 1.x library: JSON is mapped onto
// the public fields and the properties (setter of any access) of a type by name, enums by name or
// number. The work is handed to Newtonsoft.Json.
using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
	class MemberResolver : DefaultContractResolver
	{
		internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings {
			ContractResolver = new MemberResolver(),
			NullValueHandling = NullValueHandling.Ignore,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
			Converters = { new StringEnumConverter() },
		};

		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
		{
			var property = base.CreateProperty(member, memberSerialization);
			// JsonFx reads and writes only properties that have both a getter and a setter.
			var info = member as PropertyInfo;
			if (info != null) property.Writable = property.Readable = info.GetGetMethod() != null && info.GetSetMethod(true) != null;
			return property;
		}
	}

	public static class JsonReader
	{
		/// <summary>JSON text to T; JSON null gives default(T).</summary>
		public static T Deserialize<T>(string value)
		{
			var token = JToken.ReadFrom(new JsonTextReader(new StringReader(value)) { DateParseHandling = DateParseHandling.None });
			return token.Type == JTokenType.Null ? default(T) : token.ToObject<T>(JsonSerializer.Create(MemberResolver.Settings));
		}
	}

	public static class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value, MemberResolver.Settings);
		}
	}
}
