// Replacement written for this project: MiniJSON.Json.Deserialize, parsed by LitJson and given MiniJSON's shapes.
using System.Collections.Generic;
using LitJson;

namespace MiniJSON
{
	public static class Json
	{
		// Arrays become List<object>, objects Dictionary<string, object>, numbers long or double; null if the text is not JSON.
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				return Convert(JsonMapper.ToObject(json));
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object Convert(JsonData data)
		{
			if (data == null)
				return null;
			switch (data.GetJsonType())
			{
				case JsonType.Array:
					List<object> list = new List<object>();
					for (int i = 0; i < data.Count; i++)
						list.Add(Convert(data[i]));
					return list;
				case JsonType.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (string key in data.Keys)
						dict[key] = Convert(data[key]);
					return dict;
				case JsonType.String:
					return (string)data;
				case JsonType.Int:
					return (long)(int)data;
				case JsonType.Long:
					return (long)data;
				case JsonType.Double:
					return (double)data;
				case JsonType.Boolean:
					return (bool)data;
				default:
					return null;
			}
		}
	}
}
