// Stand-in for the helpers of the Prime31 plugins: firing an event that may have no handler, and reading
// a JSON object (handed on to System.Text.Json).
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Prime31
{
	public static class Extensions
	{
		public static void fire<T>(this Action<T> handler, T param)
		{
			if (handler != null)
			{
				handler(param);
			}
		}

		public static Dictionary<string, object> dictionaryFromJson(this string json)
		{
			Dictionary<string, object> result = new Dictionary<string, object>();
			foreach (JsonProperty property in JsonDocument.Parse(json).RootElement.EnumerateObject())
			{
				result[property.Name] = property.Value.ValueKind == JsonValueKind.String ? property.Value.GetString() : property.Value.GetRawText();
			}
			return result;
		}
	}
}
