// Stand-in for the Parse SDK's ParseConfig and ParseCloud: config from ParseConfig.json (embedded) and the server file's "config", no cloud code.
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Parse
{
	public class ParseConfig
	{
		JObject values;

		public static Task<ParseConfig> GetAsync()
		{
			return ParseObject.Run(() =>
			{
				var values = JObject.Parse(ParseLocalServer.Resource("ParseConfig.json"));
				// What an admin set on the server (the store's "config") overrides the defaults.
				var set = ParseLocalServer.Load()["config"] as JObject;
				if (set != null) values.Merge(set);
				return new ParseConfig { values = values };
			});
		}

		public T Get<T>(string key)
		{
			var v = values[key];
			if (v == null) throw new KeyNotFoundException(key);
			return v.ToObject<T>();
		}
	}

	public static class ParseCloud
	{
		// No cloud code here: every function is undefined, except that receipt validation answers "invalid".
		public static Task<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
		{
			return ParseObject.Run(() =>
			{
				UnityEngine.Debug.Log("Parse cloud function " + name + ": " + (name.StartsWith("validateReceipt") ? "invalid" : "not found"));
				if (!name.StartsWith("validateReceipt")) throw new ParseException("function not found: " + name);
				return (T)(object)"invalid";
			});
		}
	}
}
