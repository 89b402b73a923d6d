// Stand-in for ANMiniJSON.Json (Android Native's MiniJSON), handing on to Newtonsoft.Json.
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ANMiniJSON
{
	public static class Json
	{
		// Objects become Dictionary<string, object>, arrays List<object>, integers long, other numbers double; null when the text is not JSON.
		public static object Deserialize(string json)
		{
			try
			{
				return Plain(JsonConvert.DeserializeObject<JToken>(json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }));
			}
			catch (Exception)
			{
				return null;
			}
		}

		static object Plain(JToken t)
		{
			if (t is JObject)
				return ((JObject)t).Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
			if (t is JArray)
				return t.Select(Plain).ToList();
			if (t == null || t.Type == JTokenType.Null)
				return null;
			if (t.Type == JTokenType.Integer)
				return (long)t;
			if (t.Type == JTokenType.Float)
				return (double)t;
			return ((JValue)t).Value;
		}
	}
}
